/*
 * Opens settings and checks that the main buttons are hidden and the rectangle ad is shown. Then
 * it toggles sound off and on, flips the language and checks that texts and sprites follow,
 * captures console output while tapping the more-apps button, and closes back to home. The
 * language check uses 1 - lang, so the setting is expected to hold 0 or 1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingTests
{
	[Fact]
	public void Settings_open_with_the_ad_switch_sound_and_language_open_more_apps_and_close_to_home()
	{
		Game.New();
		Game.Tap("button_setting");
		Assert.True(Game.Shown("setting"));
		Assert.False(Game.Shown("main_button"));
		Assert.True(Game.Script<AdControl>("ManagerObject").rectangle_visible);

		Game.Tap("setting_se_button");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("setting_se_button_off", Game.Find("setting_se_button").GetComponent<Image>().sprite.name);
		Game.Tap("setting_se_button");
		Assert.Equal(1f, AudioListener.volume);

		int lang = ManagerScript.setting_lang;
		Game.Tap("setting_lang_button");
		Assert.Equal(1 - lang, ManagerScript.setting_lang);
		Assert.Equal(Game.Say("サウンド", "Sound"), Game.Text("setting_se"));
		Assert.Equal(Game.Say("button_home_ja", "button_home_en"), Game.Script<Image>("button_home").sprite.name);
		Transform row = Game.Script<OrderScript>("ManagerObject").order_list_content.transform.GetChild(0);
		Assert.Equal(Game.Say(OrderScript.order_data[0].ordermessage_jp, OrderScript.order_data[0].ordermessage_en), row.Find("Text").GetComponent<Text>().text);

		StringWriter output = new StringWriter();
		// Console output is redirected so the opened link can be read back; the finally restores
		// the original writer even if the tap throws.
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { Game.Tap("button_moreapps"); } finally { System.Console.SetOut(console); }
		Assert.Contains(Game.Say("http://apps.example/app.php?g=40\n", "http://apps.example/app.php?g=40&lang=en"), output.ToString().Replace("\r", ""));

		Game.Tap("button_setting_close");
		Assert.True(Game.Shown("home"));
		Assert.False(Game.Script<AdControl>("ManagerObject").rectangle_visible);
	}
}
