/*
 * Checks the home screen through Game's taps and frame runs: placing, swapping and removing
 * counter items, a customer sale, timed orders, sales made while away across a restart, and buying
 * counters and store extensions. Each test starts from Game.New and writes directly into the
 * game's static data to reach a state quickly. Where a result needs frames to pass, it uses
 * Game.Until with a time limit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Looks the home object up again on each use, so it still works after Game.Restart rebuilds
	/// the scene.
	/// </summary>
	static HomeScript Home => Game.Script<HomeScript>("home");

	static string[] Children(GameObject g) => g.transform.Cast<Transform>().Select(t => t.name).ToArray();

	[Fact]
	public void Placing_an_item_opens_the_list_and_the_dialog_then_sets_it_on_the_counter_and_completes_order_0()
	{
		Game.New();
		Game.Tap("Counter02");
		Assert.True(Game.Shown("item_list_window"));
		// A new game starts with 3 herbs, and the book, which has no stock, has no count frame at
		// all.
		Assert.Equal("3", Game.Text("item_list_content/herb/num_frame/num"));
		Assert.Null(Game.Find("item_list_content/book/num_frame"));

		Game.Tap("herb");
		Assert.Equal(Game.Name(1), Game.Text("item_dialog/item_name"));
		Assert.Equal("10", Game.Text("item_dialog/item_price"));
		Assert.Equal(5, Game.Find("item_popularity").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		// Tapping another item while the dialog is open does not change it; it still shows item 1.
		Game.Tap("honeycomb");
		Assert.Equal(Game.Name(1), Game.Text("item_dialog/item_name"));

		Game.Tap("button_itemset");
		// Setting the herb puts item 1 on counter 2 and takes one from the stock, so 3 becomes 2.
		Assert.Equal(1, HomeScript.counter_data[2].item_id);
		Assert.Equal(new[] { "herb" }, Children(Game.Find("Counter02/Item")));
		Assert.Equal(2, ManagerScript.item_data[1].num);
		Assert.True(OrderScript.order_data[0].comp_flag);
		Assert.False(Game.Shown("item_list_window"));
	}

	[Fact]
	public void The_close_buttons_close_the_dialog_and_the_list_and_give_the_counter_back_its_state()
	{
		Game.New();
		Game.Tap("Counter01");
		// Selecting a counter puts it in state 3; closing the list puts it back to 1.
		Assert.Equal(3, HomeScript.counter_data[1].state);
		Game.Tap("herb");
		Game.Tap("button_itemdialog_close");
		Assert.False(Game.Shown("item_dialog"));
		Assert.True(Game.Shown("item_list_window"));
		Game.Tap("button_itemlist_close");
		Assert.False(Game.Shown("item_list_window"));
		Assert.False(Game.Shown("Counter01/Select"));
		Assert.Equal(1, HomeScript.counter_data[1].state);
	}

	[Fact]
	public void Setting_another_item_returns_the_first_and_item_remove_takes_it_back_up_to_99()
	{
		Game.New();
		Game.SetItem("Counter02", "herb");
		Game.SetItem("Counter02", "wood");
		Assert.Equal(3, HomeScript.counter_data[2].item_id);
		// The herb went back to stock when the wood replaced it: 3 - 1 + 1 = 3.
		Assert.Equal(3, ManagerScript.item_data[1].num);
		Assert.Equal(new[] { "wood" }, Children(Game.Find("Counter02/Item")));

		// With the stock already at 99, taking the wood back leaves it at 99 instead of 100.
		ManagerScript.item_data[3].num = 99;
		Game.Tap("Counter02");
		Game.Tap("item_remove");
		Assert.Equal(-1, HomeScript.counter_data[2].item_id);
		Assert.Equal(1, HomeScript.counter_data[2].state);
		Assert.Equal(99, ManagerScript.item_data[3].num);
		Assert.Empty(Children(Game.Find("Counter02/Item")));
	}

	[Fact]
	public void A_customer_buys_from_a_counter_the_counters_flash_order_1_completes_and_the_second_hint_shows()
	{
		Game.New();
		Assert.True(Game.Shown("tutorial_touch"));
		Assert.True(Game.Shown("message_mimi_induce"));
		Game.SetItem("Counter00", "herb");
		Assert.False(Game.Shown("tutorial_touch"));
		Assert.False(Game.Shown("message_mimi_induce"));

		// Each flag stays true once its flash has been seen on any frame. The single & makes both
		// flag updates run on every frame, while the && parts run only after that. Up to 90
		// seconds are allowed for a customer to come and buy.
		bool coin_flashed = false, fame_flashed = false;
		Assert.True(Game.Until(() => (coin_flashed |= Game.Find("text_coin").GetComponent<Text>().color.r > 0.9f)
			& (fame_flashed |= Game.Find("text_fame").GetComponent<Text>().color.r > 0.7f)
			&& HomeScript.counter_data[0].item_id == -1 && Game.Shown("message_mimi_induce"), 90));
		// One herb sold gives 10 coins and 1 fame, starting from 0 of each.
		Assert.Equal(10, ManagerScript.coin);
		Assert.Equal(1, ManagerScript.fame);
		Assert.True(OrderScript.order_data[1].comp_flag);
		Assert.True(Game.Until(() => Game.Find("Counter00/Item").transform.childCount == 0, 1));
		string[] second = { HomeScript.mimi_message[1].message_ja, HomeScript.mimi_message[1].message_en };
		// The hint is picked by setting_lang as an index, 0 for the Japanese text and 1 for the
		// English.
		Assert.Equal(second[ManagerScript.setting_lang], Game.Text("message_mimi_induce/message"));
		// After the sale the coin text's red part fades back below 0.4 within 2 seconds.
		Assert.True(Game.Until(() => Game.Find("text_coin").GetComponent<Text>().color.r < 0.4f, 2));
	}

	[Fact]
	public void A_timed_order_shows_with_its_deadline_completes_when_its_item_is_set_and_hides_past_the_deadline()
	{
		Game.New();
		// Moving the last order time 31 minutes back makes the next frames show a timed order.
		Home.ordertime = DateTime.Now.AddMinutes(-31);
		Assert.True(Game.Until(() => Game.Shown("order_message"), 2));
		int item = OrderScript.order_data[Home.orderitem].item;
		Assert.Contains(Game.Name(item), Game.Text("order_message/message"));
		Assert.Contains(Home.orderlimit.ToString("HH:mm"), Game.Text("order_message/message"));

		// One unit in stock is enough for the item to be tapped in the list by its object name and
		// set.
		ManagerScript.item_data[item].num = 1;
		Game.SetItem("Counter01", ManagerScript.item_data[item].name);
		Assert.True(OrderScript.order_data[Home.orderitem].comp_flag);
		Assert.False(Game.Shown("order_message"));

		Home.ordertime = DateTime.Now.AddMinutes(-31);
		Assert.True(Game.Until(() => Game.Shown("order_message"), 2));
		// A deadline one second in the past makes the order message go away on the next frames.
		Home.orderlimit = DateTime.Now.AddSeconds(-1);
		Assert.True(Game.Until(() => !Game.Shown("order_message"), 2));
	}

	[Fact]
	public void Items_sell_while_away_at_a_start_and_on_coming_back_to_home()
	{
		Game.New();
		Game.SetItem("Counter00", "herb");
		Game.SetItem("Counter01", "herb");
		Game.SetItem("Counter02", "herb");
		// Counts the empty counters among the first three before the restart, so that each sale
		// can be checked as one more empty counter.
		int coin = ManagerScript.coin, fame = ManagerScript.fame, empty = HomeScript.counter_data.Take(3).Count(c => c.item_id == -1);
		// A save whose LastTime is two days back makes the new start sell items as if the player
		// had been away.
		Game.Restart(("LastTime", DateTime.Now.AddDays(-2).ToString()));
		Assert.True(Game.Shown("item_returnsleep_list_window"));
		int sold = Game.Find("item_returnsleep_list_window/item").transform.childCount;
		Assert.True(sold > 0);
		// Each herb sold while away gives the same 10 coins and 1 fame as a sale in play, e.g. 2
		// sold gives 20 coins and 2 fame.
		Assert.Equal(coin + 10 * sold, ManagerScript.coin);
		Assert.Equal(fame + sold, ManagerScript.fame);
		Assert.Equal(empty + sold, HomeScript.counter_data.Take(3).Count(c => c.item_id == -1));
		Assert.True(Game.Until(() => OrderScript.order_data[2].comp_flag, 1));
		Game.Tap("button_item_ok");
		Assert.False(Game.Shown("item_returnsleep_list_window"));

		ManagerScript.item_data[1].num = 3;
		// The stock is reset to 3, enough to refill every counter that was emptied.
		for (int i = 0; i < 3; i++) if (HomeScript.counter_data[i].item_id == -1) Game.SetItem("Counter0" + i, "herb");
		coin = ManagerScript.coin;
		// Leaving home for the order screen and coming back with an old LastTime makes the away
		// sales run again, this time without a restart.
		Game.Tap("button_order");
		PlayerPrefs.SetString("LastTime", DateTime.Now.AddDays(-2).ToString());
		Game.Tap("button_home");
		Assert.True(Game.Shown("item_returnsleep_list_window"));
		Assert.True(ManagerScript.coin > coin);
	}

	[Fact]
	public void Counters_are_bought_to_the_floor_maximum_then_the_store_is_extended_twice()
	{
		Game.New();
		// Marking order 5 as seen and completed is what makes the counter button appear on the
		// next frames.
		OrderScript.order_data[5].view_flag = OrderScript.order_data[5].comp_flag = true;
		Assert.True(Game.Until(() => Game.Shown("button_counter"), 2));
		Assert.False(Game.Shown("button_extension"));

		// 499 coins is one short of the 500 price, so the OK button stays disabled.
		ManagerScript.coin = 499;
		Game.Tap("button_counter");
		Assert.Equal("500", Game.Text("extension_price"));
		Assert.False(Game.Find("button_extension_ok").GetComponent<Button>().interactable);
		Game.Tap("button_extension_close");
		Assert.False(Game.Shown("extension_dialog"));

		// The coins cover the whole test exactly: 3 counters at 500, the first extension at 5000,
		// 6 more counters at 500, and the second extension at 100000, 109500 in all. The final
		// check of 0 coins proves each price.
		ManagerScript.coin = 500 * 3 + 5000 + 500 * 6 + 100000;
		for (int counter = 3; counter < 6; counter++)
		{
			Game.Tap("button_counter");
			Game.Tap("button_extension_ok");
			Assert.True(Game.Shown("Counter0" + counter));
		}
		// Six counters is the most the first floor takes, so the counter button gives way to the
		// extension button.
		Assert.False(Game.Shown("Counter06"));
		Assert.True(Game.Until(() => OrderScript.order_data[13].comp_flag && Game.Shown("button_extension") && !Game.Shown("button_counter"), 2));

		Camera camera = Camera.main;
		Game.Tap("button_extension");
		Assert.Equal("5000", Game.Text("extension_price"));
		Game.Tap("button_extension_ok");
		Assert.Equal(1, HomeScript.extension_lv);
		Assert.True(Game.Shown("extension_lv1_floor") && !Game.Shown("extension_lv0_floor"));
		Assert.True(Game.Shown("customer_p/extension_lv1") && !Game.Shown("customer_p/extension_lv0"));
		Assert.Equal(14.7f, camera.fieldOfView);
		Assert.Equal(100, ManagerScript.fame);
		Assert.Equal("bgm1", Game.Script<ManagerScript>("ManagerObject").au_bgm.clip.name);
		// The camera is allowed 2 seconds to move to within 0.01 of the level 1 camera position.
		Assert.True(Game.Until(() => OrderScript.order_data[14].comp_flag && Vector3.Distance(camera.transform.position, HomeScript.extension_data[1].camera_pos) < 0.01f, 2));

		for (int counter = 6; counter < 12; counter++)
		{
			Game.Tap("button_counter");
			Game.Tap("button_extension_ok");
		}
		Assert.True(Game.Until(() => Game.Shown("button_extension"), 1));
		Game.Tap("button_extension");
		Assert.Equal("100000", Game.Text("extension_price"));
		Game.Tap("button_extension_ok");
		Assert.Equal(2, HomeScript.extension_lv);
		Assert.Equal(0, ManagerScript.coin);
	}
}
