// Stand-in for the game's online leaderboard server (not rebuilt here): a small HTTP server on
// 127.0.0.1, on the port the caller gives (0 = a free one), keeping what is posted in memory and
// answering from it. One board per platform, mode, difficulty, daily and time; a player holds one
// row a board, replaced by a better value or, on a daily board, by one of another day. Requests, values
// as query parameters:
//   POST /addscore, /addtime  platform mode difficulty daily userid username value level frequency date version -> "OK"
//   GET  /rank    platform mode difficulty daily time userid -> the player's place, 0 when not on the board
//   GET  /scores  platform mode difficulty daily time offset amount -> a line a row: place, userid,
//                 username, value, level, frequency, date; tab-separated, each escaped
//   GET  /version -> the highest version posted;  GET /time -> the server's UTC time
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class LeaderboardServer
{
	class Entry
	{
		public string userid;
		public string username;
		public double value;
		public string valueText;
		public string level;
		public string frequency;
		public DateTime date;
		public int posted;
	}

	TcpListener listener;
	Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();
	int highestVersion;
	int postCount;
	public int port;

	public LeaderboardServer(int portIn)
	{
		listener = new TcpListener(IPAddress.Loopback, portIn);
		listener.Start();
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Thread thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Start();
	}

	public string url
	{
		get { return "http://127.0.0.1:" + port + "/"; }
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				return;
			}
			using (client)
			{
				try
				{
					Handle(client.GetStream());
				}
				catch (IOException)
				{
				}
			}
		}
	}

	void Handle(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] requestLine = reader.ReadLine().Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		string target = requestLine[1];
		int mark = target.IndexOf('?');
		Dictionary<string, string> query = new Dictionary<string, string>();
		if (mark >= 0)
		{
			foreach (string pair in target.Substring(mark + 1).Split('&'))
			{
				int equals = pair.IndexOf('=');
				if (equals > 0)
				{
					query[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
				}
			}
			target = target.Substring(0, mark);
		}

		int status = 200;
		string body;
		try
		{
			body = Answer(requestLine[0], target, query, ref status);
		}
		catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is OverflowException)
		{
			status = 400;
			body = "Bad request: " + e.Message;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(bytes, 0, bytes.Length);
	}

	string Answer(string method, string path, Dictionary<string, string> query, ref int status)
	{
		if (path == "/version")
		{
			return highestVersion.ToString();
		}
		if (path == "/time")
		{
			return DateTime.UtcNow.ToString("o");
		}
		if ((path == "/addscore" || path == "/addtime") && method == "POST")
		{
			Add(Board(query, path == "/addtime"), query);
			return "OK";
		}
		if (path == "/rank")
		{
			List<Entry> board = Board(query, bool.Parse(query["time"]));
			return (Place(board, query["userid"]) + 1).ToString();
		}
		if (path == "/scores")
		{
			List<Entry> board = Board(query, bool.Parse(query["time"]));
			int offset = int.Parse(query["offset"]);
			int amount = int.Parse(query["amount"]);
			StringBuilder rows = new StringBuilder();
			for (int i = Math.Max(offset, 0); i < board.Count && i < offset + amount; i++)
			{
				Entry e = board[i];
				string[] fields = { (i + 1).ToString(), e.userid, e.username, e.valueText, e.level, e.frequency, e.date.ToString("o") };
				for (int f = 0; f < fields.Length; f++)
				{
					fields[f] = Uri.EscapeDataString(fields[f] ?? "");
				}
				rows.Append(string.Join("\t", fields)).Append('\n');
			}
			return rows.ToString();
		}
		status = 404;
		return "Not found: " + method + " " + path;
	}

	List<Entry> Board(Dictionary<string, string> query, bool isTime)
	{
		string key = query["platform"] + "/" + query["mode"] + "/" + query["difficulty"] + "/" + bool.Parse(query["daily"]) + "/" + isTime;
		List<Entry> board;
		if (!boards.TryGetValue(key, out board))
		{
			board = new List<Entry>();
			boards[key] = board;
		}
		return board;
	}

	void Add(List<Entry> board, Dictionary<string, string> query)
	{
		double value = double.Parse(query["value"], CultureInfo.InvariantCulture);
		DateTime date = DateTime.Parse(query["date"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		int version = int.Parse(query["version"]);
		highestVersion = Math.Max(highestVersion, version);

		int place = Place(board, query["userid"]);
		Entry entry = place >= 0 ? board[place] : null;
		if (entry != null && value <= entry.value && !(bool.Parse(query["daily"]) && date.Date != entry.date.Date))
		{
			return;
		}
		if (entry == null)
		{
			entry = new Entry();
			board.Add(entry);
		}
		entry.userid = query["userid"];
		entry.username = query["username"];
		entry.value = value;
		entry.valueText = query["value"];
		entry.level = query["level"];
		entry.frequency = query["frequency"];
		entry.date = date;
		entry.posted = postCount++;
		// Best first; of equal values the earlier post.
		board.Sort(delegate(Entry a, Entry b)
		{
			int byValue = b.value.CompareTo(a.value);
			return byValue != 0 ? byValue : a.posted.CompareTo(b.posted);
		});
	}

	// Index of the player's row, -1 when none.
	static int Place(List<Entry> board, string userid)
	{
		for (int i = 0; i < board.Count; i++)
		{
			if (board[i].userid == userid)
			{
				return i;
			}
		}
		return -1;
	}
}
