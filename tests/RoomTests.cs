/*
 * Checks the room shop after Game.Unlock and a set coin balance: row names, text, prices, refusal
 * of an unaffordable item, and how a purchase changes coin, room visuals, listed rows and order
 * completion. Purchases run in sequence, so each later list check depends on the items already
 * bought.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
	static string[] Rows() => Game.Find("room_item_list_content").transform.Cast<Transform>().Select(t => t.name).ToArray();

	[Fact]
	public void Buying_a_room_item_takes_the_coin_shows_it_and_lists_what_it_unlocks()
	{
		Game.New();
		Game.Unlock();
		ManagerScript.coin = 500;
		Game.Tap("button_room");
		Assert.Equal(new[] { "room_item0", "room_item1" }, Rows());
		Assert.Equal(Game.Say("床補修", "Floor repair"), Game.Text("room_item0/text"));
		Assert.Equal("3500", Game.Text("room_item1/price"));
		Assert.Equal(new Color32(238, 57, 45, 255), Game.Find("room_item1/price").GetComponent<Text>().color);
		// With 500 coin, the 3500 item's buy button is expected to refuse the tap.
		Assert.False(Host.Tap("room_item1/buy_button"));

		Game.Tap("room_item0/buy_button");
		Assert.Equal(0, ManagerScript.coin);
		Assert.True(Game.Shown("room_item_parent/floor"));
		Assert.False(Game.Shown("room_item_parent/floor_hole"));
		// After the purchase room_item0 is gone and these rows appear, in this order.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 10, 11, 12, 14, 16 }.Select(i => "room_item" + i), Rows());
		Assert.True(Game.Until(() => OrderScript.order_data[8].comp_flag, 1));
		Assert.False(OrderScript.order_data[12].comp_flag);

		ManagerScript.coin = 300;
		Game.Tap("button_home");
		Game.Tap("button_room");
		Game.Tap("room_item2/buy_button");
		Assert.True(Game.Shown("room_item_parent/cheapbed"));
		Assert.Contains("room_item19", Rows());
		Assert.True(Game.Until(() => OrderScript.order_data[12].comp_flag, 1));
	}
}
