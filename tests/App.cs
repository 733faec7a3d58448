using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One app started through the example host, in a folder of its own (its persistent data and
/// MyData), with its frames run by the test.
/// </summary>
public sealed class App : IDisposable
{
	public readonly string folder;

	public App(params string[] args) : this(Path.Combine(Path.GetTempPath(), "voting-test-" + Guid.NewGuid().ToString("N")), args)
	{
	}

	public App(string folder, string[] args)
	{
		this.folder = folder;
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		Host.Start(args);
		Frames(2);
	}

	public static MyMenuManager Menu { get { return MyMenuManager.instance; } }

	public static MyServerDBManager DB { get { return MyServerDBManager.instance; } }

	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public static string Text(string path)
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<Text>().text;
	}

	public static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Player.Frame();
			Thread.Sleep(2);
		}
	}

	public void Until(Func<bool> condition, double seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out");
			Frames(1);
		}
	}

	/// <summary>Waits for the main panel at the end of the scene chain.</summary>
	public App ToMenu()
	{
		Until(() => Shown("SceneMenu") && Menu.IsPanelActive(Menu.panelMain));
		Frames(1);
		return this;
	}

	/// <summary>A tap, as the host carries it out, then a frame.</summary>
	public void Click(string path, string method, string arg = null)
	{
		Host.Execute("click " + path + " " + method + (arg == null ? string.Empty : " " + arg));
		Frames(1);
	}

	public static MySurveyAnswer Answer(string surveyID, string questionID, string userID, string value)
	{
		return DB.InsertUpdateAnswer(new MySurveyAnswer { SurveyID = surveyID, QuestionID = questionID, UserID = userID, Value = value, Status = "ENABLED" });
	}

	public void Dispose()
	{
		NetworkServer.Shutdown();
		Player.Reset();
		Directory.SetCurrentDirectory(Path.GetTempPath());
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}
}
