/*
 * Runs the flow between menu, play and game over by toggling the three GUI panels, building each
 * level from the tracks array and recording progress in PlayerPrefs. BeginGame gives a level fresh
 * skid mark objects and then, like RestartLevel, calls ResetTrackAndCar. That method swaps in a
 * new track, lets ItemReplacement dress it, places the car at the track's StartPoint child and
 * snaps the camera. CompleteLevel returns gameState to Menu, which halts AnimationControl's
 * per-frame work.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

namespace BuggyDrift
{
    public class GameControl : MonoBehaviour
    {

        public Skidmarks SkidMarksLeft;
        public Skidmarks SkidMarksRight;
        public GameObject skidMarksPrefab;

        public GameState gameState;

        public GameObject gameGUI;
        public GameObject MenuGUI;
        public GameObject GameOverGUI;

        public int currentTrackInt;
        public GameObject currentTrack;
        public TrackControl tc;
        public VehicleControl vc;
        public GameObject[] tracks;

        public int totalCoins = 0;
        public int coinCounter;
        public int coinScore;

        public int total3StarScore;

        public Text coinText;

        public bool testMode;

        // Use this for initialization
        void Start()
        {
            Application.targetFrameRate = 60;
            //Initialise game state to Menu
            gameState = GameState.Menu;

            gameGUI.SetActive(false);
            MenuGUI.SetActive(true);
            GameOverGUI.SetActive(false);
            ShowTrackButtons();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowMainMenu()
        {
            gameState = GameState.Menu;

            gameGUI.SetActive(false);
            MenuGUI.SetActive(true);
            GameOverGUI.SetActive(false);
            ShowTrackButtons();
            AdsControl.Instance.showAds();
            AdsControl.Instance.ga.LogScreen("Main Menu");
        }

        void ShowTrackButtons()
        {
            // In testMode the buttons keep whatever interactable state the scene gives them.
            if (testMode)
            {
                return;
            }
            else
            {
                for (int i = 0; i < tracks.Length; i++)
                {
                    Button trackButton = MenuGUI.transform.Find("ScrollPanel/LevelsPanel").GetChild(i).GetComponent<Button>();
                    // PlayerPrefs gives 0 when the key is unset, so buttons 0 to 2 start open;
                    // after track 3 is completed, buttons up to 5 open. LevelsPanel needs at least
                    // tracks.Length children.
                    trackButton.interactable = PlayerPrefs.GetInt("DriftLevelComplete") + 2 >= i;
                }
            }
        }

        public void BeginGame(int level)
        {
            currentTrackInt = level;
            //Remove old skidmarks
            if (SkidMarksLeft != null)
                DestroyImmediate(SkidMarksLeft.gameObject);
            // Old marks are removed at once, and the new ones are parented here and raised 0.1 so
            // they sit above the ground.
            SkidMarksLeft = Instantiate(skidMarksPrefab, this.transform).GetComponent<Skidmarks>();
            SkidMarksLeft.transform.Translate(Vector3.up * .1f);

            if (SkidMarksRight != null)
                DestroyImmediate(SkidMarksRight.gameObject);
            SkidMarksRight = Instantiate(skidMarksPrefab, this.transform).GetComponent<Skidmarks>();
            SkidMarksRight.transform.Translate(Vector3.up * .1f);

            gameState = GameState.Play;

            gameGUI.SetActive(true);
            MenuGUI.SetActive(false);
            GameOverGUI.SetActive(false);
            ResetTrackAndCar();
            AdsControl.Instance.ga.LogScreen("DriftLevel" + level);
            Analytics.CustomEvent("StartDriftLevel" + level);
        }

        public void RestartLevel()
        {
            gameState = GameState.Play;

            // Turning the panel off and on makes Unity run OnDisable and OnEnable on its
            // components again.
            gameGUI.SetActive(false);
            gameGUI.SetActive(true);
            ResetTrackAndCar();
            Analytics.CustomEvent("RestartDriftLevel" + currentTrackInt);

        }

        void ResetTrackAndCar()
        {
            if (currentTrack != null)
            {
                // DestroyImmediate removes the old track now rather than at the end of the frame.
                DestroyImmediate(currentTrack);
            }
            // The track is placed at this object's origin; currentTrackInt must index into tracks.
            currentTrack = Instantiate(tracks[currentTrackInt], this.transform);
            currentTrack.transform.localPosition = Vector3.zero;

            tc = currentTrack.GetComponent<TrackControl>();

            // currentTrack must be assigned first, since ItemReplacement reads it.
            FindObjectOfType<ItemReplacement>().ReplaceCurrentTrack();

            vc.transform.position = currentTrack.transform.Find("StartPoint").position;
            vc.transform.rotation = currentTrack.transform.Find("StartPoint").rotation;

            vc.ResetCar();
            FindObjectOfType<CameraControl>().SnapReset();
        }

        public void CompleteLevel()
        {
            gameState = GameState.Menu;

            gameGUI.SetActive(false);
            MenuGUI.SetActive(false);
            GameOverGUI.SetActive(true);

            // Stores the highest track index finished; replaying a lower track never lowers it.
            if (PlayerPrefs.GetInt("DriftLevelComplete") < currentTrackInt)
            {
                PlayerPrefs.SetInt("DriftLevelComplete", currentTrackInt);
            }
            AdsControl.Instance.ga.LogScreen("CompleteDriftLevel" + currentTrackInt);
            Analytics.CustomEvent("CompleteDriftLevel" + currentTrackInt);
        }

        public void TogglePause()
        {
            // Any non-zero time scale counts as running and becomes 0.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
            AdsControl.Instance.showAds();
        }

        public void PlaySound(string soundString)
        {
            // A missing Audio child is ignored silently.
            if (GameObject.Find("Audio/" + soundString) != null)
            {
                GameObject.Find("Audio/" + soundString).GetComponent<AudioSource>().Play();
            }
        }

    }
}
