/*
 * Runs an hour-long cooldown on the video button that survives restarts: the time left is 3600
 * seconds minus the seconds since the date stored under LastSavedDate. Update counts it down,
 * showing minutes and seconds with the button locked, and unlocks it below 0.05; ResetClock saves
 * the present time to restart the full hour.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RealTimeCounter : MonoBehaviour
{
    public Text timerText;
    public Button videoButton;
    private float timer = 3600;
    float displayMinutes;
    float displaySeconds;
    DateTime currentDate;
    DateTime oldDate;

    void Start()
    {
        timer -= CheckDate();
    }
    void Update()
    {
        if (timer >= 0.05f)
        {
            timerText.enabled = true;
            videoButton.interactable = false;
            timer -= Time.deltaTime;
            displayMinutes = Mathf.Floor(timer / 60);
            displaySeconds = Mathf.Floor(timer % 60);
            // For example, 125.7 seconds left shows as 02 : 05.
            timerText.text = string.Format("{0:00} : {1:00}", displayMinutes, displaySeconds);
        }
        else if (timer <= 0.1f)
        {
            timerText.enabled = false;
            videoButton.interactable = true;
        }
    }

    public void ResetClock()
    {
        SavaDate();
        timer = 3600;
        timer -= CheckDate();
    }

    float CheckDate()
    {
        currentDate = DateTime.Now;
        // With nothing saved, the fallback tick value lies far in the past, so the timer starts
        // negative and the button is usable at once.
        DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastSavedDate", "1")));
        return (float)currentDate.Subtract(oldDate).TotalSeconds;
    }

    void SavaDate()
    {
        PlayerPrefs.SetString("LastSavedDate", DateTime.Now.ToBinary().ToString());
    }
}
