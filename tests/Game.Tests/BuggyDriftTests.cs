/*
 * Drives the BuggyDrift game through text commands, then checks the car, the track and the printed
 * log. Each test boots, loads scene 4 and clicks a level button, then takes the car's
 * VehicleControl and its game control. Later steps advance game time with wait lines and make the
 * car hit or enter named objects. Assertions read component state, PlayerPrefs, or
 * EngineHost.Printed, the log of screen, event, sound and ad lines.
 */
using System.Linq;
using BuggyDrift;
using UnityEngine;
using Xunit;

public class BuggyDriftTests
{
    const string Levels = "MenuGUI/ScrollPanel/LevelsPanel/Track";
    VehicleControl vc;
    BuggyDrift.GameControl gc;

    // A bare name: the car hits that object.
    static void Do(params string[] lines)
    {
        // A line with no space is a bare object name and becomes a hit on the car, so "Road" runs
        // "hit Car Road". An empty line passes through unchanged instead of becoming "hit Car ",
        // which lets table rows leave a step out.
        foreach (string line in lines) Commands.Execute(line == "" || line.Contains(' ') ? line : "hit Car " + line);
    }

    // Track n begun (the car locked 2 s, off the road), then the lines.
    void Begin(int n, params string[] lines)
    {
        Scenes.Boot();
        EngineHost.Echo = false;
        // n is appended to the button path, so buttons Track0 to Track3 start tracks 0 to 3.
        Do("load 4", "wait 0.1", "click " + Levels + n);
        vc = Object.FindObjectOfType<VehicleControl>();
        gc = vc.gc;
        Do(lines);
    }

    /// <summary>
    /// Starts on track 0 with the 2 s lock already past and the car on Road, whose handling is (15,
    /// 90).
    /// </summary>
    void Drive(params string[] lines) => Begin(0, new[] { "wait 2.1", "Road" }.Concat(lines).ToArray());

    /// <summary>
    /// Paths are rooted at Track0(Clone), so On and T reach only track 0 objects.
    /// </summary>
    static GameObject On(string path) => EngineHost.FindAny("Track0(Clone)/" + path);
    static Transform T(string path) => On(path).transform;
    /// <summary>
    /// True only when every given line appears somewhere in the log, in any order.
    /// </summary>
    static bool Said(params string[] lines) => lines.All(EngineHost.Printed.Contains);
    Vector3 Pos => vc.transform.position;
    bool Playing => gc.gameState == BuggyDrift.GameState.Play;
    (double, double) Handling => (System.Math.Round(vc.targetSpeed, 3), System.Math.Round(vc.currentTurnSpeed, 3));
    /// <summary>
    /// Whether each of the four level buttons can be clicked, in button order.
    /// </summary>
    static bool[] Open => Enumerable.Range(0, 4).Select(i => EngineHost.FindAny(Levels + i).GetComponent<UnityEngine.UI.Button>().interactable).ToArray();

    [Fact]
    public void MenuOpensTwoPastTheBestAndBuildsTracks()
    {
        Begin(2);
        // Before any finish in this test, the first three buttons are open and the last is locked.
        Assert.Equal(new[] { true, true, true, false }, Open);
        Transform track = gc.currentTrack.transform;
        // Track 2 gets a barrel model and snow spikes, but not the spikes model that track 0 gets.
        Assert.True(Said("screen DriftLevel2", "event StartDriftLevel2") && track.Find("Explosive/BarrelModel(Clone)"));
        Assert.True(track.Find("SnowSpikes/SnowSpikesTrap(Clone)") && !track.Find("Spikes/SpikesModel(Clone)"));
        Assert.Equal(track.Find("StartPoint").position, Pos);
        Assert.Equal(new Vector3(2, 12, -10), Camera.main.transform.position);
        Do("click gameGUI/Pause");
        // Pause sets timeScale to 0. Pause is clicked again before the car is moved off the start,
        // and Restart must put it back on StartPoint.
        Assert.Equal(0, Time.timeScale);
        Do("click gameGUI/Pause", "place Car 5 0.5 50", "click gameGUI/Restart");
        Assert.True(Said("event RestartDriftLevel2") && Pos == gc.currentTrack.transform.Find("StartPoint").position && gc.gameGUI.activeSelf);
        Do("FinishLine");
        Assert.True(Time.timeScale == 1 && gc.GameOverGUI.activeSelf && Said("screen CompleteDriftLevel2", "event CompleteDriftLevel2"));
        // Track 0 is then played and finished, so two tracks have been built and exactly two
        // Skidmarks objects exist.
        Do("click GameOverGUI/Menu", "click " + Levels + "0", "FinishLine", "click GameOverGUI/Menu");
        Assert.True(On("Spikes/SpikesModel(Clone)") && Object.FindObjectsOfType<Skidmarks>().Length == 2);
        // Finishing tracks 2 and then 0 leaves DriftLevelComplete at 2, and all four buttons open.
        Assert.True(PlayerPrefs.GetInt("DriftLevelComplete") == 2 && Open.All(o => o));
        Assert.True(Said("screen Main Menu") && EngineHost.Printed.Count(l => l.StartsWith("ad ")) == 4);
    }

    [Fact]
    public void LockedCarThenSpeedsUpSteersAndBoosts()
    {
        // The car hits Road inside the 2 s lock and still has speed 0 at 1.9 s. By 3 s it has
        // reached about 5.
        Begin(0, "Road", "wait 1.9");
        Assert.Equal(0, vc.currentSpeed);
        Do("wait 1.1");
        Assert.InRange(vc.currentSpeed, 4.8f, 5.2f);
        // Holding left for 0.5 s gives a yaw of about 315, which is 45 degrees left.
        Do("key left down", "wait 0.5");
        Assert.InRange(vc.transform.eulerAngles.y, 314, 316);
        // With left still held, a Shocker hit brings the yaw back to about 0 within 0.5 s.
        Do("Shocker", "wait 0.5", "key left up");
        Assert.InRange(Mathf.DeltaAngle(vc.transform.eulerAngles.y, 0), -1, 1);
        // Both buttons together start turbo. Pitch is 1 + 0.3 × speed × 1.5 / 15, so a speed of 5
        // gives 1.15.
        Do("button Left down", "button Right down", "wait 0.1");
        Assert.True(vc.turboPS.isPlaying && vc.engineSound.pitch == 1 + 0.3f * vc.currentSpeed * 1.5f / 15);
    }

    [Fact]
    public void EachSurfaceSetsSpeedAndSteering()
    {
        Drive();
        // Handling rounds to three places so float products compare exactly with literals. Each
        // surface sets the pair outright, whatever came before, and Road comes last to restore
        // (15, 90).
        foreach (var (surface, speed, turn) in new[] { ("Dirt", 10, 75), ("Grass", 10, 60), ("Ice", 11.5, 55), ("Gravel", 11.5, 104), ("Road", 15, 90) })
        {
            Do(surface);
            Assert.Equal((speed, turn), Handling);
        }
        // SnowChains turn Ice's (11.5, 55) into (10, 90).
        Do("SnowChains", "Ice");
        Assert.Equal((10, 90), Handling);
        // With FloatingWheels, Water keeps play going at (10, 60). After 10.1 s that no longer
        // holds, and Water ends play.
        Do("FloatingWheels", "Water");
        Assert.True(Playing && Handling == (10, 60));
        Do("wait 10.1", "Water");
        Assert.False(Playing);
    }

    [Fact]
    public void PickupTimersScaleTheNextSurface()
    {
        // Taking Road's (15, 90) as the base, 10.5 is 0.7 × 15 and 45 is 0.5 × 90.
        Drive("WaterBarrel", "Road");
        Assert.Equal((10.5, 45), Handling);
        // With SpeedBoost and OilPatch added, 14.175 is 0.945 × 15 and 13.5 is 0.15 × 90.
        Do("SpeedBoost", "OilPatch", "Road");
        Assert.Equal((14.175, 13.5), Handling);
        // After 3.1 s both hit hazards are gone, and Road gives 22.5, which is 1.5 × 15, with
        // turning back at 90.
        Do("wait 3.1", "Road");
        Assert.False(On("WaterBarrel") || On("OilPatch"));
        Assert.Equal((22.5, 90), Handling);
    }

    [Fact]
    public void ObstaclesPushSlowScoreAndCarry()
    {
        // After 3.1 s on Road, Cones leave speed at exactly 7.5 and push the cones forward along
        // z. Tires then leave 0.75, a tenth of that.
        Drive("wait 3.1", "Cones");
        Assert.True(vc.currentSpeed == 7.5f && On("Cones").GetComponent<Rigidbody>().velocity.z > 0);
        Do("Tires");
        Assert.Equal(0.75f, vc.currentSpeed, 3);
        Do("CoinGold", "CoinSilver", "wait 0.1");
        // Two coins give a count of 2 and a score of 35, and the gold coin is removed.
        Assert.True(gc.coinCounter == 2 && gc.coinScore == 35 && !On("CoinGold"));
        // At (15, 0.5, 70), a BumperItem throws the car back along z, zeroes its speed and
        // disables it for 0.25 s.
        Do("place Car 15 0.5 70", "BumperItem");
        Assert.True(vc.rb.velocity.z < 0 && vc.currentSpeed == 0 && vc.disabledTimer == 0.25f && Said("sound Bumper"));
        // Hitting Piece1 tips Piece0 within 0.3 s. After 1.5 s more, FallingRoad has no children.
        Do("wait 1", "FallingRoad/Piece1", "wait 0.3");
        Assert.NotEqual(0, Mathf.DeltaAngle(T("FallingRoad/Piece0").eulerAngles.y, 0));
        Do("wait 1.5");
        Assert.Equal(0, T("FallingRoad").childCount);
        // At speed 15, a RocketItem lifts the car above y 2 within 1 s. It lands below 0.55, past
        // z 210, 2 s later.
        Do("set Car VehicleControl currentSpeed 15", "RocketItem", "wait 1");
        Assert.True(Pos.y > 2);
        Do("wait 2");
        Assert.True(Pos.y < 0.55f && Pos.z > 210);
    }

    [Fact]
    public void SpikesStopAndCrashesRestart()
    {
        // Under ShieldItem, Spikes and a LaserItem neither stop the car nor end play 3 s later.
        // After 10.1 s more, Spikes stop it.
        Drive("ShieldItem", "wait 3", "Spikes", "enter Car LaserItem");
        Assert.True(Playing && vc.currentSpeed > 0);
        Do("wait 10.1", "Spikes");
        Assert.Equal(0, vc.currentSpeed);
        // Each crash, including a drop to y -4, stops play and starts smoke within 0.02 s. After
        // 2.1 s, play resumes at (0, 0.5, 0) with disabledTimer above 1.8.
        foreach (string crash in new[] { "enter Car LaserItem", "MovingBumper/Body", "SnowSpikes", "RoadRazor", "WhirlPool", "place Car 0 -4 0" })
        {
            Do(crash, "wait 0.02");
            Assert.True(!Playing && vc.smokePS.isPlaying);
            Do("wait 2.1");
            Assert.True(Playing && vc.disabledTimer > 1.8f && Pos == new Vector3(0, 0.5f, 0));
        }
    }

    [Fact]
    public void TriggersSlideTeleportAndPull()
    {
        // Two MovingBumper entries, each followed by 2 s, leave the bumper at z 156.
        Drive("enter Car MovingBumper", "wait 2", "enter Car MovingBumper", "wait 2");
        Assert.Equal(156, T("MovingBumper").position.z, 3);
        // Teleport puts the car on its Exit child and disables it for 1 s.
        Do("enter Car Teleport");
        Assert.True(T("Teleport/Exit").position == Pos && vc.disabledTimer == 1);
        // From z 296, WhirlPool pulls the car to about z 298 in 0.5 s.
        Do("place Car 15 0.5 296", "enter Car WhirlPool", "wait 0.5");
        Assert.Equal(298, Pos.z, 1);
        Assert.True(T("WaterMine").localPosition.y < 0.5f && T("RoadRazor").position.x > 15);
    }

    [Fact]
    public void SnowSpikesFlyOutAndGo()
    {
        // After 0.6 s, the spikes each point away from the trap within 1 degree and take all eight
        // 45-degree headings. % 8 folds a rounded 360 onto 0. They are gone 1 s later.
        Drive("enter Car SnowSpikesTrap(Clone)", "wait 0.6");
        var spikes = Object.FindObjectsOfType<ShootingSpikeControl>();
        Vector3 trap = T("SnowSpikes").position;
        Assert.True(spikes.All(s => Vector3.Angle(s.transform.forward, s.transform.position - trap) < 1));
        Assert.Equal(8, spikes.Select(s => System.Math.Round(s.transform.eulerAngles.y / 45) % 8).Distinct().Count());
        Assert.False(On("SnowSpikes/SnowSpikesTrap(Clone)"));
        Do("wait 1");
        Assert.Empty(Object.FindObjectsOfType<ShootingSpikeControl>());
    }

    [Fact]
    public void MineCrashesACarInRangeUnshielded()
    {
        // Rows are (shield, move away, expect crash). crash != Playing holds when play ended
        // exactly in the crash row. Moving 4 units to z 308, or a shield, avoids the crash, and
        // the mine goes in every row.
        foreach (var (shield, away, crash) in new[] { ("", "", true), ("", "place Car 15 0.5 308", false), ("ShieldItem", "", false) })
        {
            Begin(0, shield, "place Car 15 0.5 312", "enter Car MineItem", "wait 0.5", away, "wait 0.6");
            Assert.True(crash != Playing && !On("MineItem"));
        }
    }

    [Fact]
    public void BarrelsCrashAndChainWithinNine()
    {
        // Only the car 8.5 away from the hit barrel crashes, the one at 9.5 does not, but
        // Explosive2 explodes in both cases. After 0.3 s the first two barrels are gone and
        // Explosive3 remains.
        foreach (float d in new[] { 8.5f, 9.5f })
        {
            Begin(0, "place Car 15 0.5 120", "Explosive", "place Car 15 0.5 " + (120 - d), "wait 2.1");
            Assert.True(d < 9 != Playing && On("Explosive2").GetComponent<ExplosiveControl>().exploding);
            Do("wait 0.3");
            Assert.True(!On("Explosive") && !On("Explosive2") && On("Explosive3"));
            // The explosion effects show two distinct yaw angles.
            Assert.Equal(2, Object.FindObjectsOfType<CFX_Demo_RandomDir>().Select(e => e.transform.eulerAngles.y).Distinct().Count());
        }
    }

    [Fact]
    public void DriftVisualsAndCameraFollow()
    {
        // Holding right for 0.5 s turns the model and front-left wheel to local yaw 45 and plays
        // the skid sound at volume 0.5. Each side also gets over 20 marks.
        Drive("wait 1", "key right down", "wait 0.5");
        Assert.Equal(45, vc.ac.visualModel.localEulerAngles.y, 1);
        Assert.Equal(45, vc.ac.frontLeftWheel.transform.localEulerAngles.y, 1);
        Assert.True(vc.ac.skidSound.volume == 0.5f && gc.SkidMarksLeft.markCount > 20 && gc.SkidMarksRight.markCount > 20);
        // 0.2 s after release the skid sound is silent.
        Do("key right up", "wait 0.2");
        Assert.Equal(0, vc.ac.skidSound.volume);
        // The camera stays at (x, 12, z - 10) from the car.
        Assert.Equal(new Vector3(Pos.x, 12, Pos.z - 10), Camera.main.transform.position);
    }

    [Fact]
    public void CoinsTurnRandomlyAboutY()
    {
        // Coins turn about Y only, by nonzero angles that differ between gold and silver.
        Drive();
        Vector3 gold = T("CoinGold").eulerAngles, silver = T("CoinSilver").eulerAngles;
        Assert.True(gold.x == 0 && gold.z == 0 && gold.y != 0 && gold.y != silver.y);
    }
}
