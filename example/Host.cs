// Unity's part, and no more: it loads the scene, runs the frames, passes the player's taps to the
// objects under them, prints what the screen shows, and quits the game as Unity quits it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	public static void Start()
	{
		EngineLoop.Load(Scene.Build);
		Frames(0);
	}

	/// <summary>Runs frames for that many real seconds, at least one.</summary>
	public static void Frames(double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		do
		{
			Thread.Sleep(15);
			EngineLoop.Frame();
		} while (DateTime.Now < end);
	}

	public static void Quit() => EngineLoop.Quit();

	static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

	static bool Tappable(GameObject g) => g.activeInHierarchy
		&& g.components.OfType<IPointerClickHandler>().Any(h => h is Button b ? b.enabled && b.interactable : ((Behaviour)h).enabled);

	/// <summary>The active object of that name, or whose path ends so; one that can be tapped comes first.</summary>
	public static GameObject Find(string name) => EngineLoop.Scene()
		.Where(g => g.activeInHierarchy && ("/" + Path(g)).EndsWith("/" + name))
		.OrderBy(g => Tappable(g) ? 0 : 1).FirstOrDefault();

	/// <summary>Taps an object, as the event system would, and runs the next frames; false when nothing there can be tapped.</summary>
	public static bool Tap(string name)
	{
		GameObject g = Find(name);
		if (g == null || !Tappable(g)) return false;
		foreach (IPointerClickHandler handler in g.components.OfType<IPointerClickHandler>().ToList()) handler.OnPointerClick(new PointerEventData(null));
		Frames(0.05);
		return true;
	}

	/// <summary>The names that can be tapped now, each with as much of its path as tells it apart.</summary>
	public static List<string> Tappables()
	{
		List<string[]> paths = EngineLoop.Scene().Where(Tappable).Select(g => Path(g).Split('/')).ToList();
		return paths.Select(p =>
		{
			int depth = 1;
			string Tail(string[] q, int d) => string.Join("/", q.Skip(Math.Max(0, q.Length - d)));
			while (depth < p.Length && paths.Count(q => q != p && Tail(q, depth) == Tail(p, depth)) > 0) depth++;
			return Tail(p, depth);
		}).ToList();
	}

	static string Shown(string name) => GameObject.Find(name)?.GetComponent<Text>().text ?? "";

	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine($"coin {Shown("text_coin")}  fame {Shown("text_fame")}  {Shown("text_day")} {Shown("text_time")}");
		GameObject[] hud = { GameObject.Find("text_coin"), GameObject.Find("text_fame"), GameObject.Find("text_day"), GameObject.Find("text_time") };
		foreach (GameObject g in EngineLoop.Scene().Where(g => g.activeInHierarchy && !hud.Contains(g)))
		{
			Text text = g.GetComponent<Text>();
			if (text != null && text.text != "") s.AppendLine($"  {g.name}: {text.text.Replace("\n", " / ")}");
		}
		if (GameObject.Find("ManagerObject").GetComponent<AdControl>().rectangle_visible) s.AppendLine("  [ad rectangle]");
		s.Append("tap: ").AppendLine(string.Join(", ", Tappables()));
		return s.ToString();
	}
}
