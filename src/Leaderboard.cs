/*
 * Turns collider choices into board, day and page changes on the scoreboard screen.
 * StartLeaderboard, DailySwitcher and the left and right choices go back to the first page and
 * redraw through ShowBoard. ShowBoard fills the title and local record from SaveData, then either
 * asks for a page online or blanks the rows. GetOnline waits on that request, so the rows it shows
 * are the ones just fetched; currentBoard, daily and offset together pick what it asks for.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scoreboard screen: one board of leaderboardLists at a time, daily or all-time, with its title,
/// the local record from SaveData and a page of online rows (a page is as many rows as
/// onlineRowTexts).
/// </summary>
public class Leaderboard : MonoBehaviour
{
	public static Leaderboard instance;
	public SaveData saveData;
	public LeaderboardOnline leaderboardOnline;
	public List<LeaderboardList> leaderboardLists = new List<LeaderboardList>();
	public TextMesh titleText;
	public TextMesh localRecordText;
	public List<TextMesh> onlineRowTexts = new List<TextMesh>();
	public GameObject errorNotice;
	public int currentBoard;
	public bool daily;
	public int offset;
	// Once rows are fetched, another board or day fetches its own.
	public bool online;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Always opens on the first board's first page with the error notice hidden.
	/// </summary>
	public void StartLeaderboard(bool getOnline, bool dailyIn)
	{
		daily = dailyIn;
		online = getOnline;
		currentBoard = 0;
		offset = 0;
		errorNotice.SetActive(false);
		ShowBoard();
	}

	public void OptionAccept(LeaderboardColliderTypes type)
	{
		if (type == LeaderboardColliderTypes.SELECTRIGHT)
		{
			// Wraps past the end: with three boards, board 2 goes to board 0.
			currentBoard = (currentBoard + 1) % leaderboardLists.Count;
			offset = 0;
			ShowBoard();
		}
		else if (type == LeaderboardColliderTypes.SELECTLEFT)
		{
			// Adding Count before subtracting keeps the value from going negative: board 0 of
			// three gives (0 + 3 - 1) % 3 = 2.
			currentBoard = (currentBoard + leaderboardLists.Count - 1) % leaderboardLists.Count;
			offset = 0;
			ShowBoard();
		}
		else if (type == LeaderboardColliderTypes.SELECTUP)
		{
			if (offset > 0)
			{
				// The clamp stops paging up at the first row: offset 8 with four rows gives 4, and
				// offset 2 gives 0.
				offset = Mathf.Max(0, offset - onlineRowTexts.Count);
				GetOnline();
			}
		}
		else if (type == LeaderboardColliderTypes.SELECTDOWN)
		{
			// Only a full page may have more rows after it.
			if (online && leaderboardOnline.scoreRows.Count == onlineRowTexts.Count)
			{
				offset += onlineRowTexts.Count;
				GetOnline();
			}
		}
		else if (type == LeaderboardColliderTypes.GETONLINE)
		{
			GetOnline();
		}
		else if (type == LeaderboardColliderTypes.ERRORCLEAR)
		{
			errorNotice.SetActive(false);
		}
		else if (type == LeaderboardColliderTypes.RETURNSELECT)
		{
			// RETURNSELECT leaves the scoreboard for the title screen.
			GameGrid.instance.MainMenuInitialize();
		}
	}

	public void DailySwitcher()
	{
		daily = !daily;
		offset = 0;
		ShowBoard();
	}

	void ShowBoard()
	{
		LeaderboardList board = leaderboardLists[currentBoard];
		int mode = GameGrid.instance.gameOptions.gameMode;
		int d = (int)board.difficulty;
		if (board.leaderboardType == LeaderboardType.HIGHSCORE)
		{
			titleText.text = board.difficulty + " HIGH SCORE";
			saveData.ClearDailyScores();
			ScoreSavedData scores = daily ? saveData.scoreSavedDataDaily : saveData.scoreSavedData;
			// The record is zero-padded to twelve digits, so 4500 shows as "000000004500".
			localRecordText.text = scores.modeScores[mode].bestScore[d].ToString("000000000000");
		}
		else
		{
			titleText.text = board.difficulty + " BEST TIME";
			saveData.ClearDailyTimeScores();
			TimeScoreSavedData times = daily ? saveData.timeScoreSavedDataDaily : saveData.timeScoreSavedData;
			// The stored time is a double, narrowed to float for TimeText's "seconds:hundredths"
			// form.
			localRecordText.text = LeaderboardOnline.TimeText((float)times.modeTimeScores[mode].bestTime[d]);
		}
		if (daily)
		{
			titleText.text = titleText.text + " DAILY";
		}

		if (online)
		{
			GetOnline();
		}
		else
		{
			ShowRows(new List<string>());
		}
	}

	// A failed request shows the error notice until ERRORCLEAR.
	void GetOnline()
	{
		online = true;
		LeaderboardList board = leaderboardLists[currentBoard];
		leaderboardOnline.GetScores(leaderboardOnline.platform, (GameModes)GameGrid.instance.gameOptions.gameMode, board.difficulty, daily, Social.instance.GetPlayerId(), board.leaderboardType == LeaderboardType.BESTTIME, offset, onlineRowTexts.Count);
		if (leaderboardOnline.requestFailed)
		{
			errorNotice.SetActive(true);
		}
		// After a failed request, scoreRows is empty, so every row is blanked.
		ShowRows(leaderboardOnline.scoreRows);
	}

	void ShowRows(List<string> rows)
	{
		for (int i = 0; i < onlineRowTexts.Count; i++)
		{
			// Rows past the end of the page are left empty rather than keeping old text.
			onlineRowTexts[i].text = i < rows.Count ? rows[i] : string.Empty;
		}
	}
}
