// The example that does Unity's part for both apps, on the stand-in in stubs/UnityEngine: it holds
// the scenes with their inspector values, and carries out the taps and typing that a user does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SimpleSQL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const string Usage = "usage: (server | client) [--port N] [--ip ADDRESS] [--demo] [--demo-monitoraggio] [--erase]";

	/// <summary>Starts the player anew on the first scene of the app named by args[0].</summary>
	public static void Start(string[] args)
	{
		string port = "7777", ip = "127.0.0.1";
		bool demo = false, monitoraggio = false, erase = false;
		for (int i = 1; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--port": port = args[++i]; break;
				case "--ip": ip = args[++i]; break;
				case "--demo": demo = true; break;
				case "--demo-monitoraggio": monitoraggio = true; break;
				case "--erase": erase = true; break;
				default: throw new ArgumentException(Usage);
			}
		}
		Action init = () => Build<MySceneInitManager>("SceneInit", null, m =>
		{
			m.isDemo = demo;
			m.isDemoWithMonitoraggio = monitoraggio;
			m.eraseAllPlayerPrefsData = erase;
		});

		Player.Reset();
		SceneManager.scenes.Clear();
		if (args.Length > 0 && args[0] == "server")
		{
			SceneManager.scenes["Init"] = () => { Managers(port, ip); init(); };
			SceneManager.scenes["InitServer"] = () => Build<MySceneServerManager>("SceneInitServer");
			SceneManager.LoadScene("Init");
		}
		else if (args.Length > 0 && args[0] == "client")
		{
			SceneManager.scenes["Client"] = () => { Managers(port, ip); Build<MySceneClientManager>("SceneClient"); init(); };
			SceneManager.LoadScene("Client");
		}
		else
		{
			throw new ArgumentException(Usage);
		}
		SceneManager.scenes["SplashScreen"] = () => Build<MySceneSplashScreenManager>("SceneSplashScreen");
		SceneManager.scenes["Menu"] = () => Build<MySceneMenuManager>("SceneMenu");
	}

	/// <summary>The managers object with every panel, inactive at first, kept across scenes.</summary>
	private static void Managers(string port, string ip)
	{
		GameObject root = new GameObject("Managers");
		root.SetActive(false);
		SimpleSQLManager db = root.AddComponent<SimpleSQLManager>();
		MyMenuManager menu = root.AddComponent<MyMenuManager>();
		root.AddComponent<MyDataManager>().jsonQuestionDataPath = Path.Combine(AppContext.BaseDirectory, "Resources", "JsonQuestion.json");
		root.AddComponent<MyServerDBManager>().dbManager = db;
		root.AddComponent<MyClientDBManager>().dbManager = db;
		root.AddComponent<MyNetworkServerManager>().portAddress = port;
		MyNetworkClientManager client = root.AddComponent<MyNetworkClientManager>();
		client.portAddress = port;
		client.ipAddress = ip;
		root.AddComponent<PanelAlertInternalManager>();
		Build<PanelTitle>("PanelTitle", root);

		foreach (FieldInfo f in typeof(MyMenuManager).GetFields())
		{
			if (!typeof(MyMenuPanel).IsAssignableFrom(f.FieldType)) continue;
			MyMenuPanel panel = (MyMenuPanel)Build(f.FieldType, f.FieldType.Name, root);
			panel.gameObject.SetActive(false);
			panel.priority = panel is PanelAlertInfo || panel is PanelAlertWaiting ? 2 : panel is MyMenuPanelRequest || panel is PanelAlertConfirmEraseData ? 1 : 0;
			f.SetValue(menu, panel);
		}

		PanelQuestion question = menu.panelQuestion;
		PanelQuestionResult result = menu.panelQuestionResult;
		question.answers = new PanelQuestion.RowAnswer[10];
		result.answers = new PanelQuestionResult.RowAnswer[10];
		for (int i = 0; i < 10; i++)
		{
			string id = (i + 1).ToString(), name = "Answer_" + id.PadLeft(2, '0');
			question.answers[i] = new PanelQuestion.RowAnswer { answerID = id, goAnswer = Build<PanelQuestion_RowAnswer>(name, question.gameObject) };
			result.answers[i] = new PanelQuestionResult.RowAnswer { answerID = id, goAnswer = Build<PanelQuestionResult_RowAnswer>(name, result.gameObject) };
		}

		// As many question buttons as the longest survey has questions.
		menu.panelServerSurvey.questionButtons = new PanelServerSurvey_QuestionButton[6];
		for (int i = 0; i < 6; i++)
			menu.panelServerSurvey.questionButtons[i] = Build<PanelServerSurvey_QuestionButton>("Question_" + (i + 1), menu.panelServerSurvey.gameObject);

		root.SetActive(true);
	}

	private static T Build<T>(string name, GameObject parent = null, Action<T> setup = null) where T : Component
	{
		T c = (T)Build(typeof(T), name, parent);
		if (setup != null) setup(c);
		if (parent == null) c.gameObject.SetActive(true);
		return c;
	}

	/// <summary>
	/// An object holding the component and the LayoutElement that its public fields name, with a
	/// child object for each GameObject, Text and InputField they name. A root object waits inactive
	/// until it is set up.
	/// </summary>
	private static Component Build(Type type, string name, GameObject parent)
	{
		GameObject go = new GameObject(name, parent);
		if (parent == null) go.SetActive(false);
		Component c = go.AddComponent(type);
		// A field "xInfoContainer" is an object that holds the other fields whose names begin with x.
		Dictionary<string, GameObject> containers = new Dictionary<string, GameObject>();
		foreach (FieldInfo f in type.GetFields())
			if (f.Name.EndsWith("InfoContainer")) f.SetValue(c, containers[f.Name.Replace("InfoContainer", "")] = new GameObject(f.Name, go));
		foreach (FieldInfo f in type.GetFields())
		{
			GameObject parentOfField = go;
			foreach (KeyValuePair<string, GameObject> container in containers)
				if (f.Name.StartsWith(container.Key) && f.GetValue(c) == null) parentOfField = container.Value;
			if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null)
				f.SetValue(c, new GameObject(f.Name, parentOfField));
			else if (f.FieldType == typeof(LayoutElement))
				f.SetValue(c, go.AddComponent<LayoutElement>());
			else if (f.FieldType == typeof(Text) || f.FieldType == typeof(InputField))
				f.SetValue(c, new GameObject(f.Name, parentOfField).AddComponent(f.FieldType));
		}
		return c;
	}

	/// <summary>
	/// Carries out one line: "click PATH METHOD [ARGUMENT]" calls the public method that a button of
	/// the active object at PATH calls, on a component of that object or of one it sits in;
	/// "type PATH TEXT" types into an InputField; "show" returns the screen.
	/// </summary>
	public static string Execute(string line)
	{
		string[] parts = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 1 && parts[0] == "show") return Show();
		if (parts.Length < 2) throw new ArgumentException("unknown command: " + line);
		GameObject go = GameObject.Find(parts[1]);
		if (go == null) throw new ArgumentException("no active object at " + parts[1]);
		if (parts[0] == "type")
		{
			parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			InputField input = go.GetComponent<InputField>();
			if (input == null) throw new ArgumentException("no input field at " + parts[1]);
			input.text = parts.Length > 2 ? parts[2] : string.Empty;
			return null;
		}
		if (parts[0] != "click" || parts.Length < 3) throw new ArgumentException("unknown command: " + line);
		for (GameObject g = go; g != null; g = g.parent)
		{
			foreach (Component c in g.GetComponents())
			{
				MethodInfo m = c.GetType().GetMethod(parts[2], BindingFlags.Public | BindingFlags.Instance);
				if (m == null) continue;
				try
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { parts.Length > 3 ? parts[3] : null });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return null;
			}
		}
		throw new ArgumentException("no button calls " + parts[2] + " at " + parts[1]);
	}

	/// <summary>Every active object by its path, with the text it shows.</summary>
	public static string Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject root in Player.roots) Show(root, root.name, lines);
		return string.Join("\n", lines);
	}

	private static void Show(GameObject go, string path, List<string> lines)
	{
		if (!go.activeInHierarchy) return;
		Text text = go.GetComponent<Text>();
		InputField input = go.GetComponent<InputField>();
		string shown = text != null ? text.text : input != null ? "[" + input.text + "]" : null;
		lines.Add(shown == null ? path : path + ": " + shown.Replace("\n", " | "));
		foreach (GameObject child in go.children) Show(child, path + "/" + child.name, lines);
	}
}
