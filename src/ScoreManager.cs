/*
 * Keeps the current score and the best score for the active music selection, each held as two
 * integers whose sum is the value shown. InitScore must run first: it reads the selection index,
 * seeds the current pair so that it sums to zero, and loads or creates the best pair for that
 * selection in PlayerPrefs. AddPoint raises the current sum and refreshes the in-game text.
 * ShowScoreInGameOver compares the current sum against the best and, when it is beaten, saves both
 * halves and shows the record object and the rate prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager Instance { get; private set; }

	private int qar;
	[HideInInspector] public int qar_k;

	[HideInInspector] public int b_qar;
	[HideInInspector] public int b_qar_k;

	[HideInInspector] public int scoreValue;

	public Text scoreTextInGame;
	public Text scoreTextInGameOver;
	public Text bestScoreTextInMenu;
	public Text bestScoreTextInGameOver;

	public GameObject highScoreObject;
	public ParticleSystem[] smashFX;

	public RateUsController rateController;

	private int musicGenreID;

	private void Awake()
	{
		Instance = this;
	}

	public void InitScore()
	{
		musicGenreID = AudioController.Instance.soundLength;

		// The int Random.Range excludes its max, so qar falls in -100..-11 and qar_k mirrors it;
		// for example -37 and 37 give a starting sum of 0.
		qar = Random.Range(-100, -10);
		qar_k = -qar;

		// An older single "best_score" key is moved into the pair format once, with the whole
		// value in b_qar and a zero second half, and is then deleted.
		if (!PlayerPrefs.HasKey("b_qar" + musicGenreID))
		{
			if (PlayerPrefs.HasKey("best_score" + musicGenreID))
			{
				b_qar = PlayerPrefs.GetInt("best_score" + musicGenreID);
				PlayerPrefs.SetInt("b_qar" + musicGenreID, b_qar);
				PlayerPrefs.SetInt("b_qar_k" + musicGenreID, 0);

				PlayerPrefs.DeleteKey("best_score" + musicGenreID);
			}
			else
			{
				PlayerPrefs.SetInt("b_qar" + musicGenreID, 0);
				PlayerPrefs.SetInt("b_qar_k" + musicGenreID, 0);
			}
		}

		b_qar = PlayerPrefs.GetInt("b_qar" + musicGenreID);
		b_qar_k = PlayerPrefs.GetInt("b_qar_k" + musicGenreID);

		scoreValue = qar + qar_k;
		UpdateScoreCount();
		UpdeteBestScoreInMenu();
	}

	public void AddPoint()
	{
		qar++;

		scoreValue = qar + qar_k;
		UpdateScoreCount();
	}

	public void AddPoint(int value)
	{
		qar += value;

		scoreValue = qar + qar_k;
		UpdateScoreCount();
	}

	private void UpdateScoreCount()
	{
		// Each nonzero multiple of ten, such as 10 or 20, plays one random smash effect and its
		// sound, so smashFX needs at least one entry.
		if (scoreValue % 10 == 0 && scoreValue != 0)
		{
			smashFX[Random.Range(0, smashFX.Length)].Play();
			AudioController.Instance.PlayAudio(AudioController.Instance.smashFXSound);
		}

		scoreTextInGame.text = (qar + qar_k).ToString();
	}

	public void ShowScoreInGameOver()
	{
		scoreTextInGameOver.text = "YOUR SCORE: " + (qar + qar_k);
		UptadeBestScore();
	}

	public void UpdeteBestScoreInMenu()
	{
		bestScoreTextInMenu.text = (b_qar + b_qar_k).ToString();
	}

	private void UptadeBestScore()
	{
		// A tie does not replace the best, and both halves are copied so the stored pair still
		// sums to the new best.
		if (qar + qar_k > b_qar + b_qar_k)
		{
			b_qar = qar;
			b_qar_k = qar_k;

			PlayerPrefs.SetInt("b_qar" + musicGenreID, b_qar);
			PlayerPrefs.SetInt("b_qar_k" + musicGenreID, b_qar_k);

			highScoreObject.SetActive(true);
			rateController.ShowRateUsPanel();
		}

		bestScoreTextInGameOver.text = "BEST SCORE: " + (b_qar + b_qar_k);
	}
}
