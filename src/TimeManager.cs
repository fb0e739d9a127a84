/*
 * Briefly slows game time on a kick and hides the kick button until normal speed returns; other
 * scripts read isSlowmo.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
	public static bool isSlowmo;

	public GameObject kickButton;
	public float slowdownFactor = 0.4f;

	public void EnableSlowmotion()
	{
		isSlowmo = true;
		kickButton.SetActive(false);
		Time.timeScale = slowdownFactor;
		Time.fixedDeltaTime = Time.timeScale * .04f;
		// Invoke runs on scaled time, so this delay lasts longer in real time.
		Invoke("DisableSlowmotion", .15f);
	}

	public void DisableSlowmotion()
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = .02f;
		isSlowmo = false;
		kickButton.SetActive(true);
	}
}
