/*
 * Singleton holding the coin total: it loads from PlayerPrefs key Money at Start, and every change
 * rewrites both the label and the saved value straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour
{
	public Text allMoneyText;
	[HideInInspector]
	public int allMoneyValue;

	public static MoneyManager Instance { get; private set; }

	private void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		allMoneyValue = PlayerPrefs.GetInt ("Money");
		UpdateMoneyCount ();
	}

	public void PlusMoney (int value)
	{
		allMoneyValue += value;
		UpdateMoneyCount ();
	}

	public void MinusMoney (int value)
	{
		allMoneyValue -= value;
		UpdateMoneyCount ();
	}

	public void UpdateMoneyCount ()
	{
		allMoneyText.text = ": " + allMoneyValue.ToString ();
		PlayerPrefs.SetInt ("Money", allMoneyValue);
	}
}
