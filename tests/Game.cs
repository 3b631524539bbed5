// Plays the game on the example's scene, as the player does from the start command: a start with
// or without a save, taps, frames, and a quit that writes the save for the next start.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "shop-tests-" + Environment.ProcessId, "playerprefs.txt");

	/// <summary>A new game: no save file, and the statics as a fresh process has them.</summary>
	public static void New()
	{
		Environment.SetEnvironmentVariable("SHOP_PLAYERPREFS", prefs);
		if (File.Exists(prefs)) File.Delete(prefs);
		Start();
	}

	/// <summary>Quits, so the save is written, and starts again as a new process would; the keys given are first changed in the save.</summary>
	public static void Restart(params (string key, string value)[] saved)
	{
		Host.Quit();
		PlayerPrefs.Load();
		foreach (var (key, value) in saved) PlayerPrefs.SetString(key, value);
		PlayerPrefs.Write();
		Start();
	}

	/// <summary>Runs each static initializer of the game and the engine again, as a new process would.</summary>
	static unsafe void Start()
	{
		foreach (Type t in typeof(HomeScript).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.IsGenericTypeDefinition))
			((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
		Host.Start();
	}

	public static void Tap(string name) => Assert.True(Host.Tap(name), "nothing to tap: " + name);

	public static GameObject Find(string name) => Host.Find(name);

	public static bool Shown(string name) => Host.Find(name) != null;

	public static string Text(string name) => Host.Find(name)?.GetComponent<Text>().text;

	public static T Script<T>(string name) where T : class => EngineLoop.Scene().First(g => g.name == name).GetComponent<T>();

	/// <summary>Runs frames until the condition holds, or the seconds are over; tells whether it held.</summary>
	public static bool Until(Func<bool> condition, double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition())
		{
			if (DateTime.Now > end) return false;
			Host.Frames(0);
		}
		return true;
	}

	/// <summary>Completes the achievement orders that unlock the adventurer, studio and room buttons.</summary>
	public static void Unlock()
	{
		ManagerScript.item_set_count = ManagerScript.item_shop_sold_count = ManagerScript.adventurer_request_count = ManagerScript.adventurer_receipt_count = ManagerScript.studio_make_recipe_count = 1;
		Assert.True(Until(() => Find("button_room").GetComponent<Button>().interactable, 2));
	}

	/// <summary>The text in the game's language.</summary>
	public static string Say(string ja, string en) => ManagerScript.setting_lang == 0 ? ja : en;

	public static string Name(int item) => Say(ManagerScript.item_data[item].name_jp, ManagerScript.item_data[item].name_en);

	/// <summary>Puts an item from stock on a counter through the item list.</summary>
	public static void SetItem(string counter, string item)
	{
		Tap(counter);
		Tap(item);
		Tap("button_itemset");
	}
}
