/*
 * Starts a new game and checks the opening screen: home shown, studio hidden, only the first three
 * counters active, the first mimi hint in the UI culture's language, and the first three order
 * rows.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void A_new_game_opens_on_home_with_three_counters_the_first_hint_and_the_first_orders()
	{
		Game.New();

		Assert.True(Game.Shown("home"));
		Assert.False(Game.Shown("studio"));
		Assert.Equal(new[] { "Counter00", "Counter01", "Counter02" }, Game.Find("Counters").transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
		bool japanese = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja";
		Assert.Equal(japanese ? HomeScript.mimi_message[0].message_ja : HomeScript.mimi_message[0].message_en, Game.Text("message_mimi_induce/message"));
		Assert.Equal(new[] { "Order0", "Order1", "Order2" }, Game.Script<OrderScript>("ManagerObject").order_list_content.transform.Cast<Transform>().Select(c => c.name));
	}
}
