using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Talks to the game's leaderboard server at serverUrl: each call is one HTTP request with its values
/// as query parameters, and blocks until the answer, which is printed. Blocking keeps it simple: the
/// answer is there in the same frame, so Leaderboard shows the rows right after its call. The score
/// rows and whether the last request failed are kept for Leaderboard.
/// </summary>
public class LeaderboardOnline : MonoBehaviour
{
	public static LeaderboardOnline instance;
	public string serverUrl;
	public LeaderboardPlatforms platform;
	// The game's version, sent with each post.
	public int version;
	public List<string> scoreRows = new List<string>();
	public bool requestFailed;
	static HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };

	void Awake()
	{
		instance = this;
	}

	public void GetRank(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, bool isTime)
	{
		Request(HttpMethod.Get, "rank", BoardQuery(platform, mode, difficulty, isDaily, userid) + Param("time", isTime.ToString()));
	}

	/// <summary>
	/// Keeps the rows from offset on, at most amount, as "place. name value"; none when it fails.
	/// </summary>
	public void GetScores(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, bool isTime, int offset, int amount)
	{
		string answer = Request(HttpMethod.Get, "scores", BoardQuery(platform, mode, difficulty, isDaily, userid) + Param("time", isTime.ToString()) + Param("offset", offset.ToString()) + Param("amount", amount.ToString()));
		scoreRows.Clear();
		if (answer == null)
		{
			return;
		}
		foreach (string line in answer.Split('\n'))
		{
			if (line.Length == 0)
			{
				continue;
			}
			string[] fields = line.Split('\t');
			string value = Uri.UnescapeDataString(fields[3]);
			if (isTime)
			{
				value = TimeText(float.Parse(value, CultureInfo.InvariantCulture));
			}
			else
			{
				value = ulong.Parse(value).ToString("000000000000");
			}
			scoreRows.Add(Uri.UnescapeDataString(fields[0]) + ". " + Uri.UnescapeDataString(fields[2]) + " " + value);
		}
	}

	public void GetVersion()
	{
		Request(HttpMethod.Get, "version", "");
	}

	public void GetTime()
	{
		Request(HttpMethod.Get, "time", "");
	}

	public void AddTime(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, string username, float bestTime, string level, string frequency, DateTime dateTime, int version)
	{
		Request(HttpMethod.Post, "addtime", PostQuery(platform, mode, difficulty, isDaily, userid, username, bestTime.ToString("R", CultureInfo.InvariantCulture), level, frequency, dateTime, version));
	}

	public void AddScore(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, string username, ulong highscore, string level, string frequency, DateTime dateTime, int version)
	{
		Request(HttpMethod.Post, "addscore", PostQuery(platform, mode, difficulty, isDaily, userid, username, highscore.ToString(), level, frequency, dateTime, version));
	}

	/// <summary>
	/// Posts the records the end screen reports as new, for the signed-in player. An all-time record
	/// is today's record too, so it is posted to both boards.
	/// </summary>
	public void AddScoreEndGame(Difficulty difficulty, bool survival, GameModes mode, bool newHighScore, bool newHighScoreDaily, bool newBestTime, bool newBestTimeDaily)
	{
		if (Social.instance.GetConnectionState() != SocialConnectionState.CONNECTED)
		{
			return;
		}
		string userid = Social.instance.GetPlayerId();
		string username = Social.instance.GetPlayerName();
		int d = (int)difficulty;

		ModeScores scores = SaveData.instance.scoreSavedData.modeScores[(int)mode];
		ModeScores scoresDaily = SaveData.instance.scoreSavedDataDaily.modeScores[(int)mode];
		if (newHighScore)
		{
			AddScore(platform, mode, difficulty, false, userid, username, scores.bestScore[d], scores.levelReached[d], scores.frequency[d], scores.dateTime[d], version);
		}
		if (newHighScore || newHighScoreDaily)
		{
			AddScore(platform, mode, difficulty, true, userid, username, scoresDaily.bestScore[d], scoresDaily.levelReached[d], scoresDaily.frequency[d], scoresDaily.dateTime[d], version);
		}

		if (survival)
		{
			ModeTimeScores times = SaveData.instance.timeScoreSavedData.modeTimeScores[(int)mode];
			ModeTimeScores timesDaily = SaveData.instance.timeScoreSavedDataDaily.modeTimeScores[(int)mode];
			if (newBestTime)
			{
				AddTime(platform, mode, difficulty, false, userid, username, (float)times.bestTime[d], times.levelReached[d], times.frequency[d], times.dateTime[d], version);
			}
			if (newBestTime || newBestTimeDaily)
			{
				AddTime(platform, mode, difficulty, true, userid, username, (float)timesDaily.bestTime[d], timesDaily.levelReached[d], timesDaily.frequency[d], timesDaily.dateTime[d], version);
			}
		}
	}

	/// <summary>
	/// Seconds as the end screen shows them: 84.237 gives "84:23".
	/// </summary>
	public static string TimeText(float seconds)
	{
		float whole = Mathf.Floor(seconds);
		return whole.ToString() + ":" + Mathf.Floor((seconds - whole) * 100).ToString("00");
	}

	// The answer, or null when the server can't be reached or refuses.
	string Request(HttpMethod method, string path, string query)
	{
		try
		{
			HttpResponseMessage response = client.Send(new HttpRequestMessage(method, serverUrl.TrimEnd('/') + "/" + path + "?" + query.TrimStart('&')));
			string answer = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
			print(answer);
			requestFailed = !response.IsSuccessStatusCode;
			return requestFailed ? null : answer;
		}
		catch (Exception e)
		{
			print("Leaderboard request failed: " + e.Message);
			requestFailed = true;
			return null;
		}
	}

	static string BoardQuery(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid)
	{
		return Param("platform", platform.ToString()) + Param("mode", mode.ToString()) + Param("difficulty", difficulty.ToString()) + Param("daily", isDaily.ToString()) + Param("userid", userid);
	}

	static string PostQuery(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, string username, string value, string level, string frequency, DateTime dateTime, int version)
	{
		return BoardQuery(platform, mode, difficulty, isDaily, userid) + Param("username", username) + Param("value", value) + Param("level", level) + Param("frequency", frequency) + Param("date", dateTime.ToString("o")) + Param("version", version.ToString());
	}

	static string Param(string name, string value)
	{
		return "&" + name + "=" + Uri.EscapeDataString(value ?? "");
	}
}
