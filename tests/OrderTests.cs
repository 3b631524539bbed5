/*
 * Drives the order list through the Game helpers and checks what is shown against
 * OrderScript.order_data and ManagerScript fields. The first test walks one session: placing an
 * item raises the attention badge, opening the list clears it, reopening clears new badges, and
 * claiming a reward pays coin and moves the row down. The second test sets ManagerScript counters
 * directly and waits for orders to complete, later orders to be released and buttons to become
 * interactable. Each step builds on the one before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OrderTests
{
	/// <summary>
	/// Returns child names in sibling order, so equality checks on it test display order, not just
	/// membership.
	/// </summary>
	static string[] Rows() => Game.Find("order_list_content").transform.Cast<Transform>().Select(t => t.name).ToArray();

	[Fact]
	public void The_list_shows_open_orders_first_pays_a_claimed_reward_once_and_greys_it_at_the_bottom()
	{
		Game.New();
		Game.SetItem("Counter02", "herb");
		Assert.True(Game.Shown("order_attention"));
		Game.Tap("button_order");
		// Expects the badge to stay hidden for the whole 0.1 wait, not only at the moment the list
		// opens.
		Assert.False(Game.Until(() => Game.Shown("order_attention"), 0.1));
		Assert.Equal(new[] { "Order0", "Order1", "Order2" }, Rows());
		Assert.True(Game.Shown("Order0/reward_button"));
		Assert.False(Game.Shown("Order2/reward_button"));
		Assert.True(Game.Shown("Order1/new"));
		Game.Tap("button_home");
		Game.Tap("button_order");
		// The test expects leaving and reopening the list, not the first viewing, to clear
		// Order1's new badge.
		Assert.False(Game.Shown("Order1/new"));

		int coin = ManagerScript.coin;
		Game.Tap("Order0/reward_button");
		Assert.Equal(coin + 10, ManagerScript.coin);
		Assert.Equal(new[] { "Order1", "Order2", "Order0" }, Rows());
		Assert.Equal(new Color32(174, 167, 167, 255), Game.Find("Order0").GetComponent<Image>().color);
		Assert.True(Game.Shown("Order0/check_box/check"));
		Assert.False(Host.Tap("Order0/reward_button"));
		// Row names are "Order" plus an index, so Substring(5) gives the order_data index; for
		// example "Order2" maps to order_data[2].
		Assert.All(Rows(), row => Assert.Equal(OrderScript.order_data[int.Parse(row.Substring(5))].new_flag, Game.Shown(row + "/new")));
	}

	[Fact]
	public void Completed_orders_unlock_the_adventurer_studio_and_room_and_release_their_orders()
	{
		Game.New();
		bool Open(string button) => Game.Find(button).GetComponent<Button>().interactable;
		ManagerScript.item_set_count = 1;
		ManagerScript.item_absence_sold_count = 1;
		Assert.True(Game.Until(() => Open("button_adventurer"), 2));
		Assert.True(new[] { 3, 4, 9, 10, 11 }.All(i => OrderScript.order_data[i].view_flag));
		Assert.False(Open("button_studio"));

		ManagerScript.fame = 20;
		ManagerScript.adventurer_request_count = 1;
		Assert.True(Game.Until(() => OrderScript.order_data[10].comp_flag && OrderScript.order_data[3].comp_flag, 2));
		// Order 9 is expected to complete only after the later fame and trash changes.
		Assert.False(OrderScript.order_data[9].comp_flag);
		Assert.False(Open("button_studio"));
		ManagerScript.adventurer_receipt_count = 1;
		Assert.True(Game.Until(() => Open("button_studio"), 2));
		Assert.True(new[] { 5, 6, 7 }.All(i => OrderScript.order_data[i].view_flag));

		ManagerScript.fame = 100;
		ManagerScript.studio_make_trash_count = 1;
		Assert.True(Game.Until(() => Open("button_room") && OrderScript.order_data[9].comp_flag, 2));
		Assert.True(new[] { 8, 12, 13, 14 }.All(i => OrderScript.order_data[i].view_flag));
		Assert.True(Game.Until(() => Game.Shown("button_counter"), 2));
	}
}
