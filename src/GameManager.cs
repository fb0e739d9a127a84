/*
 * Singleton, reached through Instanse, that switches the scene between menu, play and game-over
 * states. StartGame hides the menu, turns on spawning and plays the track at the saved MusicGenre
 * index; GameOver blurs the camera, stops the tool and spawning, shows the score and half a second
 * later reveals one of two bonuses.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject menuPanel;
    public GameObject topMenuPanel;
    public GameObject aimObject;
    public GameObject scoreText;
    public GameObject gameOverPanel;
    public GameObject gameOverZone;
    public GameObject spawnController;
    public GameObject[] bonusesInGameOver;
    public Animator cameraAnim;
    public ToolController toolController;
    public TimeManager timeManager;
    public RealTimeCounter timeCounter;
    public bool deleteAllPrefs;

    public static GameManager Instanse { get; set; }

    void Awake()
    {
        Instanse = this;
        // When ticked in the Inspector, every saved value, money, audio and genre included, is
        // wiped on load.
        if (deleteAllPrefs == true)
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public void StartGame()
    {
        menuPanel.SetActive(false);
        aimObject.SetActive(true);
        scoreText.SetActive(true);
        spawnController.SetActive(true);
        topMenuPanel.GetComponent<Animator>().enabled = true;
        toolController.ToolKickButton();
        AudioController.Instance.StopMusic();
        AudioController.Instance.PlayMusic(AudioController.Instance.currentPlayMusic[PlayerPrefs.GetInt("MusicGenre")]);
    }

    public void Tap()
    {
        toolController.ToolKickButton();
        // The aim hint is hidden on the first tap and stays hidden.
        if (aimObject.activeInHierarchy == true)
        {
            aimObject.SetActive(false);
        }
    }

    public void GameOver()
    {
        cameraAnim.SetTrigger("IsBlur");
        toolController.enabled = false;
        spawnController.SetActive(false);
        gameOverPanel.SetActive(true);
        gameOverZone.SetActive(false);
        ScoreManager.Instance.ShowScoreInGameOver();
        Invoke("ShowBonusInGameOver", 0.5f);
        AudioController.Instance.PlayAudio(AudioController.Instance.loseSound);
    }

    private void ShowBonusInGameOver()
    {
        // The int overload excludes the upper bound, giving 0 to 9, so 0 to 4 is an even chance of
        // the first bonus plus an interstitial; otherwise the second bonus shows.
        int randomBonus = Random.Range(0, 10);
        if (randomBonus >= 0 && randomBonus <= 4)
        {
            bonusesInGameOver[0].SetActive(true);
            AdmobVNTIS_Interstitial._showInterstitialImmediately();
        }
        else
            bonusesInGameOver[1].SetActive(true);
    }
}
