/*
 * Exercises the studio through two helpers. OpenStudio starts a new game, sets the counts the test
 * relies on to enable the studio button, and taps it. Create taps create and waits for the smoke
 * to give way to the complete button. The tests cover crafting refused for a missing material or a
 * full stack, combining two items into a new recipe, a known item or trash, and leaving with a
 * result still open. Stock is checked through ManagerScript.item_data by index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StudioTests
{
	static void OpenStudio()
	{
		Game.New();
		ManagerScript.item_set_count = ManagerScript.item_shop_sold_count = 1;
		ManagerScript.adventurer_request_count = ManagerScript.adventurer_receipt_count = 1;
		// Fails the test here, rather than tapping a disabled button, if the unlock does not
		// happen within the bound.
		Assert.True(Game.Until(() => Game.Find("button_studio").GetComponent<Button>().interactable, 2));
		Game.Tap("button_studio");
	}

	static void Create()
	{
		Game.Tap("button_create");
		// Smoke must appear right after the tap and be gone once the complete button shows.
		Assert.True(Game.Shown("smoke"));
		Assert.True(Game.Until(() => Game.Shown("button_complete"), 3));
		Assert.False(Game.Shown("smoke"));
	}

	[Fact]
	public void A_known_recipe_is_dimmed_and_refused_while_a_material_is_missing_then_made_from_its_materials()
	{
		OpenStudio();
		Assert.Equal(new[] { "ointment" }, Game.Find("item_list_recipe").transform.Cast<Transform>().Select(t => t.name));
		// An alpha below 0.5 is how the test reads a dimmed recipe; the later check expects above
		// 0.9 once the materials are present.
		Assert.True(Game.Find("item_list_recipe/ointment").GetComponent<Image>().color.a < 0.5f);
		Game.Tap("ointment");
		Assert.Equal(Game.Name(18), Game.Text("material_item_0_name"));
		Assert.Equal(Game.Name(1), Game.Text("material_item_1_name"));
		Assert.Equal(Game.Say("材料が足りません", "Material shortage"), Game.Text("error_message"));
		Game.Tap("button_create");
		Assert.False(Game.Shown("item_create_dialog"));
		Game.Tap("button_studio_dialog_close");

		ManagerScript.item_data[18].num = 1;
		// Item 28 is the product; setting its count to 99 brings up the maximum-count message
		// instead of the shortage one.
		ManagerScript.item_data[28].num = 99;
		Game.Tap("ointment");
		Assert.Equal(Game.Say("アイテム最大数は99です", "The maximum number is 99"), Game.Text("error_message"));
		Game.Tap("button_studio_dialog_close");

		ManagerScript.item_data[28].num = 1;
		Game.Tap("button_home");
		Game.Tap("button_studio");
		Assert.True(Game.Find("item_list_recipe/ointment").GetComponent<Image>().color.a > 0.9f);
		Game.Tap("ointment");
		Assert.False(Game.Shown("error_message"));
		Create();
		Assert.Equal(Game.Name(28), Game.Text("complete_item_name"));
		Game.Tap("button_complete");
		Assert.Equal(2, ManagerScript.item_data[28].num);
		// Items 18 and 1 are the two listed materials; item 18 goes from 1 to 0.
		Assert.Equal(0, ManagerScript.item_data[18].num);
		Assert.Equal(2, ManagerScript.item_data[1].num);
		Assert.True(Game.Until(() => OrderScript.order_data[5].comp_flag, 1));
	}

	[Fact]
	public void Combining_learns_a_new_recipe_names_a_known_one_and_makes_trash_of_a_pair_with_no_item()
	{
		OpenStudio();
		Game.Tap("button_combi");
		Game.Tap("herb");
		Game.Tap("herb");
		Assert.False(Game.Shown("select_item"));

		Game.Tap("apple");
		Game.Tap("honeycomb");
		// A result not yet learned shows as "???" before it is made.
		Assert.Equal("???", Game.Text("studio/item_dialog/item_name"));
		Create();
		Assert.Equal(Game.Name(23), Game.Text("complete_item_name"));
		Assert.True(Game.Shown("new_badge"));
		Game.Tap("button_complete");
		Assert.True(ManagerScript.item_data[23].recipe);
		Assert.Equal(1, ManagerScript.item_data[23].num);
		Assert.Equal(0, ManagerScript.item_data[6].num);
		Assert.True(Game.Until(() => OrderScript.order_data[7].comp_flag, 1));

		ManagerScript.item_data[18].num = 1;
		Game.Tap("button_home");
		Game.Tap("button_studio");
		Game.Tap("button_combi");
		Game.Tap("glass");
		Game.Tap("herb");
		Assert.Equal(Game.Name(28), Game.Text("studio/item_dialog/item_name"));
		Game.Tap("button_studio_dialog_close");

		// book and wood are a pair with no item, and the test expects the result to be item 0.
		Game.Tap("book");
		Game.Tap("wood");
		Create();
		Assert.Equal(Game.Name(0), Game.Text("complete_item_name"));
		Game.Tap("button_complete");
		Assert.Equal(1, ManagerScript.item_data[0].num);
		// Both materials are used up, so their counts sum to zero.
		Assert.Equal(0, ManagerScript.item_data[2].num + ManagerScript.item_data[3].num);
		Assert.True(Game.Until(() => OrderScript.order_data[6].comp_flag, 1));
	}

	[Fact]
	public void Leaving_the_studio_with_a_result_open_keeps_the_result()
	{
		OpenStudio();
		Game.Tap("button_combi");
		Game.Tap("apple");
		Game.Tap("honeycomb");
		Create();
		Game.Tap("button_home");
		// Leaving by button_home without tapping complete still adds the product and removes the
		// materials.
		Assert.Equal(1, ManagerScript.item_data[23].num);
		Assert.Equal(0, ManagerScript.item_data[4].num);
	}
}
