// The host's part of the game: what the Unity scene and the player's fingers do. It builds one object per
// scene script, lets the engine stand-in fill and run them, and turns typed lines into presses.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static readonly Type[] SceneScripts = {
		typeof(GameCtrl), typeof(SoundCtrl), typeof(EnemyGen), typeof(EpiCtrl), typeof(AniCtrl), typeof(CamCtrl),
		typeof(InAppPurchaser), typeof(AdmobCtrl), typeof(GPGSCtrl), typeof(CoolTimeCtrl), typeof(CoolTimeCtrl_delay),
		typeof(CoolTimeCtrl_fieldHP), typeof(CoolTimeCtrl_healing), typeof(CoolTimeCtrl_punch), typeof(CoolTimeCtrl_punch1),
		typeof(CoolTimeCtrl_storm), typeof(CoolTimeCtrl_timeitem), typeof(LangCtrl), typeof(HiddenCtrl) };

	static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
	static Dictionary<GameObject, bool> active = new Dictionary<GameObject, bool>();

	/// <summary>The scene: one object per scene script, the camera on CamCtrl's. LoadScene calls it again.</summary>
	public static void BuildScene()
	{
		Host.sceneBuilder = BuildScene;
		Host.CreateScene(SceneScripts);
		GameObject cam = CamCtrl.instance.gameObject;
		cam.name = "Main Camera";
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The scene's own objects that scripts look up: the spawn points EnemyGen.Start finds by tag,
		// and the fighters' HUDs (critical text, energy bar) that the fighter prefabs find by name.
		for (int i = 1; i <= 24; i++) new GameObject("Gen_Pos_" + i).tag = "Gen_Pos_" + i;
		new GameObject("CRI").AddComponent<Text>();
		new GameObject("IMG").AddComponent<Image>();
		new GameObject("CRI_E").AddComponent<Text>();
		new GameObject("IMG_E").AddComponent<Image>();
	}

	/// <summary>One typed line: a press, typing, a tap, the back key, a hit, pausing, waiting or quitting.</summary>
	public static void Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (w[0] == "tap") {
			Host.Touch(new Vector2(0, 0), TouchPhase.Began);
			Host.Mouse(0, true, new Vector3(0, 0, 0));
			Host.Frame();
			Host.Touch(new Vector2(0, 0), TouchPhase.Ended);
			Host.Mouse(0, false, new Vector3(0, 0, 0));
		} else if (w[0] == "back") {
			Host.Key(KeyCode.Escape);
		} else if (w[0] == "wait") {
			Host.Seconds(float.Parse(w[1]));
		} else if (w[0] == "quit") {
			Application.Quit();
		} else if (w[0] == "pause" || w[0] == "resume") {
			Host.Pause(w[0] == "pause");
		} else if (w[0] == "type") {
			object field = typeof(GameCtrl).GetField(w[1]).GetValue(GameCtrl.instance);
			if (field is Slider) ((Slider)field).value = float.Parse(w[2]);
			else ((InputField)field).text = w.Length > 2 ? w[2] : "";
		} else if (w[0] == "hit") {
			Hit(w[1]);
		} else {
			Press(w[0], w.Length > 1 ? line.Trim().Substring(w[0].Length + 1) : null);
		}
		Host.Seconds(0.5f);
	}

	/// <summary>A Button press: the public method Script.Method of that scene script, with at most one argument.</summary>
	public static void Press(string target, string arg)
	{
		string[] sm = target.Split('.');
		MonoBehaviour script = Host.All<MonoBehaviour>().Find(b => b.GetType().Name == sm[0]);
		MethodInfo m = script.GetType().GetMethod(sm[1], BindingFlags.Public | BindingFlags.Instance);
		ParameterInfo[] ps = m.GetParameters();
		object[] args = ps.Length == 0 ? null : new object[] { Convert.ChangeType(arg, ps[0].ParameterType) };
		m.Invoke(script, args);
	}

	/// <summary>Stands in for physics: the newest weapon in flight thrown at that side hits the first active object with the tag.</summary>
	public static void Hit(string tag)
	{
		GameObject part = GameObject.FindGameObjectWithTag(tag);
		Rigidbody2D weapon = Host.All<Rigidbody2D>().FindLast(r => r.gameObject.activeInHierarchy && r.velocity.magnitude > 0 &&
			(tag.StartsWith("PLAYER") ? r.gameObject.tag == "ITEM_E" || r.gameObject.tag == "ITEM_E2" : r.gameObject.tag == "ITEM"));
		if (part == null || weapon == null) throw new InvalidOperationException(part == null ? "no " + tag : "no weapon in flight at " + tag);
		Host.Collide(weapon.gameObject, part, weapon.velocity);
	}

	/// <summary>Each Text whose value changed since the last look, as "Field: value", and each object shown or hidden.</summary>
	public static void PrintTexts()
	{
		Host.FlushLog();
		var now = new Dictionary<GameObject, bool>(); // the live objects only, so destroyed ones are let go
		foreach (Transform t in Host.All<Transform>()) {
			bool was;
			if (active.TryGetValue(t.gameObject, out was) && was != t.gameObject.activeSelf)
				Console.WriteLine(t.gameObject.name + ": " + (was ? "hidden" : "shown"));
			now[t.gameObject] = t.gameObject.activeSelf;
		}
		active = now;
		foreach (Text t in Host.All<Text>()) {
			string old;
			if (t.text == null || (shown.TryGetValue(t, out old) && old == t.text) || (old == null && t.text == "")) continue;
			shown[t] = t.text;
			Console.WriteLine(t.gameObject.name + ": " + t.text);
		}
	}

	public static void Main()
	{
		BuildScene();
		Host.Seconds(0.5f);
		PrintTexts();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			} catch (Exception e) {
				Console.WriteLine("? " + (e.InnerException ?? e).Message);
			}
			PrintTexts();
		}
		if (!Host.quit) Application.Quit();
	}
}
