// Stand-in for the Unity player: builds the scenes with their inspector values, runs the frames and
// takes typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> {
		{ "3_Lobby", Build_Lobby },
		{ "Reward", Build_Reward },
	};

	public static void Main ()
	{
		LoadScene ("3_Lobby");
		Frame ();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null) {
			Command (line);
			Frame ();
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Drops the objects that are not kept, builds the scene, then calls Awake on all its objects and then Start.
	/// </summary>
	public static void LoadScene (string name)
	{
		if (!Scenes.ContainsKey (name)) {
			Console.WriteLine ("scene " + name + " is not in this build");
			return;
		}
		GameObject.all.RemoveAll (go => !go.kept);
		int first = GameObject.all.Count;
		Scenes [name] ();
		List<GameObject> built = GameObject.all.GetRange (first, GameObject.all.Count - first);
		// Every Awake of the new scene runs before any Start, as in Unity; but an object built
		// inactive is skipped here and never gets Awake or Start when activated later, unlike
		// Unity, which runs them on first activation.
		Call (built, "Awake");
		Call (built, "Start");
	}

	/// <summary>
	/// Update, then OnGUI, on the active objects; a level asked for in the frame loads after it.
	/// </summary>
	public static void Frame ()
	{
		Call (GameObject.all, "Update");
		GUI.drawn.Clear ();
		Call (GameObject.all, "OnGUI");
		Input.keyDown = KeyCode.None;
		string level = Application.levelToLoad;
		Application.levelToLoad = null;
		if (level != null)
			LoadScene (level);
	}

	static void Call (List<GameObject> objects, string method)
	{
		foreach (GameObject go in objects.ToArray ()) {
			foreach (Component component in go.components.ToArray ()) {
				MethodInfo info = component.GetType ().GetMethod (method, GameObject.Methods, Type.EmptyTypes);
				// A behaviour with enabled false is skipped for Awake too, unlike Unity, which
				// calls Awake on a disabled script of an active object.
				if (go.activeSelf && info != null && (component as Behaviour)?.enabled != false)
					Invoke (component, info, null);
			}
		}
	}

	/// <summary>
	/// Prints what a script throws and goes on, as the player logs it.
	/// </summary>
	static object Invoke (Component component, MethodInfo method, object[] args)
	{
		try {
			return method.Invoke (component, args);
		} catch (TargetInvocationException e) {
			Console.WriteLine (component.GetType ().Name + "." + method.Name + ": " + e.InnerException.Message);
			return null;
		}
	}

	/// <summary>
	/// One typed line: show, key KEY, load SCENE, or OBJECT METHOD [ARGS...].
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length >= 2 ? GameObject.Find (words [0]) : null;
		try {
			if (words.Length == 0)
				return;
			if (words [0] == "show")
				Show ();
			else if (words [0] == "key" && words.Length == 2)
				Input.keyDown = Enum.Parse<KeyCode> (words [1]);
			else if (words [0] == "load" && words.Length == 2)
				Application.LoadLevel (words [1]);
			else if (target != null)
				Send (target, words [1], line);
			else
				Console.WriteLine ("no such command or object: " + line);
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) {
			Console.WriteLine (e.Message);
		}
	}

	/// <summary>
	/// Calls the method on the object's components, the arguments converted to its parameter types; a
	/// string parameter that comes last takes the rest of the line.
	/// </summary>
	static void Send (GameObject go, string methodName, string line)
	{
		bool found = false;
		foreach (Component component in go.components.ToArray ()) {
			foreach (MethodInfo method in component.GetType ().GetMethods (GameObject.Methods)) {
				if (method.Name != methodName)
					continue;
				ParameterInfo[] parameters = method.GetParameters ();
				string[] words = line.Split (' ', parameters.Length + 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				if (words.Length != parameters.Length + 2)
					continue;
				found = true;
				object[] args = new object[parameters.Length];
				for (int i = 0; i < args.Length; i++)
					args [i] = Convert.ChangeType (words [i + 2], parameters [i].ParameterType, CultureInfo.InvariantCulture);
				object result = Invoke (component, method, args);
				if (method.ReturnType != typeof(void))
					Console.WriteLine (Convert.ToString (result, CultureInfo.InvariantCulture));
			}
		}
		if (!found)
			Console.WriteLine (go.name + " has no " + methodName + " taking those arguments");
	}

	/// <summary>
	/// Each active object with its labels and sprites, the frame settings and the GUI labels of the last frame.
	/// </summary>
	public static void Show ()
	{
		List<string> plain = new List<string> ();
		foreach (GameObject go in GameObject.all) {
			if (!go.activeSelf)
				continue;
			string text = go.name;
			foreach (Component component in go.components) {
				if (component is UILabel label)
					text += " | label \"" + label.text + "\" " + label.color;
				if (component is UISprite sprite)
					text += " | sprite " + sprite.spriteName + " " + sprite.color + (sprite.enabled ? " enabled" : " disabled");
			}
			if (text == go.name)
				plain.Add (text);
			else
				Console.WriteLine (text);
		}
		Console.WriteLine ("active objects without widgets: " + string.Join (", ", plain));
		Console.WriteLine ("targetFrameRate " + Application.targetFrameRate + ", vSyncCount " + QualitySettings.vSyncCount
			+ ", sleepTimeout " + (Screen.sleepTimeout == SleepTimeout.NeverSleep ? "NeverSleep" : Screen.sleepTimeout.ToString ()));
		foreach (string drawn in GUI.drawn)
			Console.WriteLine ("GUI " + drawn);
	}

	static GameObject Panel (string name, bool active = false)
	{
		GameObject go = new GameObject (name);
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, bool active = true) where T : Component, new()
	{
		return Panel (name, active).AddComponent<T> ();
	}

	static void Build_Lobby ()
	{
		Add<Global_GameData> ("Global_GameData").Version = "1.0.0";
		Add<FrameManager> ("FrameManager");
		Add<RewardManager> ("RewardManager").ShowText = true;
		Add<RewardOffer_Main_Cymelix> ("RewardOffer_Main_Cymelix");
		Add<DataBaseScript> ("DataBaseScript");

		EffectManager effect = Add<EffectManager> ("EffectManager");
		effect.Effect_Sound = new[] { effect.gameObject.AddComponent<AudioSource> () };
		effect.Label_System_Message = effect.gameObject.AddComponent<UILabel> ();
		EffectManager_Click click = Add<EffectManager_Click> ("EffectManager_Click");
		click.Click_Sound = new[] { click.gameObject.AddComponent<AudioSource> () };
		UIEF_W_Script rising = Add<UIEF_W_Script> ("UIEF_W");
		rising.Label_Text = rising.gameObject.AddComponent<UILabel> ();

		Label_Version version = Add<Label_Version> ("Label_Version");
		version.Label_This_Version = version.gameObject.AddComponent<UILabel> ();
		Label_Tittle title = Add<Label_Tittle> ("Label_Tittle");
		title.Label_This_Version = title.gameObject.AddComponent<UILabel> ();

		Lobby_Script lobby = Add<Lobby_Script> ("Lobby_Script");
		lobby.URL_FACEBOOK = "https://example.com/facebook";
		lobby.URL_COMMU = "https://example.com/community";
		lobby.URL_REVIEW = "https://example.com/review";
		lobby.UI_NORMAL = Panel ("UI_NORMAL", true);
		lobby.UI_OPTION = Panel ("UI_OPTION");
		lobby.UI_GPC = Panel ("UI_GPC");
		lobby.UI_REVIEW = Panel ("UI_REVIEW");
		lobby.UI_EXIT = Panel ("UI_EXIT");
		lobby.UI_Loading = Panel ("UI_Loading");
		lobby.UI_R_SAVE = Panel ("UI_R_SAVE");
		lobby.UI_R_LOAD = Panel ("UI_R_LOAD");
		lobby.UI_INFOR = Panel ("UI_INFOR");
		lobby.SPRITE_BGM = Add<UISprite> ("SPRITE_BGM");
		lobby.SPRITE_EFFECT = Add<UISprite> ("SPRITE_EFFECT");

		GameScript_Lobby_MMS mms = Add<GameScript_Lobby_MMS> ("GameScript_Lobby_MMS");
		mms.Label_Skin_Mix = Add<UILabel> ("UI_SKIN_MIX", false);
		mms.UI_SKIN_MIX = mms.Label_Skin_Mix.gameObject;
		for (int i = 0; i < 50; i++) {
			MergeMon_Slot slot = Add<MergeMon_Slot> ("MM_Slot_" + i);
			slot.Lobby = mms;
			slot.Slot_Index = i;
			mms.OB_MM_Normal_Merge [i] = slot.gameObject;
		}
		mms.TEAM_SPRITE_MERGEMON_CLOSE = new UISprite[5];
		mms.TEAM_SPRITE_FLAME_CLOSE = new UISprite[5];
		mms.TEAM_SPRITE_FLAME_ROUND_CLOSE = new UISprite[5];
		for (int i = 0; i < 5; i++) {
			UISprite cover = Add<UISprite> ("Team_" + i);
			cover.spriteName = "MERGEMON_CLOSE";
			cover.enabled = false;
			mms.TEAM_SPRITE_MERGEMON_CLOSE [i] = cover;
			mms.TEAM_SPRITE_FLAME_CLOSE [i] = cover.gameObject.AddComponent<UISprite> ();
			mms.TEAM_SPRITE_FLAME_CLOSE [i].spriteName = "FLAME";
			mms.TEAM_SPRITE_FLAME_ROUND_CLOSE [i] = cover.gameObject.AddComponent<UISprite> ();
			mms.TEAM_SPRITE_FLAME_ROUND_CLOSE [i].spriteName = "FLAME_ROUND";
		}
	}

	static void Build_Reward ()
	{
		RewardScene scene = Add<RewardScene> ("RewardScene");
		scene.BackScene = "3_Lobby";
		for (int i = 0; i < 10; i++)
			scene.Label_Reard [i] = Add<UILabel> ("Label_Reward_" + i);
	}
}
