/*
 * Builds an endless road from randomly chosen Bezier pieces laid end to end, moves the player car
 * along it, and switches between the menu, play and game-over screens. StartNewGame seeds four
 * pieces and places the six enemies on two of them. Each Update counts down the time left on the
 * current piece; when it runs out, Update appends a new piece, moves enemies off the oldest one
 * and drops it. The player always rides paths[1], so the list must hold at least two pieces during
 * play. HEPlayerControl supplies speed, hits and coin pickups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HEGameController : MonoBehaviour
{
    /// <summary>
    /// Prefabs carrying a LeanTweenPath whose points define one road piece; AddAPath picks one at
    /// random to shape each new piece.
    /// </summary>
    public Transform[] pathTemplates;
    public Transform endPathPoint;
    public HEPlayerControl pc;
    LTBezierPath path1;
    LTBezierPath path2;
    LTBezierPath path3;
    /// <summary>
    /// Time left on the player's current piece, reset to pc.minSpeed for each piece; it falls
    /// faster while pc.currentSpeed is below minSpeed.
    /// </summary>
    float pathCompletionTime;

    public GameObject RoadMarkerPrefab;
    public GameObject CoinPrefab;
    /// <summary>
    /// Fixed pool of 300 markers, with roadMarkerCounter as the next one to reuse, wrapping to 0.
    /// At 60 markers per piece, the markers of the sixth piece back get moved forward.
    /// </summary>
    List<Transform> roadMarkers;
    int roadMarkerCounter;
    public HEEnemyControl enemy1;
    public HEEnemyControl enemy2;
    public HEEnemyControl enemy3;
    public HEEnemyControl enemy4;
    public HEEnemyControl enemy5;
    public HEEnemyControl enemy6;
    int roadMarkersPerPath = 30;
    public List<LTBezierPath> paths;
    public HEGameState gameState;
    public GameObject MenuGUI;
    public GameObject GameGUI;
    public GameObject GameOverGUI;
    public float score;
    Text scoreText;
    // Use this for initialization
    void Start()
    {

        roadMarkers = new List<Transform>();
        for (int i = 0; i < 300; i++)
        {
            GameObject go = Instantiate(RoadMarkerPrefab, Vector3.down * 1000.0f, Quaternion.identity);
            roadMarkers.Add(go.transform);
        }

        paths = new List<LTBezierPath>();


        scoreText = GameGUI.transform.Find("ScoreText").GetComponent<Text>();
        ShowMainMenu(false);
    }

    public void ShowMainMenu(bool showAds)
    {
        GameGUI.SetActive(false);
        GameOverGUI.SetActive(false);
        MenuGUI.SetActive(true);
        gameState = HEGameState.Menu;
        if (showAds)
        {
            AdsControl.Instance.showAds();
        }
    }

    public void EndGame()
    {
        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("ActualGameOver");
    }

    IEnumerator ActualGameOver()
    {
        yield return new WaitForSeconds(2.0f);
        GameGUI.SetActive(false);
        GameOverGUI.SetActive(true);
        MenuGUI.SetActive(false);
        gameState = HEGameState.Menu;
        // GetInt returns 0 when no high score is stored, so any positive rounded score is saved
        // after the first game.
        if (Mathf.RoundToInt(score) > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", Mathf.RoundToInt(score));
        }
        GameOverGUI.transform.Find("ScoreText").GetComponent<Text>().text = "Score: " + Mathf.RoundToInt(score).ToString() + "\nHigh Score: " + PlayerPrefs.GetInt("HighScore");

        // Int Range excludes the upper bound, so an ad has a one-in-two chance.
        if (Random.Range(0, 2) == 0)
        {
            AdsControl.Instance.showAds();
        }
    }

    public void StartNewGame()
    {
        GameGUI.SetActive(true);
        GameOverGUI.SetActive(false);
        MenuGUI.SetActive(false);
        gameState = HEGameState.Play;
        enemy1.path = null;
        enemy2.path = null;
        enemy3.path = null;
        enemy4.path = null;


        // Rebuilds the road from scratch: paths[0] at the origin, then paths[1], [2] and [3], each
        // chained to the end of the one before.
        paths.Clear();
        paths.Add(AddAPath(Vector3.zero, Quaternion.identity));
        CreatePathAhead();
        // Enemies 1-3 share paths[1], the player's piece, and enemies 4-6 share paths[2]. Each
        // factor over 3 gives a different start value; for example, a currentSpeed of 3 gives 2.0,
        // 1.5 and 2.5 for enemies 1-3.
        enemy1.path = paths[paths.Count - 1];
        enemy1.pathCompletionTime = enemy1.currentSpeed * 2.0f / 3.0f;
        enemy2.path = paths[paths.Count - 1];
        enemy2.pathCompletionTime = enemy2.currentSpeed * 1.5f / 3.0f;
        enemy3.path = paths[paths.Count - 1];
        enemy3.pathCompletionTime = enemy3.currentSpeed * 2.5f / 3.0f;


        CreatePathAhead();
        enemy4.path = paths[paths.Count - 1];
        enemy4.pathCompletionTime = enemy4.currentSpeed * 1.8f / 3.0f;
        enemy5.path = paths[paths.Count - 1];
        enemy5.pathCompletionTime = enemy5.currentSpeed * 2.0f / 3.0f;
        enemy6.path = paths[paths.Count - 1];
        enemy6.pathCompletionTime = enemy6.currentSpeed * 2.2f / 3.0f;

        CreatePathAhead();

        // Puts the car at the start of paths[1]. Reset then sets pc.currentSpeed back to minSpeed,
        // so the timer starts at minSpeed.
        paths[1].place(pc.transform, 0.001f, Vector3.up);
        pc.Reset();

        pathCompletionTime = pc.currentSpeed;
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameState != HEGameState.Play)
        {
            return;
        }

        // Time runs at minSpeed/currentSpeed times real time. With minSpeed 3 and currentSpeed 2
        // it falls 1.5 per second, so a piece takes 2 seconds. Score gains 10 per second at base
        // speed and 15 at that speed.
        pathCompletionTime -= Time.deltaTime * (pc.minSpeed) / pc.currentSpeed;
        score += Time.deltaTime * (pc.minSpeed) / pc.currentSpeed * 10.0f;
        scoreText.text = "Score: " + Mathf.RoundToInt(score).ToString();
        if (pathCompletionTime <= 0)
        {
            // Overshoot carries into the next piece: a timer of -0.05 with minSpeed 3 becomes
            // 2.95, so no time is lost at the join.
            pathCompletionTime = pc.minSpeed + pathCompletionTime;
            // Appending before RemoveAt(0) turns the former paths[2] into paths[1] and keeps the
            // list at four pieces.
            CreatePathAhead();
            // Enemies still on the piece about to be dropped jump to the start of the newest piece.
            // This keeps any enemy from holding a removed path or running past the last one.
            if (enemy1.path == paths[0])
            {
                enemy1.path = paths[paths.Count - 1];
                enemy1.pathCompletionTime = enemy1.currentSpeed;
            }
            if (enemy2.path == paths[0])
            {
                enemy2.path = paths[paths.Count - 1];
                enemy2.pathCompletionTime = enemy2.currentSpeed;
            }
            if (enemy3.path == paths[0])
            {
                enemy3.path = paths[paths.Count - 1];
                enemy3.pathCompletionTime = enemy3.currentSpeed;
            }
            if (enemy4.path == paths[0])
            {
                enemy4.path = paths[paths.Count - 1];
                enemy4.pathCompletionTime = enemy4.currentSpeed;
            }
            if (enemy5.path == paths[0])
            {
                enemy5.path = paths[paths.Count - 1];
                enemy5.pathCompletionTime = enemy5.currentSpeed;
            }
            if (enemy6.path == paths[0])
            {
                enemy6.path = paths[paths.Count - 1];
                enemy6.pathCompletionTime = enemy6.currentSpeed;
            }
            paths.RemoveAt(0);
        }

        Quaternion before = pc.transform.rotation;
        // Fraction along paths[1] is elapsed time over minSpeed: a timer of 3 gives 0, and a timer
        // of 0 gives 1.
        paths[1].place(pc.transform, (pc.minSpeed - pathCompletionTime) / pc.minSpeed, Vector3.up);
        // Change this frame in the y component of the car's rotation quaternion, times 100; its
        // sign shows which way the road turned. Beyond ±0.3 the model banks 10 degrees at up to 50
        // degrees per second; otherwise it levels out.
        float offset = (before.y - pc.transform.rotation.y) * 100.0f;
        if (offset < -0.3f)
        {
            pc.car.localRotation = Quaternion.RotateTowards(pc.car.localRotation, Quaternion.Euler(0, 0, -10), 50.0f * Time.deltaTime);
        }
        else
        if (offset > 0.3f)
        {
            pc.car.localRotation = Quaternion.RotateTowards(pc.car.localRotation, Quaternion.Euler(0, 0, 10), 50.0f * Time.deltaTime);
        }
        else
        {
            pc.car.localRotation = Quaternion.RotateTowards(pc.car.localRotation, Quaternion.Euler(0, 0, 0), 50.0f * Time.deltaTime);
        }

        // The camera slides sideways toward the car's local x, closing three times the gap per
        // second.
        Camera.main.transform.Translate((pc.car.localPosition.x - Camera.main.transform.localPosition.x) * 3.0f * Time.deltaTime, 0, 0);
        // The same turn value, clamped to ±5, pushes the car sideways at up to 5 units per second;
        // HEPlayerControl then clamps the car to ±3.
        offset = Mathf.Min(offset, 5.0f);
        offset = Mathf.Max(offset, -5.0f);
        pc.car.localPosition += Vector3.right * Time.deltaTime * offset;



    }


    void CreatePathAhead()
    {

        // Needs at least one path. The point at 0.999 of the newest piece gives the next piece's
        // start position and rotation.
        paths[paths.Count - 1].place(endPathPoint, 0.999f, Vector3.up);
        paths.Add(AddAPath(endPathPoint.position, endPathPoint.rotation));
    }

    LTBezierPath AddAPath(Vector3 startPos, Quaternion startRot)
    {
        Transform template = pathTemplates[Random.Range(0, pathTemplates.Length)];

        // The template is moved to the join before its points are read, then sent 1000 units down
        // out of view.
        template.position = startPos;
        template.rotation = startRot;
        LTBezierPath newPath = new LTBezierPath(template.GetComponent<LeanTweenPath>().vec3);
        template.position += Vector3.down * 1000.0f;
        // Each step places two pooled markers at fraction (i + 1)/30, 4.5 units right and left
        // with up to 0.1 vertical jitter. The last step uses 0.999 instead of 1.
        for (int i = 0; i < roadMarkersPerPath; i++)
        {
            if (i == roadMarkersPerPath - 1)
            {
                newPath.place(roadMarkers[roadMarkerCounter], 0.999f, Vector3.up);
            }
            else
            {
                newPath.place(roadMarkers[roadMarkerCounter], (float)(i + 1) / roadMarkersPerPath, Vector3.up);
            }
            roadMarkers[roadMarkerCounter].Translate(Vector3.right * 4.5f + Vector3.up * Random.Range(-0.1f, 0.1f));
            roadMarkerCounter++;

            if (roadMarkerCounter >= roadMarkers.Count)
            {
                roadMarkerCounter = 0;
            }


            if (i == roadMarkersPerPath - 1)
            {
                newPath.place(roadMarkers[roadMarkerCounter], 0.999f, Vector3.up);
            }
            else
            {
                newPath.place(roadMarkers[roadMarkerCounter], (float)(i + 1) / roadMarkersPerPath, Vector3.up);
            }
            roadMarkers[roadMarkerCounter].Translate(Vector3.left * 4.5f + Vector3.up * Random.Range(-0.1f, 0.1f));
            roadMarkerCounter++;

            if (roadMarkerCounter >= roadMarkers.Count)
            {
                roadMarkerCounter = 0;
            }

        }
        // One piece in three gets 15 coins at fractions 1/16 to 15/16, all shifted by one sideways
        // offset within ±3. Each coin is destroyed after 20 seconds whether collected or not.
        if (Random.Range(0, 3) == 0)
        {
            float coinOffset = Random.Range(-3.0f, 3.0f);
            for (int i = 0; i < 15; i++)
            {
                GameObject coin = Instantiate(CoinPrefab, Vector3.zero, Quaternion.identity);
                newPath.place(coin.transform, (i + 1) / 16.0f, Vector3.up);
                coin.transform.Translate(Vector3.right * coinOffset);
                Destroy(coin, 20.0f);

            }
        }
        return newPath;
    }
    public void PlaySound(string soundString)
    {
        // Looks up the hierarchy path Audio/<name>; if nothing is found, the sound is skipped.
        if (GameObject.Find("Audio/" + soundString))
        {
            GameObject.Find("Audio/" + soundString).GetComponent<AudioSource>().Play();
        }

    }
    public void ExitGame()
    {
        Application.LoadLevel(0);
    }
}
