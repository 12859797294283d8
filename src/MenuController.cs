/*
 * Switches the scene between the main, in-game, game-over and level-select panels by toggling
 * their GameObjects. Starting play activates the game panel and calls BeginGame on the sibling
 * GameControl. The level menu reads the CompletedLevel preference and pages the levels sixteen to
 * a tab, locking every button past the newest open level. A pressed level button stores its
 * zero-based index in GameControl before play starts. The game-over panel copies the in-game score
 * and fades its backdrop in with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public GameObject GameGUI;
    public GameObject MainGUI;
    public GameObject GameOverGUI;
    public GameObject LevelMenuGUI;

    int currentLevelTab = 0;
    int currentLevel = 0;

    private GameControl gc;

    public bool testMode = false;

    // Use this for initialization
    void Start() {
        // ShowGameOver, ShowLevelMenu and the tab methods all use gc, so they must not run before
        // Start; GameStart instead looks GameControl up each time.
        gc = GetComponent<GameControl>();
        GameGUI.SetActive(false);
        MainGUI.SetActive(true);
        GameOverGUI.SetActive(false);
        LevelMenuGUI.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

    }

    public void GameStart() {
        GameGUI.SetActive(true);
        MainGUI.SetActive(false);
        GameOverGUI.SetActive(false);
        LevelMenuGUI.SetActive(false);
        GetComponent<GameControl>().BeginGame();
    }

    public void ShowGameOver() {
        GameGUI.SetActive(false);
        MainGUI.SetActive(false);
        GameOverGUI.SetActive(true);
        LevelMenuGUI.SetActive(false);
        // Builds the game-over label from the in-game score text followed by the length of
        // gc.currentLevel.
        GameOverGUI.transform.Find("ScoreText").GetComponent<Text>().text = GameGUI.transform.Find("ScoreText").GetComponent<Text>().text + " / " + gc.currentLevel.Length + " remaining";
        // The alpha is reset to zero first, so the one-second fade always starts transparent and
        // ends at 0.75.
        GameOverGUI.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        LeanTween.value(GameOverGUI, SetImageColor, new Color(1, 1, 1, 0), new Color(1, 1, 1, 0.75f), 1f);
    }

    void SetImageColor(Color val) {
        GameOverGUI.GetComponent<Image>().color = val;
    }

    public void ShowLevelMenu(bool force = false) {
        MainGUI.SetActive(false);
        LevelMenuGUI.SetActive(true);
        GameOverGUI.SetActive(false);
        // With every level completed, the last level stays the newest one open.
        currentLevel = Mathf.Min(PlayerPrefs.GetInt("CompletedLevel", 0), gc.levels.Length - 1);
        // The tab holds 16 levels; for example currentLevel 20 gives 20/16 = 1.25, floored to tab
        // 1 (levels 17–32).
        currentLevelTab = Mathf.FloorToInt(currentLevel / 16f);

        // With nothing completed, the menu is skipped and play starts at once, unless the caller
        // forces it or testMode is on.
        if (!force && currentLevel == 0 && !testMode) {
            GameStart();
        }
        else DrawLevelTab();
    }

    public void DrawLevelTab() {
        // Button i shows level number tab*16+i, which is 1-based; it is locked when its 0-based
        // index tab*16+i-1 exceeds currentLevel, so currentLevel 3 on tab 0 leaves buttons 1–4
        // open.
        for (int i = 1; i < 17; i++) {
            Transform button = LevelMenuGUI.transform.Find("Grid/" + i.ToString() + "/Text");
            button.GetComponent<Text>().text = (currentLevelTab * 16 + i).ToString();
            button.parent.Find("Lock").gameObject.SetActive(currentLevel < currentLevelTab * 16 + i - 1);
            // In testMode locked buttons still respond, although their lock icon stays visible.
            button.parent.GetComponent<Button>().enabled = testMode || !(currentLevel < currentLevelTab * 16 + i - 1);
        }
        // The right arrow shows only if the next tab starts within the level list: with 20 levels,
        // tab 0 shows it because 16 < 20, and tab 1 hides it.
        LevelMenuGUI.transform.Find("RightButton").gameObject.SetActive((currentLevelTab + 1) * 16 < gc.levels.Length);
        LevelMenuGUI.transform.Find("LeftButton").gameObject.SetActive(currentLevelTab > 0);
    }

    public void NextLevelTab() {
        if ((currentLevelTab + 1) * 16 < gc.levels.Length){
            currentLevelTab++;
            DrawLevelTab();
        }
    }

    public void PreviousLevelTab() {
        if (currentLevelTab > 0) {
            currentLevelTab--;
            DrawLevelTab();
        }
    }

    public void PressedLevelButton(int levelInt){
        // Button labels are 1-based, while GameControl takes a 0-based index.
        gc.currentLevelInt = levelInt - 1;
        GameStart();
    }

    public void ReturnToMain() {
        // Reloading scene 0 reruns Start, which restores the main panel.
        Application.LoadLevel(0);
    }
}
