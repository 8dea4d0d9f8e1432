// Stand-in for the Reporter log-viewer plug-in (not rebuilt here): keeps the lines the game logs and
// writes them out each time it is drawn.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public List<string> lines = new List<string>();
	public TextWriter screen = System.Console.Out;

	void Awake()
	{
		Application.logMessageReceived += Keep;
	}

	void Keep(string condition, string stackTrace, LogType type)
	{
		lines.Add(condition);
	}

	public void OnGUIDraw()
	{
		foreach (string line in lines)
		{
			screen.WriteLine(line);
		}
	}
}
