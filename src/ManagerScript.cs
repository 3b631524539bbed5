/*
 * Acts as the game's central controller. It holds shared static state (coin, fame, settings, play
 * counters, camera position and the item table), switches which of six screen panels is visible,
 * and persists everything through PlayerPrefs. On Start it looks for the "save" key; if found, it
 * restores its own values and then pushes saved data into AdventurerScript, RoomScript,
 * OrderScript and HomeScript, calling each one's restart or refresh method only after that
 * script's data is in place. Otherwise it only picks a language from the system setting. Every
 * frame, Update refreshes the header texts and unlocks the adventurer, studio and room buttons
 * once the required orders are complete, revealing further orders and playing a glitter effect.
 * DataSaveManagerScript saves on quit, on disable and after each setting change, and separate
 * public savers cover adventurer, room and home data.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ManagerScript : MonoBehaviour {

	/// <summary>
	/// Screen panels. Each *_active method below turns exactly one of these six on, except
	/// extension_active, which turns all of them off.
	/// </summary>
	public GameObject home;
	public GameObject adventurer;
	public GameObject studio;
	public GameObject order;
	public GameObject room;
	public GameObject setting;
	/// <summary>
	/// UI objects whose Text components Update rewrites every frame with coin, fame, date and time.
	/// </summary>
	public GameObject text_coin;
	public GameObject text_fame;
	public GameObject text_day; 
	public GameObject text_time;

	/// <summary>
	/// Bottom navigation bar; setting_active and extension_active hide it, and the other screen
	/// switchers show it again.
	/// </summary>
	public GameObject main_button;
	/// <summary>
	/// Highlight marker whose anchored x position is moved under the button of the current screen.
	/// </summary>
	public GameObject button_select;
	/// <summary>
	/// Navigation buttons use two separate switches. Button.enabled is turned off for the current
	/// screen's button so it cannot be pressed again. Button.interactable on studio, adventurer and
	/// room is the unlock state that Start and Update set.
	/// </summary>
	public GameObject button_home;
	public GameObject button_studio;
	public GameObject button_adventurer;
	public GameObject button_order;
	public GameObject button_room;

	/// <summary>
	/// Parent of the five children glitter0 to glitter4 that button_update_effect animates.
	/// </summary>
	public GameObject update_effect;

	public static int state = 0;
	public GameObject DebugText;

	/// <summary>
	/// Number of rows that the item load and save loops visit; it matches the 84 entries of
	/// item_data, ids 0 to 83.
	/// </summary>
	public static readonly int maxitem = 84;
	/// <summary>
	/// Money shown in the header, saved and loaded as a plain int; fame below is handled the same
	/// way.
	/// </summary>
	public static int coin = 0;
	public static int fame = 0;
	public static readonly int maxfame = 999;
	/// <summary>
	/// Filled each frame in Update from the local clock as MM/dd, and nowtime as HH:mm:ss.
	/// </summary>
	public static string nowday;
	public static string nowtime;

	public GameObject setting_se_button;
	public GameObject setting_lang_button;
	public Sprite setting_se_button_on;
	public Sprite setting_se_button_off;
	public Sprite setting_lang_button_ja;
	public Sprite setting_lang_button_en;

	/// <summary>
	/// Sound on or off, applied through AudioListener.volume, which scales every audio source in
	/// the scene including the music source.
	/// </summary>
	public static bool setting_se = true;
	/// <summary>
	/// 0 selects Japanese texts and sprite; any other value selects English. setting_lang_change
	/// only toggles between 0 and 1.
	/// </summary>
	public static int setting_lang = 0;

	// Debug
	public static int item_set_count = 0;
	/// <summary>
	/// Play statistics; each is saved and restored under a PlayerPrefs key equal to its own name.
	/// </summary>
	public static int item_total_sold_count = 0;
	public static int item_total_sold_coin = 0;
	public static int item_shop_sold_count = 0;
	public static int item_absence_sold_count = 0;
	public static int adventurer_request_count = 0;
	public static int adventurer_receipt_count = 0;
	public static int adventurer_hire_count = 0;
	public static int adventurer_master_talk_count = 0;
	public static int studio_make_recipe_count = 0;
	public static int studio_make_trash_count = 0;
	public static int studio_make_success_count = 0;
	public static int room_floorrepair_count = 0;
	public static int room_item_buy = 0;

	/// <summary>
	/// Saved as three floats on every DataSaveManagerScript call and restored in Start only when
	/// camera_pos_x exists.
	/// </summary>
	public static Vector3 camera_pos = new Vector3(-10f,7.76f,-10f);
	public static readonly float camera_field_of_view = 39.4f;

	/// <summary>
	/// Saved and restored with the other globals; 3 and 0 are the values a new game starts with.
	/// </summary>
	public static int extension_counter = 3;
	public static int extension_floor = 0;

	/// <summary>
	/// Effect source shared by the coin, fame, glitter and button-press sounds through PlayOneShot,
	/// so these sounds can overlap.
	/// </summary>
	public AudioSource au;
	public AudioClip coin_sound;
	public AudioClip button_update_effect_sound;
	public AudioClip button_push_sound;
	public AudioSource au_bgm;

	/// <summary>
	/// One row of the item table. Only state, num and recipe are written to PlayerPrefs. Every
	/// other field is rebuilt from the table below on each launch, so table edits reach existing
	/// saves for everything except those three fields.
	/// </summary>
	public struct ItemData{
		public int id;
		public string name;			// 変更不可
		public string name_en;
		public string name_jp;
		public string spname;		// 変更不可
		/// <summary>
		/// Ingredient item ids. -1 in both marks an item with no ingredients, such as herb; wine
		/// (9), for example, lists 8 and 18.
		/// </summary>
		public int material0;
		public int material1;
		public int price;
		public int popularity;		
		public int fame;			// 増減不可
		public int state;
		public int num;
		public bool recipe;			// 値がtrueで作れる
		/// <summary>
		/// Per-item float; the table uses -0.3 for book, wood and bag and 0 for every other row.
		/// </summary>
		public float offset;

		/// <summary>
		/// Six per-area values, one for each constructor argument rate0 to rate5; herb, for
		/// example, gets 10, 5, 5, 0, 5, 5.
		/// </summary>
		public int[] area_item;

		public ItemData(int _id, string _name, string _name_en, string _name_jp, string _spname, int _material0, 
		                int _material1, int _price, int _popularity, int _fame,
		                int _state, int _num, bool _recipe, float _offset,
		                int rate0, int rate1, int rate2, int rate3, int rate4, int rate5
		                ){
			id = _id;
			name = _name;
			name_en = _name_en;
			name_jp = _name_jp;
			spname = _spname;
			
			material0 = _material0;
			material1 = _material1;
			price = _price;
			popularity = _popularity; // 作る人気
			fame = _fame;
			
			state = _state; // 売る人気
			num = _num;
			recipe = _recipe;
			offset = _offset;
			
			// The array length comes from AdventurerScript.maxarea, but six slots are always
			// written. maxarea must therefore be at least 6, or this constructor throws
			// IndexOutOfRangeException while the static table is built.
			area_item = new int[AdventurerScript.maxarea];
			area_item[0] = rate0;
			area_item[1] = rate1;
			area_item[2] = rate2;
			area_item[3] = rate3;
			area_item[4] = rate4;
			area_item[5] = rate5;
		}  
	}
	
	/// <summary>
	/// Master item table. Each row's id equals its array position, which the load and save loops
	/// rely on when they use the index i as the item key. Starting stock is herb 3 plus one each of
	/// book, wood, honeycomb, wheat, apple, milk and ointment. Ointment (28) is the only row
	/// starting with recipe true.
	/// </summary>
	public static ManagerScript.ItemData[] item_data = new ManagerScript.ItemData[]{
	  	//             id    name              name_en             name_jp            spname material0 material1 price popu   fame state num recipe offset rate0 rate1 rate2 rate3 rate4 rate5
		new ItemData( 0,  "trash",          "Trash",             "がらくた",        "item_0", -1,      -1,      1,    100,    0,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 1,  "herb",           "Herb",              "やくそう",        "item_1", -1,      -1,      10,   70,     1,    0,    3,  false, 0.0f,     10, 5,  5,  0,  5,  5),
		new ItemData( 2,  "book",           "Book",              "ブック",          "item_2", 29,      16,      200,  10,     1,    0,    1,  false,-0.3f,     0,  0,  0,  0,  0,  0),
		new ItemData( 3,  "wood",           "Wood",              "木材",            "item_3", -1,      -1,      10,   70,     1,    0,    1,  false,-0.3f,     5,  2,  2,  0,  0,  0),
		new ItemData( 4,  "honeycomb",      "Honeycomb",         "はちの巣",        "item_4", -1,      -1,      30,   50,     1,    0,    1,  false, 0.0f,     3,  1,  1,  0,  1,  1),
		new ItemData( 5,  "wheat",          "Wheat",             "麦",              "item_5", -1,      -1,      20,   50,     1,    0,    1,  false, 0.0f,     2,  0,  5,  0,  5,  0),	
		new ItemData( 6,  "apple",          "Apple",             "りんご",          "item_6", -1,      -1,      20,   50,     1,    0,    1,  false, 0.0f,     5,  5,  0,  0,  0,  0),
		new ItemData( 7,  "fish",           "Fish",              "魚",              "item_7", -1,      -1,      20,   50,     1,    0,    0,  false, 0.0f,     0,  5,  5,  10, 0,  0),	
		new ItemData( 8,  "grape",          "Grape",             "ぶどう",          "item_8", -1,      -1,      20,   50,     1,    0,    0,  false, 0.0f,     0,  0,  5,  5,  5,  0),
		new ItemData( 9,  "wine",           "Wine",              "ワイン",          "item_9", 8,       18,      100,  20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 10, "butter",         "Butter",            "バター",          "item_10",11,      17,      60,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 11, "milk",           "Milk",              "ミルク",          "item_11", -1,      -1,      20,   50,     1,    0,    1,  false, 0.0f,     0,  1,  1,  0,  5,  0),
		new ItemData( 12, "crystal",        "Crystal",           "クリスタル",      "item_12", -1,      -1,      200,  30,     1,    0,    0,  false, 0.0f,     0,  0,  0,  1,  0,  2),
		new ItemData( 13, "iron ingot",     "Iron ingot",        "鉄塊",            "item_13", 81,      16,      100,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 14, "silver ingot",   "Silver ingot",      "銀塊",            "item_14", 82,      16,      150,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 15, "gold ingot",     "Gold ingot",        "金塊",            "item_15", 83,      16,      200,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 16, "charcoal",       "Charcoal",          "炭",              "item_16", -1,      -1,      20,   50,     1,    0,    0,  false, 0.0f,     2,  0,  0,  2,  2,  10),	
		new ItemData( 17, "rock salt",      "Rock salt",         "岩塩",            "item_17", -1,      -1,      20,   50,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  2,  3),	 
		new ItemData( 18, "glass",          "Glass",             "ガラス",          "item_18", -1,      -1,      30,   40,     1,    0,    0,  false, 0.0f,     0,  1,  2,  5,  0,  0),
		new ItemData( 19, "lamp",           "Lamp",              "ランプ",          "item_19", 18,      15,      200,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 20, "gunpowder",      "Gunpowder",         "火薬",            "item_20", 16,      21,      100,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 21, "sulfur",         "Sulfur",            "硫黄",            "item_21", -1,      -1,      50,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  2,  3),
		new ItemData( 22, "bomb",           "Bomb",              "爆弾",            "item_22", 20,      13,      200,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 23, "apple jam",      "Apple jam",         "りんごジャム",    "item_23", 6,       4,       100,  40,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 24, "grape jam",      "Grape jam",         "ぶどうジャム",    "item_24", 8,       4,       100,  40,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 25, "bread",          "Bread",             "パン",            "item_25", 11,      5,       80,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 26, "grape bread",    "Grape bread",       "ぶどうパン",      "item_26", 8,       25,      150,  15,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 27, "apple pie",      "Apple pie",         "りんごパイ",      "item_27", 6,       5,       150,  15,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 28, "ointment",       "Ointment",          "きず薬",          "item_28", 18,      1,       60,   30,     1,    0,    1,  true,  0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 29, "paper",          "Paper",             "紙",              "item_29", 31,      3,       30,   40,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 30, "holy water",     "Holy water",        "聖水",            "item_30", 31,      12,      210,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 31, "water of Arche Lake", "Water of Arche lake", "アルシュ湖の水", "item_31", -1, -1, 10, 50, 1,    0,    0,  false, 0.0f,     0,  10, 0,  0,  0,  0),
		new ItemData( 32, "boomerang",      "Boomerang",         "ブーメラン",      "item_32", 13,      3,       150,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 33, "broad sword",    "Broad sword",       "ブロードソード",  "item_33", 13,      14,      400,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 34, "diamond",        "Diamond",           "ダイヤモンド",    "item_34", -1,      -1,      500,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  1),
		new ItemData( 35, "sacred sword",   "Sacred sword",      "セイクリッドソード","item_35",33,     30,      1000, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 36, "excalibur",      "Excalibur",         "エクスカリバー",  "item_36", 35,      34,      6000, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 37, "verde flower",   "Verde flower",      "ヴェルデ花",      "item_37", -1,      -1,      20,   50,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  10, 0),
		new ItemData( 38, "essential oil",  "Essential oil",     "精油",            "item_38", 37,      31,      50,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 39, "soap",           "Soap",              "石鹸",            "item_39", 4,       38,      80,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 40, "perfume",        "Perfume",           "香水",            "item_40", 38,      18,      150,  20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 41, "short sword",    "Short sword",       "ショートソード",  "item_41", 13,      12,      400,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 42, "gladius",        "Gladius",           "グラディウス",    "item_42", 41,      14,      1000, 2,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 43, "golden harpe",   "Golden Harpe",      "黄金のハルパー",  "item_43", 42,      15,      5000, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 44, "crown",          "Crown",             "王冠",            "item_44", 15,      34,      3000, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 45, "antidotal herb", "Antidotal herb",    "毒消し薬",        "item_45", 37,      28,      80,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 46, "blade boomerang","Blade boomerang",   "刃のブーメラン",  "item_46", 32,      13,      400,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 47, "rod",            "Rod",               "ロッド",          "item_47", 14,      3,       180,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 48, "crystal rod",    "Crystal rod",       "クリスタルロッド","item_48", 47,      12,      400,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 49, "gold rod",       "Gold rod",          "金のロッド",      "item_49", 47,      15,      400,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 50, "diamond rod",    "Diamond rod",       "ダイヤのロッド",  "item_50", 47,      34,      1000, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 51, "vine",           "Vine",              "木のつる",        "item_51", -1,      -1,      20,   40,     1,    0,    0,  false, 0.0f,     5,  2,  2,  2,  0,  2),	 
		new ItemData( 52, "rope",           "Rope",              "ロープ",          "item_52", 51,      3,       30,   50,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 53, "fish fries",     "Fish fries",        "フィッシュフライ","item_53", 7,       5,       50,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 54, "meat",           "Meat",              "けもの肉",        "item_54", -1,      -1,      30,   50,     1,    0,    0,  false, 0.0f,     1,  0,  0,  0,  3,  10),
		new ItemData( 55, "hamburger",      "Hamburger",         "ハンバーガー",    "item_55", 54,      25,      110,  20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 56, "gold key",       "Gold key",          "金の鍵",          "item_56", 15,      12,      500,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 57, "beast hide",     "Beast hide",        "けもの皮",        "item_57", -1,      -1,      130,  50,     1,    0,    0,  false, 0.0f,     1,  0,  0,  0,  3,  10),		
		new ItemData( 58, "leather shoes",  "Leather shoes",     "革の靴",          "item_58", 57,      51,      150,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 59, "leather armour", "Leather armour",    "革の鎧",          "item_59", 57,      15,      330,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 60, "leather shield", "Leather shield",    "革の盾",          "item_60", 57,      13,      230,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 61, "leather helmet",	"Leather helmet",    "革の兜",          "item_61", 57,      14,      280,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 62, "iron shoes",     "Iron shoes",        "鉄の靴",          "item_62", 58,      13,      250,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 63, "iron armour",    "Iron armour",       "鉄の鎧",          "item_63", 59,      13,      430,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 64, "iron shield",    "Iron shield",       "鉄の盾",          "item_64", 60,      13,      330,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 65, "iron helmet",    "Iron helmet",       "鉄の兜",          "item_65", 61,      13,      380,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 66, "silver shoes",   "Silver shoes",      "銀の靴",          "item_66", 58,      14,      550,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 67, "silver armour",  "Silver armour",     "銀の鎧",          "item_67", 59,      14,      730,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 68, "silver shield",  "Silver shield",     "銀の盾",          "item_68", 60,      14,      630,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 69, "silver helmet",	"Silver helmet",     "銀の兜",          "item_69", 61,      14,      680,  5,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 70, "gold shoes",     "Gold shoes",        "金の靴",          "item_70", 58,      15,      1050, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 71, "gold armour",    "Gold armour",       "金の鎧",          "item_71", 59,      15,      1230, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 72, "gold shield",    "Gold shield",       "金の盾",          "item_72", 60,      15,      1130, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 73, "gold helmet",    "Gold helmet",       "金の兜",          "item_73", 61,      15,      1180, 1,      1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 74, "bag",            "Bag",               "カバン",          "item_74", 52,      57,      200,  10,     1,    0,    0,  false, -0.3f,    0,  0,  0,  0,  0,  0),
		new ItemData( 75, "meat pie",       "Meat pie",          "ミートパイ",      "item_75", 54,      5,       100,  20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 76, "spirit stone",   "Spirit stone",      "精霊石",          "item_76", 12,      30,      300,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 77, "recovery herb",  "Recovery herb",     "回復ハーブ",      "item_77", 1,       37,      50,   30,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),
		new ItemData( 78, "drum",           "Drum",              "太鼓",            "item_78", 57,      3,       150,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		
		new ItemData( 79, "grappling hook", "Grappling hook",    "鉤縄",            "item_79", 52,      13,      150,  10,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),	
		new ItemData( 80, "mix juice",      "Mix juice",         "ミックスジュース","item_80", 6,       8,       50,   30,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  0,  0),		  
		new ItemData( 81, "iron ore",       "Iron ore",          "鉄鉱石",          "item_81", -1,      -1,      50,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  1,  10), 
		new ItemData( 82, "silver ore",     "Silver ore",        "銀鉱石",          "item_82", -1,      -1,      80,   20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  1,  5), 
		new ItemData( 83, "gold ore",       "Gold ore",          "金鉱石",          "item_83", -1,      -1,      100,  20,     1,    0,    0,  false, 0.0f,     0,  0,  0,  0,  1,  2), 
	};

	/// <summary>
	/// Restores a previous session or, on first launch, only chooses the language; both paths end
	/// on the home screen. Order matters: each other script's data is filled before its
	/// ReturnRestart or OrderlistUpdate runs, and unlock buttons are set before Update's first
	/// frame.
	/// </summary>
	void Start () {
		// Every DataSaveManagerScript call writes the save key, so its presence marks at least one
		// earlier save. Each read below is guarded by HasKey, so a key missing from an older save
		// leaves that field's default in place.
		if(PlayerPrefs.HasKey("save")){
			if(PlayerPrefs.HasKey("coin")){ coin = PlayerPrefs.GetInt("coin"); }
			if(PlayerPrefs.HasKey("fame")){ fame = PlayerPrefs.GetInt("fame"); }
			// Booleans are stored as ints: 0 reads as false, any other value as true.
			if(PlayerPrefs.HasKey("setting_se")){ setting_se = PlayerPrefs.GetInt("setting_se") == 0 ? false : true; }
			if(PlayerPrefs.HasKey("setting_lang")){ setting_lang = PlayerPrefs.GetInt("setting_lang"); }

			if(PlayerPrefs.HasKey("item_set_count")){ item_set_count = PlayerPrefs.GetInt("item_set_count"); }
			if(PlayerPrefs.HasKey("item_total_sold_count")){ item_total_sold_count = PlayerPrefs.GetInt("item_total_sold_count"); }
			if(PlayerPrefs.HasKey("item_total_sold_coin")){ item_total_sold_coin = PlayerPrefs.GetInt("item_total_sold_coin"); }
			if(PlayerPrefs.HasKey("item_shop_sold_count")){ item_shop_sold_count = PlayerPrefs.GetInt("item_shop_sold_count"); }
			if(PlayerPrefs.HasKey("item_absence_sold_count")){ item_absence_sold_count = PlayerPrefs.GetInt("item_absence_sold_count"); }
			if(PlayerPrefs.HasKey("adventurer_request_count")){ adventurer_request_count = PlayerPrefs.GetInt("adventurer_request_count"); }
			if(PlayerPrefs.HasKey("adventurer_receipt_count")){ adventurer_receipt_count = PlayerPrefs.GetInt("adventurer_receipt_count"); }
			if(PlayerPrefs.HasKey("adventurer_hire_count")){ adventurer_hire_count = PlayerPrefs.GetInt("adventurer_hire_count"); }
			if(PlayerPrefs.HasKey("adventurer_master_talk_count")){ adventurer_master_talk_count = PlayerPrefs.GetInt("adventurer_master_talk_count"); }
			if(PlayerPrefs.HasKey("studio_make_recipe_count")){ studio_make_recipe_count = PlayerPrefs.GetInt("studio_make_recipe_count"); }
			if(PlayerPrefs.HasKey("studio_make_trash_count")){ studio_make_trash_count = PlayerPrefs.GetInt("studio_make_trash_count"); }
			if(PlayerPrefs.HasKey("studio_make_success_count")){ studio_make_success_count = PlayerPrefs.GetInt("studio_make_success_count"); }
			if(PlayerPrefs.HasKey("room_floorrepair_count")){ room_floorrepair_count = PlayerPrefs.GetInt("room_floorrepair_count"); }
			if(PlayerPrefs.HasKey("room_item_buy")){ room_item_buy = PlayerPrefs.GetInt("room_item_buy"); }

			if(PlayerPrefs.HasKey("extension_counter")){ extension_counter = PlayerPrefs.GetInt("extension_counter"); }
			if(PlayerPrefs.HasKey("extension_floor")){ extension_floor = PlayerPrefs.GetInt("extension_floor"); }

			if(PlayerPrefs.HasKey("camera_pos_x")){ camera_pos = new Vector3(PlayerPrefs.GetFloat("camera_pos_x"),PlayerPrefs.GetFloat("camera_pos_y"),PlayerPrefs.GetFloat("camera_pos_z")); } // 未ロードだと真っ暗になるのでロードする

			// Only the three mutable item fields are restored; names, prices and ingredients
			// always come from the table.
			for(int i=0;i<maxitem;i++){
				if(PlayerPrefs.HasKey("item_data_state_"+i)){ item_data[i].state = PlayerPrefs.GetInt("item_data_state_"+i); }
				if(PlayerPrefs.HasKey("item_data_num_"+i)){ item_data[i].num = PlayerPrefs.GetInt("item_data_num_"+i); }
				if(PlayerPrefs.HasKey("item_data_recipe_"+i)){ item_data[i].recipe = PlayerPrefs.GetInt("item_data_recipe_"+i) == 0 ? false : true; }
			}

			// soundflag
			if(setting_se){ AudioListener.volume = 1f;
				// With sound on, the listener volume is 1 and the toggle shows the on sprite;
				// otherwise volume is 0 with the off sprite. These are the same pairs
				// setting_se_change uses.
				setting_se_button.GetComponent<Image>().sprite = setting_se_button_on;
			}else{ AudioListener.volume = 0f;
				setting_se_button.GetComponent<Image>().sprite = setting_se_button_off;
			}
			
			// lang
			if(setting_lang == 0){ setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_ja; }
			else{ setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_en; }

			// 冒険者
			for(int i=0;i<AdventurerScript.maxadventurer;i++){
				// Sort slots hold -1 for unused positions (see DataSaveAdventurerScript). Those
				// are skipped, so only real entries are appended, in saved order, to whatever the
				// list already holds.
				if(PlayerPrefs.HasKey("area_adventurer_sort_"+i) && PlayerPrefs.GetInt("area_adventurer_sort_"+i) != -1 ){
					adventurer.GetComponent<AdventurerScript>().area_adventurer_sort.Add(PlayerPrefs.GetInt("area_adventurer_sort_"+i));
				}
				if(PlayerPrefs.HasKey("adventurer_data_state_"+i)){ AdventurerScript.adventurer_data[i].state = PlayerPrefs.GetInt("adventurer_data_state_"+i); }
				if(PlayerPrefs.HasKey("adventurer_data_nowarea_id_"+i)){ AdventurerScript.adventurer_data[i].nowarea_id = PlayerPrefs.GetInt("adventurer_data_nowarea_id_"+i); }
				// The times are parsed from the text that DataSaveAdventurerScript writes with
				// DateTime.ToString, so reading and writing both use the current culture's date
				// format.
				if(PlayerPrefs.HasKey("adventurer_data_starttime_"+i)){ AdventurerScript.adventurer_data[i].starttime = DateTime.Parse(PlayerPrefs.GetString("adventurer_data_starttime_"+i)); }
				if(PlayerPrefs.HasKey("adventurer_data_gohometime_"+i)){ AdventurerScript.adventurer_data[i].gohometime = DateTime.Parse(PlayerPrefs.GetString("adventurer_data_gohometime_"+i)); }
			
				// Clearing first leaves the list with exactly the saved non-negative entries from
				// slots 0 to maxareaitem-1.
				AdventurerScript.adventurer_data[i].getitem.Clear(); // Listクリア
				for(int j=0;j<AdventurerScript.maxareaitem;j++){
					if(PlayerPrefs.HasKey("adventurer_data_getitem_"+i+"_"+j)){ 
						// -1 marks an empty getitem slot; only real item ids are added back.
						if(PlayerPrefs.GetInt("adventurer_data_getitem_"+i+"_"+j) != -1){
							AdventurerScript.adventurer_data[i].getitem.Add(PlayerPrefs.GetInt("adventurer_data_getitem_"+i+"_"+j)); 
						} 
					}
				}
			}
			// Called after every adventurer's fields are loaded, so the restart works on the
			// restored state.
			adventurer.GetComponent<AdventurerScript>().ReturnRestart();

			// 部屋アイテム
			for(int i=0;i<RoomScript.maxroomitem;i++){
				// Only each room item's state is persisted.
				if(PlayerPrefs.HasKey("room_item_data_state_"+i)){ RoomScript.room_item_data[i].state = PlayerPrefs.GetInt("room_item_data_state_"+i); }
			}
			// Runs once all room item states are in place.
			room.GetComponent<RoomScript>().ReturnRestart();

			// OrderScript is taken from this same GameObject, whereas the other scripts are
			// reached through their panel objects.
			OrderScript orderscript = GetComponent<OrderScript>();
			if(PlayerPrefs.HasKey("attention_flag")){ orderscript.attention_flag = PlayerPrefs.GetInt("attention_flag") == 0 ? false : true; }
			// 注文
			for(int i=0;i<OrderScript.maxorder;i++){
				// Five fields per order are restored; DataSaveOrderScript writes the same five
				// under the same key names.
				if(PlayerPrefs.HasKey("order_data_delivery_date_now_"+i)){ OrderScript.order_data[i].delivery_date_now = DateTime.Parse(PlayerPrefs.GetString("order_data_delivery_date_now_"+i)); }
				if(PlayerPrefs.HasKey("order_data_view_flag_"+i)){ OrderScript.order_data[i].view_flag = PlayerPrefs.GetInt("order_data_view_flag_"+i) == 0 ? false : true; }
				if(PlayerPrefs.HasKey("order_data_comp_flag_"+i)){ OrderScript.order_data[i].comp_flag = PlayerPrefs.GetInt("order_data_comp_flag_"+i) == 0 ? false : true; }
				if(PlayerPrefs.HasKey("order_data_end_flag_"+i)){ OrderScript.order_data[i].end_flag = PlayerPrefs.GetInt("order_data_end_flag_"+i) == 0 ? false : true; }
				if(PlayerPrefs.HasKey("order_data_new_flag_"+i)){ OrderScript.order_data[i].new_flag = PlayerPrefs.GetInt("order_data_new_flag_"+i) == 0 ? false : true; }
			}
			// Refreshes the order list from the restored flags before the unlock checks below read
			// them.
			orderscript.OrderlistUpdate();
			
			// HomeScript values mix instance fields with statics (button_extension_firstactive,
			// extension_lv, counter_data, extension_data); both kinds are restored here from keys
			// written by DataSaveHomeScript.
			HomeScript homescript = home.GetComponent<HomeScript>();
			if(PlayerPrefs.HasKey("first_touch_flag")){ homescript.first_touch_flag = PlayerPrefs.GetInt("first_touch_flag") == 0 ? false : true; }
			if(PlayerPrefs.HasKey("counter_item_empty_flag")){ homescript.counter_item_empty_flag = PlayerPrefs.GetInt("counter_item_empty_flag") == 0 ? false : true; }
			if(PlayerPrefs.HasKey("extension_type")){ homescript.extension_type = PlayerPrefs.GetInt("extension_type"); }
			if(PlayerPrefs.HasKey("ordertime")){ homescript.ordertime = DateTime.Parse(PlayerPrefs.GetString("ordertime")); }
			if(PlayerPrefs.HasKey("button_extension_firstactive")){ HomeScript.button_extension_firstactive = PlayerPrefs.GetInt("button_extension_firstactive") == 0 ? false: true; }
			if(PlayerPrefs.HasKey("button_extension_active")){ homescript.button_extension_active = PlayerPrefs.GetInt("button_extension_active") == 0 ? false : true; }
			if(PlayerPrefs.HasKey("extension_lv")){ HomeScript.extension_lv = PlayerPrefs.GetInt("extension_lv"); }
			for(int i=0;i<HomeScript.maxcounter;i++){
				if(PlayerPrefs.HasKey("counter_data_state_"+i)){ HomeScript.counter_data[i].state = PlayerPrefs.GetInt("counter_data_state_"+i); }
				if(PlayerPrefs.HasKey("counter_data_item_id_"+i)){ HomeScript.counter_data[i].item_id = PlayerPrefs.GetInt("counter_data_item_id_"+i); }
			}
			for(int i=0;i<3;i++){ // 増築未実施分は過去に作ったデータを保持（staticクラスのstaticフィールドを置き換えると容易にデータ化できる作りが楽だから）
				// The count 3 matches the save loop in DataSaveHomeScript.
				if(PlayerPrefs.HasKey("extension_data_state_"+i)){ HomeScript.extension_data[i].state = PlayerPrefs.GetInt("extension_data_state_"+i); }
			}

			// ボタン表示処理 セーブデータから機能解放フラグを読み込んだ場合、ロード時に過去データからボタンの表示のために複雑な処理を実行が必要
			if(OrderScript.order_data[0].comp_flag){
				// Same unlock rules as Update: adventurer needs order 0 plus order 1 or 2, studio
				// needs orders 3 and 4, and room needs any of 5, 6 or 7. Because interactable is
				// already set here, Update finds these buttons unlocked and skips the glitter
				// effect and OrderViewFlag calls for progress from an earlier session.
				if( OrderScript.order_data[1].comp_flag || OrderScript.order_data[2].comp_flag ){
					button_adventurer.GetComponent<Button>().interactable = true;
				}
			}
			
			if( (OrderScript.order_data[3].comp_flag && OrderScript.order_data[4].comp_flag) ){
				button_studio.GetComponent<Button>().interactable = true;
			}
			
			if( OrderScript.order_data[5].comp_flag || OrderScript.order_data[6].comp_flag || OrderScript.order_data[7].comp_flag){
				button_room.GetComponent<Button>().interactable = true;
				// Example: if button_extension_active was saved as false, firstactive becomes true
				// and active is set to true. If it was saved as true, firstactive becomes false
				// and active stays true. Either way the extension button is active once the room
				// is unlocked.
				bool extension_first = !homescript.button_extension_active;
				HomeScript.button_extension_firstactive = extension_first;
				if(extension_first){ homescript.button_extension_active = true; }
			}

			// Runs after counter, extension and unlock data are restored.
			homescript.ReturnRestart();
			
			// Applies the saved language after every script has restored its data.
			if(setting_lang == 0){ GetComponent<LanguageScript>().LanguageJa(); }else{ GetComponent<LanguageScript>().LanguageEn(); }

			if(PlayerPrefs.HasKey("LastTime")){
				homescript = home.GetComponent<HomeScript>();
				// When a LastTime value exists, ReturnSleep receives it together with
				// DateTime.Now, after every other piece of state has been restored.
				homescript.ReturnSleep(DateTime.Parse(PlayerPrefs.GetString("LastTime")), DateTime.Now);

			}
		}else{
			// First launch: a Japanese system language selects 0 and Japanese texts, and any other
			// selects 1 and English. Nothing is saved here; the first save comes with the next
			// setting change, quit or disable.
			if(UnityEngine.Application.systemLanguage == SystemLanguage.Japanese){ // 日本語
				setting_lang = 0;
				setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_ja;
				GetComponent<LanguageScript>().LanguageJa();
			}else{ // 海外
				setting_lang = 1;
				setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_en;
				GetComponent<LanguageScript>().LanguageEn();
			}
		}
		// Both paths finish on the home screen, which also sets the navigation button states.
		home_active();	
	}
	
	/// <summary>
	/// Runs every frame: refreshes the header and watches order completion flags to unlock screens.
	/// </summary>
	void Update () {

		nowday = System.DateTime.Now.ToString("MM/dd");
		nowtime = System.DateTime.Now.ToString("HH:mm:ss");
		// Texts are rewritten from the static fields on every frame, so any change to coin or fame
		// shows up on the next frame without an explicit refresh call.
		text_coin.GetComponent<Text>().text = coin.ToString();
		text_fame.GetComponent<Text>().text = fame.ToString();
		text_day.GetComponent<Text>().text = nowday;
		text_time.GetComponent<Text>().text = nowtime;

		// Each unlock block below fires once, because the interactable check turns from false to
		// true only the first time. The follow-up orders are revealed and the effect plays a
		// single time.
		OrderScript orderscript = GetComponent<OrderScript>();
		// ボタンの状態を追従
		if(OrderScript.order_data[0].comp_flag){
			// Example: completing orders 0 and 2 enables the adventurer button and reveals orders
			// 3, 4, 9, 10 and 11.
			if(OrderScript.order_data[1].comp_flag || OrderScript.order_data[2].comp_flag){
				if(!button_adventurer.GetComponent<Button>().interactable){
					button_adventurer.GetComponent<Button>().interactable = true;
					orderscript.OrderViewFlag(3, true);
					orderscript.OrderViewFlag(4, true);
					orderscript.OrderViewFlag(9, true);
					orderscript.OrderViewFlag(10, true);
					orderscript.OrderViewFlag(11, true);


					button_update_effect(button_adventurer.transform.position);
				}
			}
		}
		
		// Studio unlock needs both orders 3 and 4 complete; it reveals orders 5, 6 and 7.
		if(OrderScript.order_data[3].comp_flag && OrderScript.order_data[4].comp_flag){
			if(!button_studio.GetComponent<Button>().interactable){
				button_studio.GetComponent<Button>().interactable = true;
				orderscript.OrderViewFlag(5, true);
				orderscript.OrderViewFlag(6, true);
				orderscript.OrderViewFlag(7, true);
				button_update_effect(button_studio.transform.position);
			}
		}
		
		// Room unlock needs any one of orders 5, 6 or 7; it reveals orders 8, 12, 13 and 14.
		if(OrderScript.order_data[5].comp_flag || OrderScript.order_data[6].comp_flag || OrderScript.order_data[7].comp_flag){
			if(!button_room.GetComponent<Button>().interactable){
				button_room.GetComponent<Button>().interactable = true;
				orderscript.OrderViewFlag(8, true);
				orderscript.OrderViewFlag(12, true);
				// Unlike the load path in Start, unlocking the room here sets firstactive to true
				// regardless of button_extension_active.
				HomeScript.button_extension_firstactive = true; orderscript.OrderViewFlag(13, true);
				orderscript.OrderViewFlag(14, true);
				button_update_effect(button_room.transform.position);
			}
		}
	}
	
	// 画面切り替え
	public void home_active(){
		// Screen switchers follow one pattern: activate one panel, deactivate the other five,
		// slide button_select under the matching button, and disable only that button's Button
		// component. Marker x positions: home -256, studio -128, adventurer 0, order 128, room
		// 256.
		home.SetActive(true);
		adventurer.SetActive(false);
		studio.SetActive(false);
		order.SetActive(false);
		room.SetActive(false);
		setting.SetActive(false);
		
		main_button.SetActive(true);
		button_select.GetComponent<RectTransform>().anchoredPosition = new Vector2(-256,0);
		
		// enabled is used here rather than interactable, so the unlock state kept in interactable
		// is left untouched.
		button_home.GetComponent<Button>().enabled = false;
		button_studio.GetComponent<Button>().enabled = true;
		button_adventurer.GetComponent<Button>().enabled = true;
		button_order.GetComponent<Button>().enabled = true;
		button_room.GetComponent<Button>().enabled = true;
	}

	/// <summary>
	/// Adventurer screen; the marker sits at x 0, the centre of the bar.
	/// </summary>
	public void adventurer_active(){
		home.SetActive(false);
		adventurer.SetActive(true);
		studio.SetActive(false);
		order.SetActive(false);
		room.SetActive(false);
		setting.SetActive(false);
		
		main_button.SetActive(true);
		button_select.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);

		button_home.GetComponent<Button>().enabled = true;
		button_studio.GetComponent<Button>().enabled = true;
		button_adventurer.GetComponent<Button>().enabled = false;
		button_order.GetComponent<Button>().enabled = true;
		button_room.GetComponent<Button>().enabled = true;
	}


	/// <summary>
	/// Studio screen; the marker sits at x -128, between home and adventurer.
	/// </summary>
	public void studio_active(){
		home.SetActive(false);
		adventurer.SetActive(false);
		studio.SetActive(true);
		order.SetActive(false);
		room.SetActive(false);
		setting.SetActive(false);
		
		main_button.SetActive(true);
		button_select.GetComponent<RectTransform>().anchoredPosition = new Vector2(-128,0);

		button_home.GetComponent<Button>().enabled = true;
		button_studio.GetComponent<Button>().enabled = false;
		button_adventurer.GetComponent<Button>().enabled = true;
		button_order.GetComponent<Button>().enabled = true;
		button_room.GetComponent<Button>().enabled = true;
	}

	// Settigはボタンなし
	public void setting_active(){
		// Hides the navigation bar but leaves the marker and button states as they were; the next
		// switcher call that shows the bar resets them.
		home.SetActive(false);
		adventurer.SetActive(false);
		studio.SetActive(false);
		order.SetActive(false);
		room.SetActive(false);
		setting.SetActive(true);
		
		main_button.SetActive(false);
	}

	/// <summary>
	/// Leaves none of the six panels and no navigation bar visible.
	/// </summary>
	public void extension_active(){
		home.SetActive(false);
		adventurer.SetActive(false);
		studio.SetActive(false);
		order.SetActive(false);
		room.SetActive(false);
		setting.SetActive(false);
		
		main_button.SetActive(false);
	}
	
	/// <summary>
	/// Besides switching panels, calls OrderScript.order_active once the order panel is active.
	/// </summary>
	public void order_active(){
		home.SetActive(false);
		adventurer.SetActive(false);
		studio.SetActive(false);
		order.SetActive(true);
		room.SetActive(false);
		setting.SetActive(false);
		
		main_button.SetActive(true);
		button_select.GetComponent<RectTransform>().anchoredPosition = new Vector2(128,0);

		button_home.GetComponent<Button>().enabled = true;
		button_studio.GetComponent<Button>().enabled = true;
		button_adventurer.GetComponent<Button>().enabled = true;
		button_order.GetComponent<Button>().enabled = false;
		button_room.GetComponent<Button>().enabled = true;
		
		OrderScript orderscript = GetComponent<OrderScript>();
		orderscript.order_active();
	}

	/// <summary>
	/// Room screen; the marker sits at x 256, the right end of the bar.
	/// </summary>
	public void room_active(){
		home.SetActive(false);
		adventurer.SetActive(false);
		studio.SetActive(false);
		order.SetActive(false);
		room.SetActive(true);
		setting.SetActive(false);
		
		main_button.SetActive(true);
		button_select.GetComponent<RectTransform>().anchoredPosition = new Vector2(256,0);

		button_home.GetComponent<Button>().enabled = true;
		button_studio.GetComponent<Button>().enabled = true;
		button_adventurer.GetComponent<Button>().enabled = true;
		button_order.GetComponent<Button>().enabled = true;
		button_room.GetComponent<Button>().enabled = false;
	}
	
	/// <summary>
	/// Records the quit time in DebugText and under the Data key, then saves. Unity also calls
	/// OnDisable during shutdown, so DataSaveManagerScript runs twice on quit.
	/// </summary>
	void OnApplicationQuit() {
		DebugText.GetComponent<Text>().text = "\nOnApplicationQuit:" + System.DateTime.Now.ToString("HH:mm:ss");
		PlayerPrefs.SetString("Data", DebugText.GetComponent<Text>().text);
		
		// データをロードするためのセーブ
		DataSaveManagerScript();
	}

	// 資金増減
	public void coin_add_performance(){
		// Flashes the coin text. The first tween goes from the base colour to yellow in 0.25 s;
		// the second waits 0.25 s and returns, so the whole flash lasts 0.5 s. iTween calls
		// CoinTextUpdateColor by name with each interpolated colour, so renaming that method stops
		// the flash without a compile error.
		iTween.ValueTo(gameObject,iTween.Hash("from",new Color(0.333f,0.223f,0.17f,1f),"to",Color.yellow,"time",0.25f,"onupdatetarget",gameObject,"onupdate","CoinTextUpdateColor"));
		iTween.ValueTo(gameObject,iTween.Hash("from",Color.yellow,"to",new Color(0.333f,0.223f,0.17f,1f),"time",0.25f,"delay",0.25f,"onupdatetarget",gameObject,"onupdate","CoinTextUpdateColor"));
		// Plays the coin sound; fame_add_performance uses the same clip.
		au.PlayOneShot(coin_sound);
	}
	private void CoinTextUpdateColor(Color color){ text_coin.GetComponent<Text>().color = color; }
	
	/// <summary>
	/// Same two-step 0.5 s flash as coin_add_performance, with a different peak colour, applied to
	/// the fame text.
	/// </summary>
	public void fame_add_performance(){
		iTween.ValueTo(gameObject,iTween.Hash("from",new Color(0.333f,0.223f,0.17f,1f),"to",new Color(0.831f,0.403f,0.498f,1f),"time",0.25f,"onupdatetarget",gameObject,"onupdate","FameTextUpdateColor"));
		iTween.ValueTo(gameObject,iTween.Hash("from",new Color(0.831f,0.403f,0.498f,1f),"to",new Color(0.333f,0.223f,0.17f,1f),"time",0.25f,"delay",0.25f,"onupdatetarget",gameObject,"onupdate","FameTextUpdateColor"));
		au.PlayOneShot(coin_sound);

	}
	/// <summary>
	/// Receives each tweened colour by name from fame_add_performance.
	/// </summary>
	private void FameTextUpdateColor(Color color){ text_fame.GetComponent<Text>().color = color; }
	
	
	/// <summary>
	/// Moves the effect to pos and animates five children named glitter0 to glitter4. FindChild
	/// returns null for a missing child, and the .gameObject access then throws.
	/// </summary>
	public void button_update_effect(Vector3 pos){
		update_effect.transform.position = pos;
		GameObject[] glitter = new GameObject[5];
		for(int i=0;i<5;i++){
			glitter[i] = update_effect.transform.FindChild("glitter"+i).gameObject;
			
			// Each glitter spins by a random z angle from -200 to -101 (int Range(0,100) excludes
			// 100) over 0.5 to 3.4 s. Its y scale drops to 0 after 0.40 to 0.49 s, so it
			// disappears before the spin or the rise ends.
			iTween.RotateAdd(glitter[i],iTween.Hash("z",-200 + UnityEngine.Random.Range(0,100),"time",(0.5f + UnityEngine.Random.Range(0,30) * 0.1f)));
			// Scale is reset to 1 first because the previous run leaves y at 0.
			glitter[i].transform.localScale = new Vector3(1,1,1);
			iTween.ScaleTo(glitter[i],iTween.Hash("y",0,"delay",0.4f + UnityEngine.Random.Range(0,10) * 0.01f,"time",0.01f,"isLocal",true));

		}	
		// Each glitter restarts from a fixed local position and rises to a fixed local y in 0.5 s;
		// glitter0, for example, starts at y -16 and ends at 48, a 64-unit rise.
		glitter[0].transform.localPosition = new Vector3(-44.2f,-16f,0f);
		iTween.MoveTo(glitter[0],iTween.Hash("y",48,"time",0.5f,"isLocal",true)); 
		
		glitter[1].transform.localPosition = new Vector3(-6.3f,-43.1f,0f);
		iTween.MoveTo(glitter[1],iTween.Hash("y",66,"time",0.5f,"isLocal",true)); 
		
		glitter[2].transform.localPosition = new Vector3(42.6f,6.4f,0f);
		iTween.MoveTo(glitter[2],iTween.Hash("y",70,"time",0.5f,"isLocal",true)); 
		
		glitter[3].transform.localPosition = new Vector3(32.2f,-33.2f,0f);
		iTween.MoveTo(glitter[3],iTween.Hash("y",32,"time",0.5f,"isLocal",true)); 
		
		glitter[4].transform.localPosition = new Vector3(-23f,-3.1f,0f);
		iTween.MoveTo(glitter[4],iTween.Hash("y",62,"time",0.5f,"isLocal",true)); 

		// Plays the unlock sound once for the whole burst rather than per glitter.
		au.PlayOneShot(button_update_effect_sound);
	}

	// データ保存
	public void DataSaveManagerScript(){
		// The save flag is written first; Start loads only when it exists. Adventurer, room and
		// home data are not written here; they have their own public save methods. Order data is
		// written by the DataSaveOrderScript call at the end.
		PlayerPrefs.SetInt("save", 1);
		
		PlayerPrefs.SetInt("coin", coin);
		PlayerPrefs.SetInt("fame", fame);
		PlayerPrefs.SetInt("setting_se", setting_se ? 1 : 0);
		PlayerPrefs.SetInt("setting_lang", setting_lang);

		PlayerPrefs.SetInt("item_set_count", item_set_count);
		PlayerPrefs.SetInt("item_total_sold_count", item_total_sold_count);
		PlayerPrefs.SetInt("item_total_sold_coin", item_total_sold_coin);
		PlayerPrefs.SetInt("item_shop_sold_count", item_shop_sold_count);
		PlayerPrefs.SetInt("item_absence_sold_count", item_absence_sold_count);
		PlayerPrefs.SetInt("adventurer_request_count", adventurer_request_count);
		PlayerPrefs.SetInt("adventurer_receipt_count", adventurer_receipt_count);
		PlayerPrefs.SetInt("adventurer_hire_count", adventurer_hire_count);
		PlayerPrefs.SetInt("adventurer_master_talk_count", adventurer_master_talk_count);
		PlayerPrefs.SetInt("studio_make_recipe_count", studio_make_recipe_count);
		PlayerPrefs.SetInt("studio_make_trash_count", studio_make_trash_count);
		PlayerPrefs.SetInt("studio_make_success_count", studio_make_success_count);
		PlayerPrefs.SetInt("room_floorrepair_count", room_floorrepair_count);
		PlayerPrefs.SetInt("room_item_buy", room_item_buy);

		PlayerPrefs.SetInt("extension_counter", extension_counter);
		PlayerPrefs.SetInt("extension_floor", extension_floor);

		// All three components are always written together, so Start's check on the x key alone
		// implies y and z are present.
		PlayerPrefs.SetFloat("camera_pos_x", camera_pos.x);
		PlayerPrefs.SetFloat("camera_pos_y", camera_pos.y);
		PlayerPrefs.SetFloat("camera_pos_z", camera_pos.z);

		// Stores the three mutable item fields for each row, with recipe as 1 or 0.
		for(int i=0;i<maxitem;i++){ 
			PlayerPrefs.SetInt("item_data_state_"+i, item_data[i].state); 
			PlayerPrefs.SetInt("item_data_num_"+i, item_data[i].num); 
			PlayerPrefs.SetInt("item_data_recipe_"+i, item_data[i].recipe ? 1 : 0); 
		}
		
		DataSaveOrderScript();
	}
	
	// Listが前提
	public void DataSaveAdventurerScript(){
		// Writes a fixed number of slots, padding unused ones with -1 so stale entries from a
		// longer earlier list are overwritten: maxadventurer for the sort list and maxareaitem for
		// each adventurer's items. Example: a sort list of two ids fills slots 0 and 1 and writes
		// -1 to the rest. Entries beyond those counts are not saved.
		AdventurerScript adventurerscript = adventurer.GetComponent<AdventurerScript>();
		for(int i=0;i<AdventurerScript.maxadventurer;i++){
			if(i < adventurerscript.area_adventurer_sort.Count){ PlayerPrefs.SetInt("area_adventurer_sort_"+i, adventurerscript.area_adventurer_sort[i]); }
			else{ PlayerPrefs.SetInt("area_adventurer_sort_"+i, -1); }
		
			PlayerPrefs.SetInt("adventurer_data_state_"+i, AdventurerScript.adventurer_data[i].state); 
			PlayerPrefs.SetInt("adventurer_data_nowarea_id_"+i, AdventurerScript.adventurer_data[i].nowarea_id); 
			// DateTime.ToString output here is read back by DateTime.Parse in Start.
			PlayerPrefs.SetString("adventurer_data_starttime_"+i, AdventurerScript.adventurer_data[i].starttime.ToString()); 
			PlayerPrefs.SetString("adventurer_data_gohometime_"+i, AdventurerScript.adventurer_data[i].gohometime.ToString()); 
			for(int j=0;j<AdventurerScript.maxareaitem;j++){
				if(j < AdventurerScript.adventurer_data[i].getitem.Count){ PlayerPrefs.SetInt("adventurer_data_getitem_"+i+"_"+j, AdventurerScript.adventurer_data[i].getitem[j]); }
				// 未入手の物は-1
				else{ PlayerPrefs.SetInt("adventurer_data_getitem_"+i+"_"+j, -1); }
			}
		}	
	}

	/// <summary>
	/// Saves only each room item's state, the one field Start restores for room items.
	/// </summary>
	public void DataSaveRoomScript(){
		for(int i=0;i<RoomScript.maxroomitem;i++){ PlayerPrefs.SetInt("room_item_data_state_"+i, RoomScript.room_item_data[i].state); }
	}
	
	/// <summary>
	/// Mirrors the home section of Start key for key, including the fixed three extension slots.
	/// </summary>
	public void DataSaveHomeScript(){
		HomeScript homescript = home.GetComponent<HomeScript>();
		PlayerPrefs.SetInt("first_touch_flag", homescript.first_touch_flag ? 1 : 0);		
		PlayerPrefs.SetInt("counter_item_empty_flag", homescript.counter_item_empty_flag ? 1 : 0);
		PlayerPrefs.SetInt("extension_type", homescript.extension_type);
		PlayerPrefs.SetString("ordertime", homescript.ordertime.ToString());
		PlayerPrefs.SetInt("button_extension_firstactive", HomeScript.button_extension_firstactive ? 1 : 0);
		PlayerPrefs.SetInt("button_extension_active", homescript.button_extension_active ? 1 : 0);
		PlayerPrefs.SetInt("extension_lv", HomeScript.extension_lv);
		for(int i=0;i<HomeScript.maxcounter;i++){
			PlayerPrefs.SetInt("counter_data_state_"+i, HomeScript.counter_data[i].state); 
			PlayerPrefs.SetInt("counter_data_item_id_"+i, HomeScript.counter_data[i].item_id); 
		}
		for(int i=0;i<3;i++){ PlayerPrefs.SetInt("extension_data_state_"+i, HomeScript.extension_data[i].state); }
	}

	/// <summary>
	/// Writes the five per-order fields under the keys Start reads, plus the attention flag as 1 or
	/// 0.
	/// </summary>
	public void DataSaveOrderScript(){
		OrderScript orderscript = GetComponent<OrderScript>();
		PlayerPrefs.SetInt("attention_flag", orderscript.attention_flag ? 1 : 0);		
		for(int i=0;i<OrderScript.maxorder;i++){
			PlayerPrefs.SetString("order_data_delivery_date_now_"+i, OrderScript.order_data[i].delivery_date_now.ToString()); 
			PlayerPrefs.SetInt("order_data_view_flag_"+i, OrderScript.order_data[i].view_flag ? 1 : 0); 
			PlayerPrefs.SetInt("order_data_comp_flag_"+i, OrderScript.order_data[i].comp_flag ? 1 : 0); 
			PlayerPrefs.SetInt("order_data_end_flag_"+i, OrderScript.order_data[i].end_flag ? 1 : 0); 
			PlayerPrefs.SetInt("order_data_new_flag_"+i, OrderScript.order_data[i].new_flag ? 1 : 0); 
		}
	}
	
	// SoundFlag
	public void setting_se_change(){
		// Toggles sound, swaps the sprite, sets the global listener volume to 0 or 1, then saves
		// immediately through DataSaveManagerScript.
		if(setting_se){ setting_se = false; 
			setting_se_button.GetComponent<Image>().sprite = setting_se_button_off;
			AudioListener.volume = 0f;
		}else{ setting_se = true; 
			setting_se_button.GetComponent<Image>().sprite = setting_se_button_on;
			AudioListener.volume = 1f;
		}
		DataSaveManagerScript();	
	}
	// 言語を切り替える
	public void setting_lang_change(){
		// Toggles between 0 and 1, swaps the sprite and relabels the UI through LanguageScript.
		// The order list is then refreshed and the setting saved.
		if(setting_lang == 0){ setting_lang = 1; 
			setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_en;
			GetComponent<LanguageScript>().LanguageEn();	
		}else{ setting_lang = 0; 
			setting_lang_button.GetComponent<Image>().sprite = setting_lang_button_ja;
			GetComponent<LanguageScript>().LanguageJa();
		}
		GetComponent<OrderScript>().OrderlistUpdate();
		
		DataSaveManagerScript();	
	}

	public void MoreAppsClick(){
		// Opens one of two pages depending on setting_lang; the English one adds a language
		// parameter.
		if(setting_lang == 0){ Application.OpenURL("http://apps.example/app.php?g=40"); 
		}else{ Application.OpenURL("http://apps.example/app.php?g=40&lang=en"); }
	}
	
	/// <summary>
	/// Only the setting and home handlers touch AdControl: the setting button shows the rectangle
	/// and the home button hides it.
	/// </summary>
	public void ButtonSettingPush(){
		setting_active();
		au.PlayOneShot(button_push_sound);
		GetComponent<AdControl>().RectangleShow();
	}
	public void ButtonHomePush(){
		home_active();
		au.PlayOneShot(button_push_sound);
		GetComponent<AdControl>().RectangleHide();
	}
	/// <summary>
	/// The remaining handlers switch screens and play the press sound without touching AdControl.
	/// </summary>
	public void ButtonStudioPush(){
		studio_active();
		au.PlayOneShot(button_push_sound);
	}
	public void ButtonAdventurerPush(){ 
		adventurer_active();
		au.PlayOneShot(button_push_sound);
	}
	public void ButtonOrderPush(){
		order_active();
		au.PlayOneShot(button_push_sound);
	}
	public void ButtonRoomPush(){
		room_active();
		au.PlayOneShot(button_push_sound);
	}
	
	void OnDisable(){
		
		// Saves whenever this component is disabled, which includes scene unload and application
		// shutdown.
		DataSaveManagerScript(); // データをロードするためのセーブ

	}

}
