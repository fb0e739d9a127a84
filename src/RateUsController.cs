/*
 * Counts launches in PlayerPrefs key Launch, stopping at 3, so the rate panel shows from the third
 * launch on until RateUsIsShow records RateUs as 1.
 */
using UnityEngine;

public class RateUsController : MonoBehaviour
{
    public GameObject rateUsPanel;
    int launchCounter;

    void Start()
    {
        launchCounter = PlayerPrefs.GetInt("Launch");
        if (launchCounter != 3)
        {
            launchCounter++;
            PlayerPrefs.SetInt("Launch", launchCounter);
        }
    }

    public void ShowRateUsPanel()
    {
        // Both keys read as 0 when never set.
        if (PlayerPrefs.GetInt("Launch") == 3 && PlayerPrefs.GetInt("RateUs") == 0)
        {
            rateUsPanel.SetActive(true);
        }
        else
        {
            rateUsPanel.SetActive(false);
        }
    }

    public void RateUsIsShow()
    {
        PlayerPrefs.SetInt("RateUs", 1);
    }
}
