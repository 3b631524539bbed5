/*
 * Builds broad game state through fields and taps, takes a snapshot, calls Game.Restart and
 * compares the restored state with the snapshot. The first test covers coin, fame, stock, a
 * recipe, a counter item, the extension level, order flags, a bought room item, the language and
 * sound settings, and two adventurers on requests, one of them sent home. The second test starts a
 * sale between two counters, waits for it to finish, restarts, and expects the emptied counter and
 * the first counter's state to persist.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
	[Fact]
	public void After_a_quit_and_a_new_start_the_game_is_as_it_was()
	{
		Game.New();
		Game.Unlock();
		ManagerScript.coin = 1000;
		ManagerScript.fame = 50;
		ManagerScript.item_data[23].recipe = true;
		Game.Tap("button_setting");
		Game.Tap("setting_se_button");
		Game.Tap("setting_lang_button");
		Game.Tap("button_setting_close");
		Game.Tap("button_room");
		Game.Tap("room_item0/buy_button");
		Game.Tap("button_adventurer");
		foreach (string adventurer in new[] { "Adventurerobj0", "Adventurerobj1" })
		{
			Game.Tap("AdventurerMember/" + adventurer);
			Game.Tap("map_point_0");
			Game.Tap("button_adventurer_request");
		}
		// Puts adventurer 1's gohometime one second in the past, then waits for its state to
		// become 3.
		AdventurerScript.adventurer_data[1].gohometime = DateTime.Now.AddSeconds(-1);
		Assert.True(Game.Until(() => AdventurerScript.adventurer_data[1].state == 3, 2));
		Game.Tap("button_home");
		HomeScript.extension_lv = 1;
		HomeScript.counter_data[3].state = 1;
		Game.SetItem("Counter02", "herb");
		int lang = ManagerScript.setting_lang, coin = ManagerScript.coin, fame = ManagerScript.fame;
		int[] stock = ManagerScript.item_data.Select(i => i.num).ToArray();
		// Per-order flags rather than counts are kept, so a restart that changed which orders are
		// finished would still fail the comparison.
		bool[] ended = OrderScript.order_data.Select(o => o.view_flag && o.comp_flag && o.end_flag).ToArray();
		bool[] released = OrderScript.order_data.Select(o => o.view_flag).ToArray();
		// ToArray copies the haul, so the later comparison is against the contents from before the
		// restart.
		var haul = AdventurerScript.adventurer_data[1].getitem.ToArray();

		Game.Restart();
		Assert.Equal(coin, ManagerScript.coin);
		Assert.Equal(fame, ManagerScript.fame);
		Assert.Equal(stock, ManagerScript.item_data.Select(i => i.num));
		Assert.True(ManagerScript.item_data[23].recipe);
		Assert.Equal(new[] { "herb" }, Game.Find("Counter02/Item").transform.Cast<Transform>().Select(t => t.name));
		Assert.True(Game.Shown("Counter03"));
		Assert.True(Game.Shown("extension_lv1_floor") && !Game.Shown("extension_lv0_floor"));
		Assert.Equal(released, OrderScript.order_data.Select(o => o.view_flag));
		Assert.Equal(ended, OrderScript.order_data.Select(o => o.view_flag && o.comp_flag && o.end_flag));
		Assert.True(Game.Script<RoomScript>("room").room_item_parent.transform.Find("floor").gameObject.activeSelf);
		Assert.Equal(lang, ManagerScript.setting_lang);
		Assert.Equal(Game.Say("サウンド", "Sound"), Game.Script<LanguageScript>("ManagerObject").setting_se.GetComponent<Text>().text);
		// The sound button was tapped once before the restart, so the volume is expected to come
		// back muted.
		Assert.Equal(0f, AudioListener.volume);

		Game.Tap("button_adventurer");
		Assert.Equal(2, AdventurerScript.adventurer_data[0].state);
		Assert.True(Game.Shown("AdventurerParameter0/Slider"));
		Assert.Equal(3, AdventurerScript.adventurer_data[1].state);
		Assert.Equal(haul, AdventurerScript.adventurer_data[1].getitem);
		Assert.True(Game.Shown("AdventurerParameter1/GohomeBadge"));
		Game.Tap("AreaAdventurerMember/Adventurerobj1");
		Assert.Equal(haul.Length, Game.Find("getitem_list").transform.childCount);
	}

	[Fact]
	public void A_sale_at_a_counter_is_still_made_after_a_restart()
	{
		Game.New();
		Game.SetItem("Counter00", "herb");
		Game.SetItem("Counter01", "wood");
		Game.Tap("Counter00");
		// Counter 1 reaching item_id -1 marks the wood as sold. The 90 bound gives the sale a long
		// time to happen.
		Assert.True(Game.Until(() => HomeScript.counter_data[1].item_id == -1, 90));
		Game.Restart();
		Assert.Equal(-1, HomeScript.counter_data[1].item_id);
		Assert.Equal(0, Game.Find("Counter01/Item").transform.childCount);
		Assert.Equal(2, HomeScript.counter_data[0].state);
	}
}
