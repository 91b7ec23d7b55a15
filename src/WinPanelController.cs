/*
 * Shows the end-of-level panel: SetWinTitle writes a day-count title into the child text
 * TextWinTitle, found once and then cached, and ShowResult passes the quest data to
 * GameManager.CompleateList to fill Quests.
 */
using Assets.Scripts.WizzardSwipeEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinPanelController : MonoBehaviour {
	/// <summary>
	/// Texts for quests fields
	/// </summary>
	public List<Quest> Quests;

    private Text textWinTitle;


    public void SetWinTitle(int levelNum) {
        if (textWinTitle == null) {
            textWinTitle = transform.FindChild("TextWinTitle").GetComponent<Text>();
        }
        // A level number of 1 picks the singular wording, and 3 gives the plural with 3.
        string format = levelNum == 1 ? "Held out for {0} day!" : "Held out for {0} days!";
        textWinTitle.text = String.Format(format, levelNum);
    }
    public void ShowResult(int questCount, List<string> TextQuests, List<string> TextQuestsMoney, List<bool> QuestCompleate ){
		GameManager.CompleateList(Quests, questCount, TextQuests, TextQuestsMoney, QuestCompleate);
	}
}
