/*
 * Button handlers that forward clicks to GameManager, reload the "Main" scene, award gift money or
 * open a link.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
	public void StartButton()
	{
		GameManager.Instanse.StartGame();
		AudioController.Instance.PlayAudio(AudioController.Instance.buttonSound);
	}

	public void KickButton()
	{
		GameManager.Instanse.Tap();
	}

	public void RestartButton()
	{
		SceneManager.LoadScene("Main");
		AudioController.Instance.PlayAudio(AudioController.Instance.buttonSound);
	}

	public void GiftButton(bool checkTime)
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.buttonSound);

		// A timed gift resets the clock and pays 50; any other gift pays 10.
		if (checkTime == true)
		{
			GameManager.Instanse.timeCounter.ResetClock();
			MoneyManager.Instance.PlusMoney(50);
		}
		else
			MoneyManager.Instance.PlusMoney(10);
	}

	public void OpenURLButton(string URL)
	{
		Application.OpenURL(URL);
	}
}
