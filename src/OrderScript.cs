/*
 * Holds a static table of shop orders and shows them as a scrolling list of prefab rows: entries
 * 0–14 are one-off goals, and entries from 15 on are purchase orders that run on a deadline. Each
 * frame, Update checks counters and fame held as statics on ManagerScript to complete the goals,
 * and hides purchase orders whose deadline has passed. An order moves from shown (view_flag) to
 * achieved (comp_flag, reward button visible) to claimed (end_flag, greyed and moved to the
 * bottom). OrderViewFlag, OrderCompFlag and OrderEndFlag make these changes; each rebuilds the
 * list through OrderlistUpdate and saves through ManagerScript. attention_flag drives the
 * notification object, new_flag drives the per-row "new" badges, and order_active and
 * order_inactive clear them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OrderScript : MonoBehaviour {
	public Camera maincamera;												//カメラ
	public GameObject managerobject;										//ManagerScriptアタッチオブジェクト
	public GameObject order_list_content;									//OrderList_contentオブジェクト

	public GameObject order_attention;										//オーダー獲得通知obj

	/// <summary>
	/// Update copies this flag to order_attention's active state every frame. OrderViewFlag and
	/// OrderCompFlag set it, while Start and order_active clear it.
	/// </summary>
	public bool attention_flag;												//オーダー通知フラグ

	/// <summary>
	/// In the table below, entry 15 is the first one with type 0 (purchase order). Every entry from
	/// here to the end of order_data is type 0.
	/// </summary>
	public static readonly int order_itemtype_start_id = 15;				//オーダー購入アイテムノーマル開始id
	public static readonly int order_itemtype_end_id = 98;													//オーダー購入アイテムノーマル終了id

	/// <summary>
	/// Used as the loop bound over order_data everywhere in this class, so it must not exceed the
	/// table length. The table below holds entries 0 through 97, which is exactly 98.
	/// </summary>
	public static readonly int maxorder = 98;			//オーダー最大数
	/// <summary>
	/// Constructor arguments in order: display number, English text, Japanese text, type, delivery
	/// window, item id, fame reward, coin reward, initially shown. The table is static, so its
	/// progress is shared by every instance and persists across scene loads until it is saved and
	/// reloaded. Elements are changed in place through order_data[i].field, because copying an
	/// element into a local would only change the copy.
	/// </summary>
	public static OrderData[] order_data = new OrderData[] {

		new OrderData(  0,	"Put items on your counter. ",                                                                                                                                  "カウンターに商品を設置する",									1,	TimeSpan.MinValue,    -1,	 0, 10, true ),
		new OrderData(  1,	"Items will sell while you are in the store.",                                                                                                                      "お店にいる時にアイテムが売れる",									 1,	TimeSpan.MinValue,    -1,	 0, 10, true ),
		new OrderData(  2,	"Items you put on the counter while sell while you are gone. ",                                                                                            "お店不在時に置いておいたアイテムが売れる",							1,	TimeSpan.MinValue,    -1,	 0, 10, true ),
		new OrderData(  3,	"Hire an Adventurer to seek out more items. ",                                          "冒険者にアイテム採取を依頼する",								 1,	TimeSpan.MinValue,    -1,	 0, 10, false ),
		new OrderData(  4,	"Tap on the Adventurer who has returned to claim the items they brought. ",   "帰ってきた冒険者をタップして採取したアイテムを受け取る",		 1,	TimeSpan.MinValue,    -1,	 0, 10, false ),
		new OrderData(  5,	"Make an item from a recipe. ",                                                                                                              "レシピからアイテムを作る",								 1,	TimeSpan.MinValue,    -1,	 0, 10, false ),
		new OrderData(  6,	"Mistakes are a necessity in life. Make \"Trash\". ",                                                                    "人生には失敗も必要。「がらくた」を作る",							 1,	TimeSpan.MinValue,    -1,	 0, 10, false ),
		new OrderData(  7,	"Make items other than \"Trash\" by \"Combine\". ",                                                     "「組み合わせる」から「がらくた」以外のアイテムを作る",								1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData(  8,	"Repair the floor of your room. ",                                                                                                                    "お部屋の床を修理する", 								 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData(  9,	"Sell items, clear orders and raise your fame above 100.",                     "アイテムを売ったりオーダーをクリアして\n名声を100以上に上げる",								 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData( 10,	"Raise your fame level and increase the number of Adventurers you can hire",                                                                                         "名声を上げて雇える冒険者を増やす", 						 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData( 11,	"Seek advice from the owner of the bar where Adventurers gather. ",    "冒険者の集まる酒場のマスターに話を聞く",							 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData( 12,	"Buy items for your room. ",                                                                                                                         "お部屋にアイテムを購入する",							 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData( 13,	"Increase the number of counters in your store from the \"Add Counter\".",       "「増築」画面でお店のカウンターを増やす",						 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),
		new OrderData( 14,	"Expand your store from the \"Extension\".",                                                  "「増築」画面でお店を広くする",					 1,	TimeSpan.MinValue,	 -1,	 0, 10, false ),

		new OrderData( 15,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 1,	10,	 10, false ),
		new OrderData( 16,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 2,	10,	 10, false ),
		new OrderData( 17,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 3,	10,	 10, false ),
		new OrderData( 18,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 4,	10,	 10, false ),
		new OrderData( 19,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 5,	10,	 10, false ),
		new OrderData( 20,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 6,	10,	 10, false ),
		new OrderData( 21,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 7,	10,	 10, false ),
		new OrderData( 22,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 8,	10,	 10, false ),
		new OrderData( 23,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	 9,	10,	 10, false ),
		new OrderData( 24,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	10,	10,	 10, false ),
		new OrderData( 25,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	11,	10,	 10, false ),
		new OrderData( 26,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	12,	10,	 10, false ),
		new OrderData( 27,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	13,	10,	 10, false ),
		new OrderData( 28,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	14,	10,	 10, false ),
		new OrderData( 29,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	15,	10,	 10, false ),
		new OrderData( 30,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	16,	10,	 10, false ),
		new OrderData( 31,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	17,	10,	 10, false ),
		new OrderData( 32,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	18,	10,	 10, false ),
		new OrderData( 33,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	19,	10,	 10, false ),
		new OrderData( 34,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	20,	10,	 10, false ),
		new OrderData( 35,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	21,	10,	 10, false ),
		new OrderData( 36,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	22,	10,	 10, false ),
		new OrderData( 37,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	23,	10,	 10, false ),
		new OrderData( 38,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	24,	10,	 10, false ),
		new OrderData( 39,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	25,	10,	 10, false ),
		new OrderData( 40,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	26,	10,	 10, false ),
		new OrderData( 41,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	27,	10,	 10, false ),
		new OrderData( 42,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	28,	10,	 10, false ),
		new OrderData( 43,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	29,	10,	 10, false ),
		new OrderData( 44,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	30,	10,	 10, false ),
		new OrderData( 45,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	31,	10,	 10, false ),
		new OrderData( 46,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	32,	10, 100, false ),
		new OrderData( 47,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	33,	10, 100, false ),
		new OrderData( 48,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	34,	10, 100, false ),
		new OrderData( 49,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	35,	20, 500, false ),
		new OrderData( 50,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	36,	20, 1000, false ),
		new OrderData( 51,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	37,	10,  10, false ),
		new OrderData( 52,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	38,	10,  10, false ),
		new OrderData( 53,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	39,	10, 100, false ),
		new OrderData( 54,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	40,	10, 100, false ),
		new OrderData( 55,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	41,	10, 100, false ),
		new OrderData( 56,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	42,	20, 500, false ),
		new OrderData( 57,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	43,	20, 1000, false ),
		new OrderData( 58,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	44,	20, 1000, false ),
		new OrderData( 59,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	45,	10,  10, false ),
		new OrderData( 60,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	46,	20, 1000, false ),
		new OrderData( 61,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	47,	10, 100, false ),
		new OrderData( 62,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	48,	10, 100, false ),
		new OrderData( 63,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	49,	10, 500, false ),
		new OrderData( 64,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	50,	20, 1000, false ),
		new OrderData( 65,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	51,	10,  10, false ),
		new OrderData( 66,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	52,	10,  10, false ),
		new OrderData( 67,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	53,	10,  10, false ),
		new OrderData( 68,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	54,	10, 10, false ),
		new OrderData( 69,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	55,	10, 10, false ),
		new OrderData( 70,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	56,	10, 10, false ),
		new OrderData( 71,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	57,	10, 10, false ),
		new OrderData( 72,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	58,	10, 100, false ),
		new OrderData( 73,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	59,	10, 100, false ),
		new OrderData( 74,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	60,	10, 100, false ),
		new OrderData( 75,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	61,	10, 100, false ),
		new OrderData( 76,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	62,	10, 300, false ),
		new OrderData( 77,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	63,	10,  300, false ),
		new OrderData( 78,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	64,	10,  300, false ),
		new OrderData( 79,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	65,	10,  300, false ),
		new OrderData( 80,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	66,	20, 500, false ),
		new OrderData( 81,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	67,	20,  500, false ),
		new OrderData( 82,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	68,	20,  500, false ),
		new OrderData( 83,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	69,	20,  500, false ),
		new OrderData( 84,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	70,	20, 1000, false ),
		new OrderData( 85,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	71,	20, 1000, false ),
		new OrderData( 86,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	72,	20, 1000, false ),
		new OrderData( 87,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	73,	20, 1000, false ),
		new OrderData( 88,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	74,	10, 10, false ),
		new OrderData( 89,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	75,	10, 10, false ),
		new OrderData( 90,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	76,	20, 500, false ),
		new OrderData( 91,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	77,	10, 10, false ),
		new OrderData( 92,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	78,	10, 10, false ),
		new OrderData( 93,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	79,	10, 10, false ),
		new OrderData( 94,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	80,	10, 10, false ),
		new OrderData( 95,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	81,	10, 10, false ),
		new OrderData( 96,	"Place the {0} in your store until {1}.",	"{0}までに{1}を店に並べる",													 0,	new TimeSpan(  0, 30, 0),	82,	10, 10, false ),
		new OrderData( 97,  "{0}{1}AAAAAAA",    "{0}までに{1}を店に並べる",     0,    new TimeSpan(  0, 30, 0),    83, 10, 10, false ),
	};

	/// <summary>
	/// OrderlistUpdate uses this as the reward button image when setting_lang is 0; otherwise it
	/// uses the English sprite below.
	/// </summary>
	public Sprite ui_order_list_reward_ja;	//オーダー 受け取り ja
	public Sprite ui_order_list_reward_en;	//オーダー 受け取り en

	/// <summary>
	/// A mutable struct that holds both the fixed definition of an order and its runtime progress.
	/// Progress runs in a fixed order: view_flag, then comp_flag, then end_flag. new_flag marks
	/// rows whose badge has not yet been acknowledged. delivery_date is the length of the window,
	/// and delivery_date_now is the absolute deadline computed when a type 0 order is shown or
	/// hidden. For type 1 entries, delivery_date and item are never read, which is why the table
	/// passes TimeSpan.MinValue and -1 for them.
	/// </summary>
	public struct OrderData {
		public int sort;						//オーダー表示番目
		public string	ordermessage_en;		//オーダー文章 英語
		public string	ordermessage_jp;		//オーダー文章 日本語
		public int	type;						//オーダー種類 0:購入オーダー 1:その他のオーダー
		public TimeSpan	delivery_date;			//アイテム購入オーダー納入期日(基準時間)
		/// <summary>
		/// Starts as tick 0 (midnight, year 1), which is earlier than any current time. A type 0
		/// order that became visible without OrderViewFlag setting this value would be hidden on
		/// the very next Update.
		/// </summary>
		public DateTime	delivery_date_now;		//アイテム購入オーダー納入期日
		/// <summary>
		/// Index into ManagerScript.item_data for the item name. In the table it is the order index
		/// minus 14, so entry 15 names item 1 and entry 97 names item 83.
		/// </summary>
		public int	item;						//対象納入アイテムID
		public int	fame;						//オーダー達成時fame報酬
		public int	coin;						//オーダー達成時coin報酬
		public bool view_flag;					//オーダー表示フラグ
		public bool comp_flag;					//オーダー完了フラグ
		public bool end_flag;					//オーダー報酬受け取り報酬受け取り
		public bool	new_flag;					//オーダー受け取り確認済みフラグ

		// コンストラクタ
		public OrderData(int a ,string b,string c, int f, TimeSpan g,int h , int i , int j ,bool k) { 
			// Runtime progress always starts fresh: not completed, not claimed, badge on, and
			// deadline at tick 0.
			sort	= a;
			ordermessage_en	= b;
			ordermessage_jp	= c;
			type	= f;
			delivery_date	= g;
			delivery_date_now	= new DateTime(0);
			item	= h;
			fame	= i;
			coin	= j;
			view_flag	= k;
			comp_flag = false;
			end_flag	= false;
			new_flag	= true;
		}

	}
	//メソッド

	void OnEnable(){
		// Restores the camera position and field of view kept on ManagerScript each time this
		// component is enabled.
		maincamera.transform.position = ManagerScript.camera_pos;							//カメラ座標戻す
		maincamera.GetComponent<Camera>().fieldOfView = ManagerScript.camera_field_of_view;	//カメラ視野角戻す
	}
	//-------------------------------------------------------------------------
	// 開始時
	//-------------------------------------------------------------------------
	void Start(){
		// Builds the list from the current state of order_data, then clears the notification so
		// that opening the scene does not count as a new order.
		OrderlistUpdate ();	//オーダー一覧更新
		attention_flag = false;
	}
	//-------------------------------------------------------------------------
	// 更新時
	//-------------------------------------------------------------------------
	void Update () {

		// Walks every order each frame. Goal checks exist only for indices 0–14, and the deadline
		// check below applies only to type 0 entries.
		for( int i = 0; i < maxorder; i ++ ) {

			// Skipping hidden and already completed orders makes each goal fire OrderCompFlag
			// exactly once. That call sets comp_flag, so later frames skip the order instead of
			// rebuilding the list and saving on every frame.
			if(order_data[i].view_flag == false) {
				continue;
			}
			if( order_data[i].comp_flag	== true  ){
				continue;
			}

			//実績達成によるオーダー表示フラグ管理
			if( i == 0 ){
				if(ManagerScript.item_set_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 1 ) {
				if (ManagerScript.item_shop_sold_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 2 ) {
				if(ManagerScript.item_absence_sold_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 3 ) {
				if(ManagerScript.adventurer_request_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 4 ) {
				if(ManagerScript.adventurer_receipt_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 5 ) {
				if(ManagerScript.studio_make_recipe_count > 0 ) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 6 ) {
				if(ManagerScript.studio_make_trash_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 7 ) {
				if(ManagerScript.studio_make_success_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 8 ) {
				if(ManagerScript.room_floorrepair_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			// Orders 9 and 10 test the same fame value against different thresholds (100 and 20).
			// When both are visible and fame reaches 100, both complete in the same pass.
			if( i == 9 ) {//名声100
				if(ManagerScript.fame >= 100) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 10 ) {//名声20
				if(ManagerScript.fame >= 20) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 11 ) {
				if(ManagerScript.adventurer_master_talk_count > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 12 ) {
				if(ManagerScript.room_item_buy > 0) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 13 ) {
				// Requires more than 3 counters, so a value of exactly 3 does not complete the
				// order.
				if(ManagerScript.extension_counter > 3 ) {
					OrderCompFlag(i,true);
				}
			}
			if( i == 14 ) {
				if(ManagerScript.extension_floor > 0) {
					OrderCompFlag(i,true);
				}
			}

			//特定オーダー期日切れによるオーダー削除
			if( order_data[i].type == 0 && order_data[i].view_flag == true ) {
				// Completed purchase orders were already skipped above, so only unfinished ones
				// can expire. Hiding goes through OrderViewFlag(i, false), which also recomputes
				// the deadline, sets new_flag and attention_flag, rebuilds the list and saves.
				if( order_data[i].delivery_date_now < DateTime.Now ){
					OrderViewFlag(i,false);
				}
			}
		}

		// Shows or hides the order notification object to match attention_flag on every frame.
		if( attention_flag == true ) {
			order_attention.SetActive(true);
		} else {
			order_attention.SetActive(false);
		}
	}

	//オーダーリスト見出し更新
	public void OrderlistUpdate() {
		//一度消す
		if( order_list_content.transform.childCount > 0 ) {
			// Object.Destroy is deferred to the end of the frame, so the old rows stay as children
			// alongside the new rows until then.
			foreach( Transform n in order_list_content.transform ) {
				GameObject.Destroy( n.gameObject );
			}
		}
		//表示
		int count = 0;
		// First pass: shown but unclaimed orders, in array index order (the sort field plays no
		// part). Each row is placed 68 units below the previous one. For example, the third row
		// (count 2) sits at y = -64 - 136 = -200, and the content height grows to 3*68 + 64 = 268
		// so that scrolling can reach it.
		for( int i = 0; i < maxorder; i ++ ) {
			if(order_data[i].view_flag == true && order_data[i].end_flag == false ) {
				//OrderゲームオブジェクトをOrderList_contentによって生成
				GameObject orderdetail = Instantiate( Resources.Load("Other/Order", typeof(GameObject) ) ) as GameObject;
				// SetParent keeps the world transform by default, which can change the local scale
				// under a scaled canvas. Resetting the scale to 1 makes the row use the prefab's
				// own size.
				orderdetail.transform.SetParent(order_list_content.transform);
				orderdetail.transform.localScale = new Vector3(1,1,1);
				orderdetail.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-64 - count*68);
				order_list_content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (count+1)*68 + 64 );
				orderdetail.name = "Order"+i;
				// The C# for-loop variable is shared across iterations, so the click lambda
				// captures this copy. It also captures snapshots of the coin and fame rewards
				// taken when the row was built.
				int a = i;
				int coin_ = order_data[i].coin;
				int fame_ = order_data[i].fame;

				GameObject reward_button = orderdetail.transform.FindChild("reward_button").gameObject;
				// Each rebuild instantiates a fresh prefab, so every row gets exactly one Button
				// and listener. The button only does something once the order is completed.
				reward_button.AddComponent<Button> ().onClick.AddListener (() => {
					OrderEndFlag(a,true,coin_,fame_);
				});

				//テキスト
				if( ManagerScript.setting_lang == 0 ) {	//日本語
					reward_button.GetComponent<Image>().sprite = ui_order_list_reward_ja;
				} else {
					reward_button.GetComponent<Image>().sprite = ui_order_list_reward_en;
				}

				//テキスト
				if( order_data[i].type == 0 ){	//アイテム購入オーダーの場合
					if( ManagerScript.setting_lang == 0 ) {	//日本語
						// The two templates put their placeholders in different orders. The
						// Japanese text takes the deadline first and the item name second, while
						// the English text takes the item name as {0} and the deadline as {1}. For
						// entry 15, the English row reads "Place the <item 1 English name> in your
						// store until <MM/dd HH:mm>."
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = string.Format(order_data[i].ordermessage_jp,order_data[i].delivery_date_now.ToString("MM/dd HH:mm"),ManagerScript.item_data[order_data[i].item].name_jp);
					} else {
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = string.Format(order_data[i].ordermessage_en,ManagerScript.item_data[order_data[i].item].name_en,order_data[i].delivery_date_now.ToString("MM/dd HH:mm"));
					}
				} else {
					if( ManagerScript.setting_lang == 0 ) {	//日本語
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = order_data[i].ordermessage_jp;
					} else {
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = order_data[i].ordermessage_en;
					}
				}
				//報酬表示
				orderdetail.transform.FindChild("text_coin").GetComponent<Text>().text = order_data[i].coin.ToString();
				//完了フラグついてるかどうか
				if( order_data[i].comp_flag == true ){
					// Completed but unclaimed: the reward button shows and the checkbox is hidden.
					// Otherwise the checkbox shows unticked and the button stays hidden, so
					// rewards can only be requested once the goal is met.
					orderdetail.transform.FindChild("reward_button").transform.gameObject.SetActive(true);					//報酬受け取りボタン
					orderdetail.transform.FindChild("check_box").transform.gameObject.SetActive(false);						//チェックs
					orderdetail.transform.FindChild("check_box").transform.FindChild("check").transform.gameObject.SetActive(false);	//チェック
				} else {
					orderdetail.transform.FindChild("reward_button").transform.gameObject.SetActive(false);					//報酬受け取りボタン
					orderdetail.transform.FindChild("check_box").transform.gameObject.SetActive(true);						//チェックs
					orderdetail.transform.FindChild("check_box").transform.FindChild("check").transform.gameObject.SetActive(false);	//チェック
				}
				//オーダー新規取得時new更新
				GameObject newobj = orderdetail.transform.FindChild("new").gameObject;
				// The badge mirrors new_flag, which OrderViewFlag and OrderCompFlag set and
				// OrderEndFlag and order_inactive clear.
				if( order_data[i].new_flag == true ) {
					newobj.SetActive(true );
				} else {
					newobj.SetActive(false );
				}
				count ++;
			}
		}
		//報酬受取済みのオーダーは一番下に表示させる
		for( int i = 0; i < maxorder; i ++ ) {
			// Second pass: claimed orders are placed after all unclaimed ones, and count carries
			// on from the first pass so that the rows stack below them. This pass tests only
			// end_flag, so a claimed order is listed here whatever its view_flag.
			if(order_data[i].end_flag == true) {
				//OrderゲームオブジェクトをOrderList_contentによって生成
				GameObject orderdetail = Instantiate( Resources.Load("Other/Order", typeof(GameObject) ) ) as GameObject;
				orderdetail.transform.SetParent(order_list_content.transform);
				orderdetail.transform.localScale = new Vector3(1,1,1);
				orderdetail.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-64 - count*68);
				order_list_content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (count+1)*68 + 64 );
				orderdetail.name = "Order"+i;
				int a = i;
				orderdetail.transform.FindChild("reward_button").gameObject.AddComponent<Button> ().onClick.AddListener (() => {
					OrderEndFlag(a,true,order_data[i].coin,order_data[i].fame);
				});
				//テキスト
				if( order_data[i].type == 0 ){	//アイテム購入オーダーの場合
					if( ManagerScript.setting_lang == 0 ) {	//日本語
						// A claimed order has no meaningful deadline, so a fixed word fills the
						// deadline slot. It is passed in the position each language's template
						// expects, as in the first pass.
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = string.Format(order_data[i].ordermessage_jp,"期日",ManagerScript.item_data[order_data[i].item].name_jp);
					} else {
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = string.Format(order_data[i].ordermessage_en,ManagerScript.item_data[order_data[i].item].name_en,"Deadline");
					}
				} else {
					if( ManagerScript.setting_lang == 0 ) {	//日本語
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = order_data[i].ordermessage_jp;
					} else {
						orderdetail.transform.FindChild("Text").GetComponent<Text>().text = order_data[i].ordermessage_en;
					}
				}
				//報酬表示
				orderdetail.transform.FindChild("text_coin").GetComponent<Text>().text = order_data[i].coin.ToString();
				//完了フラグついてるかどうか
				if( order_data[i].end_flag == true ){
					// Claimed rows get a grey background, a hidden reward button and a ticked
					// checkbox, so their listener cannot be reached by tapping.
					orderdetail.GetComponent<Image>().color = new Color32( 174, 167, 167, 255); 	//背景
					orderdetail.transform.FindChild("reward_button").transform.gameObject.SetActive(false);					//報酬受け取りボタン
					orderdetail.transform.FindChild("check_box").transform.gameObject.SetActive(true);						//チェックs
					orderdetail.transform.FindChild("check_box").transform.FindChild("check").transform.gameObject.SetActive(true);	//チェック
				}
				//オーダー新規取得時new更新
				GameObject newobj = orderdetail.transform.FindChild("new").gameObject;
				// Claimed rows never show the "new" badge, whatever new_flag holds.
				newobj.SetActive(false );
				count ++;
			}
		}
	}

	//オーダー解放フラグ
	public void OrderViewFlag( int id,bool flag ) {
		// Used both to reveal an order (true) and to retire an expired one (false). Either way the
		// badge and notification are raised, the list is rebuilt and the change is saved.
		order_data[id].view_flag = flag;
		order_data[id].new_flag = true;
		if( order_data[id].type == 0 ) {
			// Deadline = now + window + 1 hour, cut down to the whole hour. With a 30-minute
			// window, starting at 10:45 gives 11:15, then 12:15, and the deadline becomes 12:00.
			// Starting at 10:29:59 gives 11:59:59, and the deadline becomes 11:00. The time left
			// therefore always lies between just over 30 and 90 minutes.
			order_data[id].delivery_date_now = DateTime.Now.Add(order_data[id].delivery_date);
			//誤差修正
			order_data[id].delivery_date_now = order_data[id].delivery_date_now.AddHours(1);	//1時間加える
			order_data[id].delivery_date_now = new DateTime( order_data[id].delivery_date_now.Year,order_data[id].delivery_date_now.Month,order_data[id].delivery_date_now.Day,order_data[id].delivery_date_now.Hour,0,0,0);	//分秒ミリ秒カット
		}
		OrderlistUpdate();
		attention_flag = true;
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
	}

	//オーダー完了フラグ
	public void OrderCompFlag( int id,bool flag ) {
		// Completion is ignored for hidden orders. A goal reached before its order is revealed is
		// picked up by Update once view_flag turns on, because Update re-tests the counters every
		// frame.
		if( order_data[id].view_flag == true ) {	//オーダー解放フラグTRUEのオーダーのみ完了する
			order_data[id].comp_flag = flag;
			order_data[id].new_flag = true;
			OrderlistUpdate();
			attention_flag = true;
			managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
		}
	}

	//オーダー報酬受取済みフラグ
	public void OrderEndFlag( int id,bool flag,int coin ,int fame) {	//報酬受け取り
		// Rewards are paid only for orders marked complete. The coin and fame amounts come from
		// the values the row captured when it was built, not from order_data.
		if( order_data[id].comp_flag == true ) {
			//フラグ更新
			order_data[id].end_flag = flag;
			order_data[id].new_flag = false;
			//ステータス更新
			ManagerScript.coin += coin;
			ManagerScript.fame += fame;
			// Fame is clamped after the reward is added. For example, with maxfame 100, current
			// fame 95 and a reward of 10, fame reaches 105 and is set back to 100.
			if( ManagerScript.fame > ManagerScript.maxfame ) {
				ManagerScript.fame = ManagerScript.maxfame;//名声最大値の確認
			}
			// The coin effect uses the ManagerScript on this component's own GameObject, while
			// saving below goes through managerobject, so both objects must carry a ManagerScript.
			gameObject.GetComponent<ManagerScript>().coin_add_performance();	//マネージャー取得・更新
			//オーダーリスト更新
			OrderlistUpdate();
			// The fame effect runs only when the claimed order carries fame. The list is rebuilt
			// before it runs, so the claimed row has already moved to the bottom.
			if( fame > 0 ) {
				gameObject.GetComponent<ManagerScript>().fame_add_performance();	//名声増加処理
			}
			managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
		}
	}

	//オーダー新規受領フラグオフ
	public void order_active(){
		// Clears the notification and syncs every visible order's badge with its new_flag. It
		// relies on OrderlistUpdate having built a row named "Order" + index for each visible
		// order; one of its two passes always does, whether or not the order is claimed.
		attention_flag = false;
		for( int i = 0; i < maxorder; i ++ ) {
			if(order_data[i].view_flag == false) {
				continue;
			}
			//オーダー獲得時new更新
			GameObject newobj = order_list_content.transform.FindChild("Order"+i).transform.FindChild("new").gameObject;
			if( order_data[i].new_flag == true ) {
				newobj.SetActive(true );
			} else {
				newobj.SetActive(false );
			}
		}
	}
	//オーダー新規受領フラグオン
	public void order_inactive(){
		// Hides every visible row's badge and clears new_flag, so a later rebuild will not show
		// the badges again. It neither changes attention_flag nor saves.
		for( int i = 0; i < maxorder; i ++ ) {
			if(order_data[i].view_flag == false) {
				continue;
			}
			GameObject newobj = order_list_content.transform.FindChild("Order"+i).transform.FindChild("new").gameObject;
			newobj.SetActive(false );
			order_data[i].new_flag = false;
		}
	}
}
