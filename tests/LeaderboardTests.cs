/*
 * Runs the online leaderboard against a LeaderboardServer created for each test, with saves
 * pointed at a fresh temp folder and debug output captured in printed. Debug modes run by
 * switching LeaderboardOnlineDebug on. The scoreboard screen is driven by touching colliders
 * placed at known positions, and the test checks the texts it fills from the server's answers.
 * Dispose stops the server after each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LeaderboardTests : HostReset, IDisposable
{
	LeaderboardServer server = new LeaderboardServer(0);
	StringWriter printed = new StringWriter();
	GameGrid grid;

	public LeaderboardTests()
	{
		// A new GUID folder name under the temp path means no earlier save is found there.
		grid = RecordsScene.Grid(Path.Combine(Path.GetTempPath(), "no-saves-" + Guid.NewGuid()), server.url);
		Debug.output = printed;
	}

	public void Dispose()
	{
		server.Stop();
	}

	LeaderboardOnlineDebug Debugger()
	{
		// Starts inactive, so nothing runs until Run switches it on.
		LeaderboardOnlineDebug d = RecordsScene.Add<LeaderboardOnlineDebug>("debug");
		d.leaderboardOnline = LeaderboardOnline.instance;
		d.gameObject.SetActive(false);
		d.difficulty = Difficulty.BEGINNER;
		return d;
	}

	// Runs the debug component's mode and gives the answer it printed.
	string Run(LeaderboardOnlineDebug d)
	{
		printed.GetStringBuilder().Clear();
		// The mode runs when the object is switched on; switching it straight off lets the next
		// Run switch it on again.
		d.gameObject.SetActive(true);
		d.gameObject.SetActive(false);
		return printed.ToString().Trim();
	}

	void Post(LeaderboardOnlineDebug d, string name, int score, int version)
	{
		d.userid = "id-" + name;
		d.username = name;
		d.highscore = score;
		d.version = version;
		Assert.Equal("OK", Run(d));
	}

	[Fact]
	public void DebugModesAnswerFromThePostedScores()
	{
		LeaderboardOnlineDebug d = Debugger();
		Post(d, "Ann", 500, 3);
		Post(d, "Bob & Co", 900, 4);
		Post(d, "Cy", 700, 2);
		d.debugGetRank = true;
		d.userid = "id-Ann";
		// Ann's 500 is below 900 and 700, so her rank is 3.
		Assert.Equal("3", Run(d));
		d.debugGetRank = false;
		d.debugGetScores = true;
		d.offset = 0;
		d.amount = 2;
		Run(d);
		// Rows come back in score order with scores zero-padded to twelve digits, and a name such
		// as "Bob & Co" stays intact.
		Assert.Equal(new[] { "1. Bob & Co 000000000900", "2. Cy 000000000700" }, LeaderboardOnline.instance.scoreRows);
		d.debugGetScores = false;
		d.debugGetVersion = true;
		// 4 is the highest posted version, not the last one posted (2).
		Assert.Equal("4", Run(d));
		d.debugGetVersion = false;
		d.debugGetTime = true;
		// The server time must fall within the last minute.
		Assert.InRange(DateTime.Parse(Run(d)).ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
	}

	/// <summary>
	/// Builds the scoreboard under its menu screen with three boards, in the order beginner high
	/// score, beginner best time, normal high score, and two online rows. The title shortcut sits
	/// at position 0 and entry i, of collider type i, at position i + 1, which is the position
	/// Entry gives for a touch.
	/// </summary>
	Leaderboard Scoreboard()
	{
		GameObject screen = grid.mainMenu.menuScreens[(int)MainMenuState.SCOREBOARD];
		Leaderboard board = RecordsScene.Fill(RecordsScene.Add<Leaderboard>("board", screen.transform));
		grid.mainMenu.leaderboard = board;
		board.saveData = SaveData.instance;
		board.leaderboardOnline = LeaderboardOnline.instance;
		board.leaderboardLists.Add(new LeaderboardList(LeaderboardType.HIGHSCORE, Difficulty.BEGINNER));
		board.leaderboardLists.Add(new LeaderboardList(LeaderboardType.BESTTIME, Difficulty.BEGINNER));
		board.leaderboardLists.Add(new LeaderboardList(LeaderboardType.HIGHSCORE, Difficulty.NORMAL));
		board.onlineRowTexts.Add(RecordsScene.Add<TextMesh>("row0", board));
		board.onlineRowTexts.Add(RecordsScene.Add<TextMesh>("row1", board));
		RecordsScene.Entry<LeaderboardShortcutCollider>("shortcut", grid.mainMenu.menuScreens[(int)MainMenuState.TITLESCREEN], 0f);
		RecordsScene.Add<LeaderboardShortcutCollider>("daily", screen.transform).dailySwitcher = true;
		for (int i = 0; i < 7; i++)
		{
			RecordsScene.Entry<LeaderboardCollider>("entry" + i, screen, i + 1).leaderboardColliderType = (LeaderboardColliderTypes)i;
		}
		grid.MainMenuInitialize();
		Host.Frame(1f / 60f);
		return board;
	}

	static float Entry(LeaderboardColliderTypes type)
	{
		return (int)type + 1;
	}

	[Fact]
	public void ScoreboardPagesBoardsSwitchesDailyAndFetchesRows()
	{
		LeaderboardOnlineDebug d = Debugger();
		Post(d, "Ann", 500, 1);
		Post(d, "Bob", 900, 1);
		Post(d, "Cy", 700, 1);
		// A local best of 4242 on beginner, to be shown as the local record.
		SaveData.instance.scoreSavedData.modeScores[0].bestScore[(int)Difficulty.BEGINNER] = 4242;
		Leaderboard board = Scoreboard();

		RecordsScene.Touch(0f);
		Assert.Equal(MainMenuState.SCOREBOARD, grid.mainMenu.mainMenuState);
		Assert.Equal("BEGINNER HIGH SCORE", board.titleText.text);
		Assert.Equal("000000004242", board.localRecordText.text);
		Assert.Equal("1. Bob 000000000900", board.onlineRowTexts[0].text);
		// Each SELECTDOWN moves the offset by one; at offset 2 only Ann is left, so the second row
		// is blank.
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTDOWN));
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTDOWN));
		Assert.Equal("3. Ann 000000000500", board.onlineRowTexts[0].text);
		Assert.Equal("", board.onlineRowTexts[1].text);
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTUP));
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTUP));
		Assert.Equal(0, board.offset);
		Assert.Equal("2. Cy 000000000700", board.onlineRowTexts[1].text);

		// Left from the first board wraps to the last, normal high score; right twice passes the
		// first board and lands on beginner best time.
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTLEFT));
		Assert.Equal("NORMAL HIGH SCORE", board.titleText.text);
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTRIGHT));
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.SELECTRIGHT));
		Assert.Equal("BEGINNER BEST TIME", board.titleText.text);
		// The Select button switches to the daily board, and its rows come back empty.
		Input.PressButton("Select");
		Host.Frame(1f / 60f);
		Assert.Equal("BEGINNER BEST TIME DAILY", board.titleText.text);
		Assert.Equal("", board.onlineRowTexts[0].text);
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.RETURNSELECT));
		Assert.Equal(MainMenuState.TITLESCREEN, grid.mainMenu.mainMenuState);
	}

	[Fact]
	public void ServerDownShowsTheErrorNoticeUntilCleared()
	{
		Leaderboard board = Scoreboard();
		// With the server stopped before any fetch, the error notice appears only when GETONLINE
		// asks the server, and ERRORCLEAR hides it.
		server.Stop();
		grid.mainMenu.StartScoreboard(false, true);
		Assert.False(board.errorNotice.activeSelf);
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.GETONLINE));
		Assert.True(board.errorNotice.activeSelf);
		RecordsScene.Touch(Entry(LeaderboardColliderTypes.ERRORCLEAR));
		Assert.False(board.errorNotice.activeSelf);
	}
}
