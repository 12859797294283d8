/*
 * Runs text commands through Commands.Execute, one line at a time, with echo off, and checks what
 * is printed. Panels opens with a quote that the caller closes, so a path with spaces stays one
 * argument.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;

public class PlayTests
{
    const string Panels = "\"Scroll View/Viewport/Content/LevelPanel(Clone)";

    static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Execute(line);
    }

    [Fact]
    public void ScriptsTakeCommentsGoOnPastErrorsAndReachOnlyWhatAPlayerCan()
    {
        Scenes.Boot();
        Echo = false;
        Do("push CameraCentre 1 2 3", "load 1", "wait 0.5", "set \"Player Car/Body\" CarColor carColor 0,0,1", "wait 0.1",
            "get \"Player Car/Body\" MeshRenderer material");
        // Exactly one failure line is expected, and the later commands still run, as the material
        // line read after the set shows.
        Assert.Equal(new[] { "cannot do that: NullReferenceException: Object reference not set to an instance of an object.", "material = Paint RGBA(0.000, 0.000, 1.000, 1.000)" },
            Printed.Where(l => !l.StartsWith(">") && !l.StartsWith("screen")));

        // A barrel hit in the frame its track was made already knows the car.
        Do("load 4", "click MenuGUI/ScrollPanel/LevelsPanel/Track0", "hit \"Track0(Clone)/Explosive3\" \"Track0(Clone)/Explosive2\"", "wait 3");
        Assert.True(!FindAny("Track0(Clone)/Explosive2") && !Printed.Any(l => l.StartsWith("NullReference")));
        Do("hit Car FinishLine # the finish screen");
        Assert.Contains("screen CompleteDriftLevel0", Printed);

        // After level 1, panel 2 plays level 2 and locked panel 3 hides its Play button.
        Do("load 6", "wait 0.6", "click mainMenuGUI/Play", "enter Player Level1/LevelEnd", $"click {Panels}[3]/Play\"", $"click {Panels}[2]/Play\"");
        // Panel 3 is locked, so its Play button is scaled to zero and the click is refused; Trim
        // drops the quote from the printed path.
        Assert.Contains($"cannot click {Panels.Trim('"')}[3]/Play: scaled to zero", Printed);
        Assert.True(FindAny("Level2").activeSelf && !FindAny("Level3").activeSelf);
    }
}
