/*
 * Checks when timed orders appear: at start after an old saved ordertime, never for an item on a
 * counter, and not at all when every open order is for a counter item. OnlyOpen marks each order
 * in the item-type range complete except those for the given items.
 */
using System;
using System.Threading.Tasks;
using Xunit;

public class TimedOrderTests
{
	static HomeScript Home => Game.Script<HomeScript>("home");

	/// <summary>Leaves open only the timed orders for these items.</summary>
	static void OnlyOpen(params int[] items)
	{
		for (int i = OrderScript.order_itemtype_start_id; i < OrderScript.order_itemtype_end_id; i++)
			OrderScript.order_data[i].comp_flag = Array.IndexOf(items, OrderScript.order_data[i].item) < 0;
	}

	[Fact]
	public void An_order_comes_at_a_start_when_the_saved_order_time_is_over_30_minutes_old()
	{
		Game.New();
		Game.Restart(("ordertime", DateTime.Now.AddMinutes(-31).ToString()));

		Assert.True(Game.Until(() => Game.Shown("order_message"), 2));
	}

	[Fact]
	public void The_order_drawn_is_never_for_an_item_on_a_counter()
	{
		Game.New();
		HomeScript.counter_data[0].item_id = 1;
		OnlyOpen(1, 3);
		for (int round = 0; round < 8; round++)
		{
			// Each round clears these view flags, hides the message and ages ordertime, so a fresh
			// order is drawn eight times.
			OrderScript.order_data[15].view_flag = OrderScript.order_data[17].view_flag = false;
			Home.order_message.SetActive(false);
			Home.ordertime = DateTime.Now.AddMinutes(-31);
			Assert.True(Game.Until(() => Game.Shown("order_message"), 2));
			Assert.Equal(3, OrderScript.order_data[Home.orderitem].item);
		}
	}

	[Fact]
	public async Task With_every_open_order_on_a_counter_the_frames_go_on_and_no_order_comes()
	{
		Game.New();
		HomeScript.counter_data[0].item_id = 1;
		OnlyOpen(1);
		Home.ordertime = DateTime.Now.AddMinutes(-31);

		Task frames = Task.Run(() => Host.Frames(0.5));
		Assert.True(await Task.WhenAny(frames, Task.Delay(10000)) == frames, "the frames stopped");
		Assert.False(Game.Shown("order_message"));
	}
}
