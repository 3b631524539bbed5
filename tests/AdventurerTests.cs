/*
 * Drives the adventurer screen through Game: each test starts a new game, sets fame and the two
 * counts that enable the adventurer button, waits for the button and taps it open. The first test
 * follows one adventurer from choosing an area and paying the request, through the trip and the
 * return with items, back to the shop. The other two check the back button and the master's hint,
 * mixing taps with direct writes to the game's static data.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventurerTests
{
	static void OpenAdventurers(int fame)
	{
		Game.New();
		ManagerScript.fame = fame;
		ManagerScript.item_set_count = ManagerScript.item_shop_sold_count = 1;
		// Setting the counts is not enough on its own; frames must run before the button turns
		// interactable, so this waits up to 2 seconds of frames.
		Assert.True(Game.Until(() => Game.Find("button_adventurer").GetComponent<Button>().interactable, 2));
		Game.Tap("button_adventurer");
	}

	[Fact]
	public void An_adventurer_is_sent_to_an_area_comes_back_with_items_and_is_sent_back_to_the_shop()
	{
		OpenAdventurers(20);
		Assert.True(Game.Shown("AdventurerMember/Adventurerobj1") && Game.Shown("AdventurerMember/Adventurerobj7"));
		Assert.False(Game.Shown("AdventurerMember/Adventurerobj2"));

		// With fame 20, adventurers 1 and 7 are on the shop list and 2 is not, as asserted above.
		Game.Tap("AdventurerMember/Adventurerobj1");
		Assert.Equal(Game.Say("ジャイルズ", "Giles"), Game.Text("adventurer_name"));
		Assert.Equal(new[] { "area_minimap_0", "area_minimap_1" }, Game.Find("adventure_area_map").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.Equal(1, Game.Find("adventure_collectingability").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Equal("50", Game.Text("adventurer_coin"));
		// Host.Tap returns false when nothing can be tapped, so neither the request button (no
		// area chosen yet) nor map point 2 can be tapped here.
		Assert.False(Host.Tap("button_adventurer_request"));
		Assert.False(Host.Tap("map_point_2"));

		Game.Tap("map_point_1");
		Assert.Equal(Game.Say("アルシュ湖", "Arche Lake"), Game.Text("map_name"));
		Assert.Equal("00:10:00", Game.Text("map_time"));
		// 49 coins is one short of the 50 shown as the fee, so the request is refused: the state
		// stays 1 and the window stays open.
		ManagerScript.coin = 49;
		Game.Tap("button_adventurer_request");
		Assert.Equal(1, AdventurerScript.adventurer_data[1].state);
		Assert.True(Game.Shown("select_adventurer_window"));

		// With 60 coins the request goes through: the state becomes 2 and 60 - 50 leaves 10 coins.
		ManagerScript.coin = 60;
		Game.Tap("button_adventurer_request");
		Assert.Equal(2, AdventurerScript.adventurer_data[1].state);
		Assert.Equal(10, ManagerScript.coin);
		Assert.False(Game.Shown("AdventurerMember/Adventurerobj1"));
		Assert.True(Game.Shown("AreaAdventurerMember/Adventurerobj1"));
		Assert.Equal(AdventurerScript.adventurer_data[1].gohometime.ToString("HH:mm:ss"), Game.Text("AdventurerParameter1/GohomeTime"));
		Assert.True(Game.Shown("AdventurerParameter1/Slider"));
		Assert.True(Game.Until(() => OrderScript.order_data[3].comp_flag, 1));

		Game.Tap("AreaAdventurerMember/Adventurerobj1");
		// The trip takes 00:10:00, so a few seconds after sending, the time left reads 9 minutes
		// and 50-odd seconds, e.g. 9:53.
		Assert.Contains(Game.Say("9分5", ":9:5"), Game.Text("area_adventurer_time"));
		Game.Tap("button_area_adventurer_close");
		Assert.False(Game.Shown("select_area_adventurer"));

		int stock = ManagerScript.item_data.Sum(i => i.num);
		// Moving the return time one second into the past makes the next frames treat the
		// adventurer as back, which shows the badge and adds the items.
		AdventurerScript.adventurer_data[1].gohometime = DateTime.Now.AddSeconds(-1);
		Assert.True(Game.Until(() => Game.Shown("AdventurerParameter1/GohomeBadge"), 2));
		int got = AdventurerScript.adventurer_data[1].getitem.Count;
		// The count must lie between 6 and 17, and the stock must rise by exactly that many.
		Assert.InRange(got, 6, 17);
		Assert.Equal(stock + got, ManagerScript.item_data.Sum(i => i.num));
		// Every item brought back has a positive area_item entry for area 1, the area the
		// adventurer was sent to.
		Assert.All(AdventurerScript.adventurer_data[1].getitem, item => Assert.True(ManagerScript.item_data[item].area_item[1] > 0));

		Game.Tap("AreaAdventurerMember/Adventurerobj1");
		Assert.Equal(got, Game.Find("getitem_list").transform.childCount);
		Game.Tap("button_itemget");
		Assert.True(Game.Shown("AdventurerMember/Adventurerobj1"));
		Assert.False(Game.Shown("AreaAdventurerMember/Adventurerobj1"));
		Assert.Equal(1, AdventurerScript.adventurer_data[1].state);
		Assert.True(Game.Until(() => OrderScript.order_data[4].comp_flag, 1));
	}

	[Fact]
	public void The_back_button_closes_the_window_and_a_new_pick_needs_a_new_area()
	{
		OpenAdventurers(0);
		Game.Tap("AdventurerMember/Adventurerobj0");
		Game.Tap("map_point_0");
		Game.Tap("button_back");
		Assert.False(Game.Shown("select_adventurer_window"));
		Game.Tap("AdventurerMember/Adventurerobj0");
		// Opening adventurer 0 again after the back button starts with no area chosen, so the
		// request button cannot be tapped.
		Assert.False(Host.Tap("button_adventurer_request"));
	}

	[Fact]
	public void The_master_tells_a_hint_not_seen_before_and_the_talk_completes_order_11()
	{
		OpenAdventurers(0);
		// All hints except index 0 are marked seen, so hint 0 is the only one left for the master
		// to tell.
		for (int i = 1; i < AdventurerScript.master_message_data.Length; i++) AdventurerScript.master_message_data[i].view_flag = true;
		Game.Tap("master");
		var hint = AdventurerScript.master_message_data[0];
		Assert.Equal(Game.Say(hint.message_ja, hint.message_en), Game.Text("master_message_window/message"));
		Assert.True(AdventurerScript.master_message_data[0].view_flag);
		Assert.True(Game.Until(() => OrderScript.order_data[11].comp_flag, 1));
		Game.Tap("button_master_close");
		Assert.False(Game.Shown("master_message_window"));
	}
}
