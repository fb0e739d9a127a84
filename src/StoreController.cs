/*
 * Runs the tool shop, where ownership of each tool is a PlayerPrefs flag "Tool" plus its index and
 * the chosen tool is "ToolInGame". OpenStor rebuilds billingList from those flags and then shows
 * the buy or select buttons, the active tool, its check mark and a matching scroll position. Buy
 * takes money through MoneyManager when the player can afford the tool and then selects it, while
 * SelectTool ignores tools that are not owned. billingList is filled only by CheckEquipment, so
 * OpenStor must run before Buy or SelectTool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreController : MonoBehaviour
{
	public GameObject[] toolInGame;
	public GameObject[] buyToolButton;
	public GameObject[] selectToolButton;
	public GameObject[] checkImage;

	public Animator noMoneyAnim;
	public GameObject noMoneyPanel;

	public GameObject adsButton;

	public Scrollbar scrollbar;

	public int[] toolCcost;

	private List<int> billingList = new List<int>();

	void Start()
	{
		CheckItem(toolInGame);
	}

	public void OpenStor()
	{
		CheckEquipment();
		CheckItem(toolInGame);
		CheckItem(checkImage);
		ChangeScrollBar();
	}

	void CheckEquipment()
	{
		billingList.Clear();

		for (int i = 0; i < buyToolButton.Length; i++)
		{
			if (PlayerPrefs.GetInt("Tool" + i) == 0)
				billingList.Add(0);
			else
				billingList.Add(1);
		}

		// Tool 0 is always owned, both in the list and in PlayerPrefs.
		billingList[0] = 1;
		PlayerPrefs.SetInt("Tool" + 0, 1);

		// billingList and buyToolButton are indexed up to selectToolButton's length, so both must
		// have at least that many entries.
		for (int i = 0; i < selectToolButton.Length; i++)
		{
			if (billingList[i] == 1)
			{
				buyToolButton[i].SetActive(false);
				selectToolButton[i].SetActive(true);
			}
			else
			{
				buyToolButton[i].SetActive(true);
				selectToolButton[i].SetActive(false);
			}
		}
	}

	public void Buy(int id)
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.buttonSound);

		if (MoneyManager.Instance.allMoneyValue >= toolCcost[id])
			BuySkill(id);
		else
			NoMoney();
	}

	void BuySkill(int id)
	{
		MoneyManager.Instance.MinusMoney(toolCcost[id]);
		billingList[id] = 1;

		PlayerPrefs.SetInt("Tool" + id, 1);
		buyToolButton[id].SetActive(false);
		selectToolButton[id].SetActive(true);

		SelectTool(id);
	}

	public void SelectTool(int id)
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.buttonSound);

		if (billingList[id] == 0)
			return;

		PlayerPrefs.SetInt("ToolInGame", id);
		CheckItem(toolInGame);
		CheckItem(checkImage);
	}

	void CheckItem(GameObject[] item)
	{
		// The loop is bounded by checkImage.Length whichever array is passed. The stored index, 0
		// when it is unset, is then the only entry left active.
		for (int i = 0; i < checkImage.Length; i++)
		{
			item[i].SetActive(false);
		}
		item[PlayerPrefs.GetInt("ToolInGame")].SetActive(true);
	}

	public void NoMoney()
	{
		noMoneyAnim.SetTrigger("NoMoney");
		noMoneyPanel.SetActive(true);
	}

	void ChangeScrollBar()
	{
		int toolID = PlayerPrefs.GetInt("ToolInGame");

		// Tools are grouped in threes; for example, tool 7 falls in 6..8 and sets the bar to 0.45.
		// A negative ID leaves the bar unchanged.
		if (toolID >= 0 && toolID < 3)
			scrollbar.value = 1;
		if (toolID >= 3 && toolID < 6)
			scrollbar.value = .73f;
		if (toolID >= 6 && toolID < 9)
			scrollbar.value = .45f;
		if (toolID >= 9 && toolID < 12)
			scrollbar.value = .18f;
		if (toolID >= 12)
			scrollbar.value = 0f;
	}
}
