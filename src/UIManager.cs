/*
 * Runs the in-game UI and time flow: it refreshes the money and gem labels, toggles the shop with
 * I, shows game over on player death and shows the win panel when State is WIN. A level change
 * goes through Loading, which pauses time, sets CHANGELV and shows the loading screen. ChangeLevel
 * then waits five real seconds, moves the player to an Lv point, enables the level-two spawner and
 * resumes play. A Time.timeScale of 0 doubles as the pause flag that the shop and E checks read.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public TextMeshProUGUI Cointext;
    public TextMeshProUGUI gemText;
    public GameObject GameOverUi;
    public ShopManager shopManager;
    public GameObject LoadingScreen;
    public GameObject Health;
    public GameObject winPanel;
    public Animator loadingScreen;
    public Transform[] Lv;
    public int[] Level;

    void Start()
    {
        GameOverUi.SetActive(false);
        shopManager.gameObject.SetActive(false);
    }

    void Update()
    {
        ShowMoney();

        if (Input.GetKeyDown(KeyCode.I) && (Time.timeScale > 0 || shopManager.gameObject.activeSelf))
        {
            // Opening the shop freezes time; closing it resumes. It opens only while time runs, so
            // the game-over, win and loading screens keep time stopped.
            shopManager.gameObject.SetActive(!shopManager.gameObject.activeSelf);
            if (shopManager.gameObject.activeSelf)
            {
                PauseGame();
            }
            else
            {
                ResumeGame();
            }
        }
        CheckTrigger();

        // This runs every frame while WIN holds, so the panel, the pause and the music stop are
        // applied again each frame.
        if(GameManager.instance.State == GameManager.Game_State.WIN)
        {
            Health.SetActive(false);
            winPanel.SetActive(true);
            PauseGame();
            AudioManager.instance.StopMusic("BackGround");

        }
    }
    public void finalRound()
    {
        Loading();
        // Level holds indexes into Lv: the final round uses Level[1], and the rock uses Level[0].
        StartCoroutine(ChangeLevel(Level[1]));
    }

    /// <summary>
    /// Also subscribed to rockTrigger. E acts only while the rock's prompt shows and time runs, so
    /// not in the shop, on the game-over or win screen, or while loading.
    /// </summary>
    void CheckTrigger()
    {
        if (Input.GetKeyDown(KeyCode.E) && Time.timeScale > 0 && FindObjectOfType<RockTrigger>().showMessage.activeSelf)
        {
            Loading();
            StartCoroutine(ChangeLevel(Level[0]));
        }
    }
    private void Loading()
    {
        GameManager.instance.State = GameManager.Game_State.CHANGELV;
        // Only the level-one spawner is turned off, and both level changes enable level two.
        GameManager.instance.eneymySpawnlv1.SetActive(false);
        PauseGame();
        AudioManager.instance.StopMusic("BackGround");
        Health.SetActive(false);
        LoadingScreen.SetActive(true);

    }
    IEnumerator ChangeLevel(int level)
    {
        // The wait uses real time because Loading's pause has stopped scaled time.
        yield return new WaitForSecondsRealtime(5);

        GameManager.instance.Player.transform.position = Lv[level].transform.position;
        GameManager.instance.eneymySpawnlv2.SetActive(true);
        LoadingScreen.SetActive(false);
        AudioManager.instance.PlayMusic("BackGround");
        Health.SetActive(true);
        ResumeGame();
        GameManager.instance.State = GameManager.Game_State.PLAY;
    }
    private void OnEnable()
    {
        PlayerController.onPlayerDeath += GameOver;
        RockTrigger.rockTrigger += CheckTrigger;

    }
    private void OnDisable()
    {
        PlayerController.onPlayerDeath -= GameOver;
        RockTrigger.rockTrigger -= CheckTrigger;

    }
    public void PauseGame()
    {
        Time.timeScale = 0f;
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
    void GameOver()
    {
        // Freezing time also blocks the shop and E, whose checks need timeScale above 0.
        Time.timeScale = 0;
        GameOverUi.SetActive(true);
    }

    public void BackToMainMenu()
    {
        // timeScale is reset because it carries across scene loads, and the paused value 0 would
        // freeze the loaded scene.
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Restart()
    {
        // Loads build index 1 and, like BackToMainMenu, restores time.
        SceneManager.LoadScene(1);
        Time.timeScale = 1;
    }

    void ShowMoney()
    {
        Cointext.text = ":" + GameManager.instance.Money.ToString();
        gemText.text = ":" + GameManager.instance.Gem.ToString();
    }
}
