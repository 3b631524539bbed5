/*
 * Runs the shop's home screen: counters that each hold one item, the item picker, buying counters
 * and store levels, walk-in customers, timed customer orders, and sales simulated for the time the
 * app was away. Shop state lives in static fields (counter_data, extension_data, extension_lv, the
 * selection indexes), so it outlives this component and is read and written alongside
 * ManagerScript's static stock, coin and fame data and OrderScript's order data. Unity callbacks
 * drive it: OnEnable settles offline sales from the saved LastTime, Start shows the unlocked
 * counters, Update spawns customers, raises orders and switches the purchase buttons, and UI
 * events call SelectCounter, ItemSelect, ItemSet and the extension handlers. A counter's state is
 * 0 when absent, 1 when empty, 2 when holding an item and 3 while selected, and -1 marks no
 * selection. The handlers that move stock or coins end with ManagerScript's two save calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The methods find scene children by fixed names such as "Select", "Item", "item_sprite" and
/// "message", so renaming those children in the scene breaks the FindChild calls.
/// </summary>
public class HomeScript : MonoBehaviour {
	// カウンター内部クラス
	public struct CounterData {
		/// <summary>
		/// CounterData is a struct, so a foreach variable or a local copy is detached from the
		/// array; every change here goes through HomeScript.counter_data[i].field so that the
		/// stored element is updated.
		/// </summary>
		public CounterData(int a, int b, float c, int d){
			id = a;
			state = b;
			counterdir = c;
			item_id = d;
		}
		/// <summary>
		/// Like any struct method, setstate and set_item_id change only the instance they are
		/// called on; on a copied local they leave counter_data as it was.
		/// </summary>
		public void setstate(int a){
			state = a;
		}
		public void set_item_id(int a){
			item_id = a;
		}
		/// <summary>
		/// id matches the scene child named "Counter" plus the id in two digits, e.g. id 7 is found
		/// as "Counter07".
		/// </summary>
		public int id;
		/// <summary>
		/// Only state 0 hides the counter object; Start and ReturnRestart treat 1, 2 and 3 alike as
		/// present.
		/// </summary>
		public int state;
		public float counterdir;
		/// <summary>
		/// item_id indexes ManagerScript.item_data, with -1 for a bare counter; ItemSet, ItemRemove
		/// and ReturnSleep keep it in step with the object under the counter's "Item" child.
		/// </summary>
		public int item_id;
	}
	// 増築内部クラス
	public struct ExtensionData {
		/// <summary>
		/// One entry per store level, indexed by extension_lv from 0 to 2.
		/// </summary>
		public ExtensionData(int a, string b, int c, int d, int e, Vector3 f, float g, int h){
			state = a;
			floor_obj_name = b;
			max_counter_num = c;
			floor_price = d;
			counter_price = e;
            camera_pos = f;
            field_of_view = g;
            add_fame = h;
        }
		public int state;
		/// <summary>
		/// floor_obj_name names the customer map under customer and, with "_floor" appended, the
		/// floor under home_floor.
		/// </summary>
		public string floor_obj_name;
		/// <summary>
		/// The add-counter button shows while counter_num is below this cap; at level 0 the cap is
		/// 6, so a seventh counter needs the level-1 extension.
		/// </summary>
		public int max_counter_num;
		/// <summary>
		/// floor_price is the cost of reaching this level, which is why level 0 has 0 and the
		/// extension dialog reads the next level's entry.
		/// </summary>
		public int floor_price;
		/// <summary>
		/// counter_price is the cost of one more counter while at this level.
		/// </summary>
		public int counter_price;
        /// <summary>
        /// camera_pos and field_of_view are applied together whenever a level is shown: in
        /// OnEnable, ButtonExtensionOKPush and ReturnRestart.
        /// </summary>
        public Vector3 camera_pos;
        public float field_of_view;
        /// <summary>
        /// add_fame is added once, on entering the level, capped at ManagerScript.maxfame.
        /// </summary>
        public int add_fame;
    }
	// 初回メッセージ内部クラス
	public struct MimiMessage {
		/// <summary>
		/// Index 0 of mimi_message is the first-run prompt set in Start and index 1 the sold-out
		/// prompt used by CounterItemEmptyCheck; ManagerScript.setting_lang 0 selects the Japanese
		/// text, any other value the English.
		/// </summary>
		public MimiMessage(string a, string b){
			message_en = a;
			message_ja = b;
		}
		public string message_en;
		public string message_ja;
	}
	// ボタン増築状態
	public static bool button_extension_firstactive = false;
	// 増築段階
	public static int extension_lv = 0;
	// 最大カウンター数
	public static readonly int maxcounter = 17;
	// カウンター状態
	public static CounterData[] counter_data = new CounterData[]{
		// カウンターID, 状態(0=存在しない　1=存在する), カウンターの角度, 置かれているアイテム
		new CounterData(0, 1, 0.0f, -1),
		new CounterData(1, 1, 0.0f, -1),
		new CounterData(2, 1, 0.0f, -1),
		new CounterData(3, 0, 0.0f, -1),
		new CounterData(4, 0, 0.0f, -1),
		new CounterData(5, 0, 0.0f, -1),
		new CounterData(6, 0, 0.0f, -1),
		new CounterData(7, 0, 0.0f, -1),
		new CounterData(8, 0, 0.0f, -1),
		new CounterData(9, 0, 0.0f, -1),
		new CounterData(10, 0, 0.0f, -1),
		new CounterData(11, 0, 0.0f, -1),
		new CounterData(12, 0, 0.0f, -1),
		new CounterData(13, 0, 0.0f, -1),
		new CounterData(14, 0, 0.0f, -1),
		new CounterData(15, 0, 0.0f, -1),
		new CounterData(16, 0, 0.0f, -1)
	};
	// 増築データ
	public static ExtensionData[] extension_data = new ExtensionData[]{
		new ExtensionData(1, "extension_lv0", 6, 0, 500, new Vector3(-10.00f,7.76f,-10.00f), 39.4f, 0),
		new ExtensionData(0, "extension_lv1", 12, 5000, 500, new Vector3(-48.81f,24.89f,-50.75f), 14.7f, 100),
        new ExtensionData(0, "extension_lv2", 17, 100000, 500, new Vector3(-49.78f,24.89f,-49.78f), 14.7f, 200)
    };
    // 初回メッセージ
    public static MimiMessage[] mimi_message = new MimiMessage[]{
    	new MimiMessage("Meow! The first thing you should do is put some items on the counter! Don't worry, I'll keep watch over the store while you're gone!", "まずはカウンターをタッチして商品を置いてみてニェ！\n\n留守中は僕が店番しておくよ。"),
    	new MimiMessage("Meow! Looks like we sold out of everything. Add some more items to the counter. Once our stock is gone, we'll have to get some Adventurers to go in search of more items. ", "商品が売り切れたみたいだから\nカウンターに商品を追加するニャ\n\n店の在庫が無くなったら冒険者に依頼して採取してきてもらおう"),
    };
    // メインカメラ
    public Camera maincamera;
	// マネージャーのオブジェクト
	public GameObject managerobject;
	// カウンターのオブジェクト配列
	public GameObject Counters;
	// 稼働中のカウンター数
	public int counter_num = 0;
	// 選択したカウンター
	public static int select_counter;
	// 選択したアイテム
	public static int select_item_num;
	// アイテムリストウィンドウのオブジェクト
	public GameObject item_list_window;
	// アイテムリストのオブジェクト
	public GameObject item_list;
	// アイテムリストのコンテンツオブジェクト
	public GameObject item_list_content;
	// カウンターにアイテム設置ダイアログのオブジェクト
	public GameObject item_dialog;
	// 留守中に売れたアイテムリストウィンドウのオブジェクト
	public GameObject item_returnsleep_list_window;
	// お客のオブジェクト
	public GameObject customer;
	// お客の親オブジェクト
	public GameObject customer_group;
	// お客が来る間隔
	public float customerinterval;
	// お客時間カウント
	public float customertime;
	// 依頼が来る間隔
	public TimeSpan orderinterval;
	// 依頼時間カウント
	public DateTime ordertime;
	// 依頼納期
	public DateTime orderlimit;
	// 依頼アイテム
	public int orderitem;
	// 依頼メッセージのオブジェクト
	public GameObject order_message;
	// みみメッセージ
	public GameObject message_mimi_induce;
	// 増築ダイアログ
	public GameObject extension_dialog;
	// 床オブジェクト
	public GameObject home_floor;
	// カウンター追加ボタン
	public GameObject button_counter;
	// 増築ボタン
	public GameObject button_extension;
	// 増築エフェクト
	public GameObject extension_particle;
	// タッチ促しのオブジェクト
	public GameObject tutorial_touch;
	// 最初にタッチしたか
	public bool first_touch_flag = false;
	// 増築タイプ　//0=カウンター増築、1=増築
	public int extension_type = 0;
	// 増築ボタンアクティブフラグ
	public bool button_extension_active = false;
	// アイテムリストウィンドウのアイテムリストのアイテム数
	public int item_list_window_num;
	// デバッグテキスト
	public GameObject DebugText;
	// アイテムsprite
	private Sprite[] item_sprites;
	// UIアイテム削除の日本語と英語
	public Sprite ui_item_remove_ja;
	/// <summary>
	/// The remove button in the item list takes one of these two sprites by setting_lang.
	/// </summary>
	public Sprite ui_item_remove_en;
	// カウンターの中にアイテムが有るか
	public bool counter_item_empty_flag = true;
	// マスターオーディオソース
	public AudioSource au;
	// 留守中売れたときのSE
	public AudioClip coin_sound;
	// 増築音
	public AudioClip extension_sound;
	// ボタンプッシュ音
	public AudioClip button_push_sound;
	// ボタンキャンセル音
	public AudioClip button_cancel_sound;
	// bgm
	public AudioClip[] bgm = new AudioClip[3];
	/// <summary>
	/// au_bgm plays bgm[extension_lv], so bgm needs one clip for each of the three levels.
	/// </summary>
	public AudioSource au_bgm;

	// OnEnable() はアクティブ化された時に呼ばれる。
	void OnEnable(){
        //アイテムsprite取得
        item_sprites = Resources.LoadAll<Sprite>("Texture/item");
		// すべてのカウンターを非選択にする
		foreach(Transform child in Counters.transform){
			// Unity calls OnEnable before Start on the first activation and again on every
			// re-enable, so this selection reset runs each time the screen comes back.
			child.transform.FindChild ("Select").gameObject.SetActive(false);
		}
		item_list_window.SetActive (false);
		// カウンターの状態を元に戻す
		if(select_counter != -1){
			// A selected counter sits in state 3; deriving 1 or 2 from item_id keeps state and
			// item in agreement once the selection is dropped.
			if (HomeScript.counter_data [select_counter].item_id == -1) {
				HomeScript.counter_data [select_counter].state = 1;
			} else {
				HomeScript.counter_data [select_counter].state = 2;
			}
		}
		// ItemSelect, ItemRemove and ItemSet return early while select_counter is -1.
		select_counter = -1;
		item_dialog.SetActive (false);
		select_item_num = -1;

        // Without a saved LastTime, as on a first run, no offline sales are simulated.
        if (PlayerPrefs.HasKey("LastTime"))
        {
            // The span from the last saved time to now becomes sales at the counters; on first
            // activation this runs before Start, and it needs item_sprites loaded above.
            ReturnSleep(DateTime.Parse(PlayerPrefs.GetString("LastTime")), DateTime.Now);
        }
        //一定間隔で最終アプリ使用時間をセーブする
        StartCoroutine(save_interval_last_time = SaveIntervalLastTime());
        //カメラの初期位置と拡大
        maincamera.transform.position = HomeScript.extension_data[HomeScript.extension_lv].camera_pos;
        // The camera jumps straight to the level's view here, unlike the tween used when an
        // extension is bought.
        maincamera.GetComponent<Camera>().fieldOfView = HomeScript.extension_data[HomeScript.extension_lv].field_of_view;
        //増築エフェクトを初期化非表示
        extension_particle.SetActive(false);
    }

    /// <summary>
    /// Shows a counter object for every non-zero state and counts them into counter_num, which
    /// Update compares with the level's max_counter_num.
    /// </summary>
    void Start(){
		counter_num = 0;
		//カウンター全データのループ
		foreach(CounterData counter in HomeScript.counter_data) {
			// The "00" format pads to two digits, so id 3 finds "Counter03".
			GameObject countergoj = Counters.transform.Find ("Counter" + counter.id.ToString ("00")).gameObject;
            // The counter mesh gets a higher sortingOrder than its "Select" outline, so the
            // counter draws over the outline.
            countergoj.transform.GetComponent<MeshRenderer>().sortingOrder = 1;
            countergoj.transform.FindChild("Select").GetComponent<MeshRenderer>().sortingOrder = 0;
            //カウンターの状態
            if ( counter.state == 0 ){
				countergoj.SetActive (false);
			} else {
				countergoj.SetActive (true);
				counter_num++;
			}
		}
		// A saved ordertime lets the order timer carry over from an earlier session; without one,
		// the first order waits a full orderinterval from now.
		if(PlayerPrefs.HasKey("ordertime")){
			ordertime = DateTime.Parse(PlayerPrefs.GetString("ordertime"));
		} else {
			ordertime = DateTime.Now;
		}
		// setting_lang 0 shows the Japanese first-run text, any other value the English.
		if (ManagerScript.setting_lang == 0) {
			message_mimi_induce.transform.FindChild ("message").GetComponent<Text>().text = HomeScript.mimi_message[0].message_ja;
		} else {
			message_mimi_induce.transform.FindChild ("message").GetComponent<Text>().text = HomeScript.mimi_message[0].message_en;
		}
		// Starting customertime at customerinterval means the first CustomerAdd call adds the
		// frame time and passes the > test, so a customer appears on the first frame.
		customertime = customerinterval;
        //30分
		orderinterval = new TimeSpan ( 0, 30, 0 );
	}

    /// <summary>
    /// Each frame advances the customer and order timers first, then the purchase buttons, then the
    /// sold-out prompt.
    /// </summary>
    void Update () {
        CustomerAdd();
		OrderAdd();

        //納期を過ぎると非表示
        if (order_message.activeInHierarchy && orderlimit < DateTime.Now)
        {
            // A passed deadline only hides the message here; OrderAdd can raise a new order once
            // the message is gone and the interval has passed.
            order_message.SetActive(false);
        }

        //デバッグテキストに現時刻
        DebugText.GetComponent<Text>().text = string.Empty;
        // The debug text shows the current time and the time one orderinterval later.
        DebugText.GetComponent<Text>().text = DateTime.Now.ToString()
            + "\n"
            + DateTime.Now.Add(orderinterval);

        //Androidの戻るボタンを押した時もオンにする？バックキーを押したときのみ終了。
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			// 何もしない
			return;
		}

		//ボタン描画
		if (HomeScript.button_extension_firstactive && !button_extension_active) {
			//増築か追加かボタン描画
			if (HomeScript.extension_lv == 0) {
				// button_extension_active latches true here and plays the button effect once; it
				// returns to false only when level 2 is full. On Android, a frame where the back
				// key is pressed returns above and skips this block.
				button_extension_active = true;
				// UI描画エフェクト
				managerobject.GetComponent<ManagerScript>().button_update_effect(button_counter.transform.position);
			}
		}
		//ボタンがアクティブならボタンを表示。表示するのはカウンター増設か拡張のどちらか1つ。
		if (button_extension_active) {
			//現在の稼働カウンター数と最大カウンター数に差異があるか
			if ( counter_num < HomeScript.extension_data[HomeScript.extension_lv].max_counter_num ){
				// Only one of the two buttons shows: add-counter while below the level's cap, e.g.
				// 5 counters at level 0 (cap 6), otherwise the extension button.
				button_counter.SetActive (true);
				button_extension.SetActive (false);
			} else {
				//カウンターも拡張も終了しているなら非表示
				if(HomeScript.extension_lv >= 2){
					// At level 2 with all 17 counters there is nothing left to buy, so both
					// buttons hide and the latch clears, which stops this block from running.
					button_counter.SetActive (false);
					button_extension.SetActive (false);
					button_extension_active = false;
				} else {
					button_counter.SetActive (false);
					button_extension.SetActive (true);
				}
			}
		}

		//ポップ中のカウンターに品がなかったら
		CounterItemEmptyCheck();
	}
	//アイテムリストウィンドウのリストの再構築 ボタンを押した時もリストの再構築を行う
	public void ItemlistUpdate(){
		// Every earlier button is destroyed so the grid is rebuilt from current stock on each
		// call.
		if(item_list_content.transform.childCount > 0) {
			foreach(Transform child in item_list_content.transform) {
				Destroy(child.gameObject);
			}
		}
		//在庫があるアイテムの数のリストウィンドウのボタンの行数を決める
		item_list_window_num = 0;
		// item_list_window_num counts one cell per item in stock, plus one for the remove button
		// when the selected counter holds an item, so the layout knows its row count before any
		// button is placed; select_counter must already be a valid index.
		foreach (ManagerScript.ItemData item in ManagerScript.item_data) {
			if (item.num > 0) {
				item_list_window_num++;
			}
		}
		//カウンターに置かれてるアイテムを戻すボタン分を加算
		if (HomeScript.counter_data [select_counter].item_id != -1) {
			item_list_window_num++;
		}
		//在庫アイテムループ
		int i = 0;
		// i counts only items in stock, so cells stay packed with no gaps for items at zero.
		foreach (ManagerScript.ItemData item in ManagerScript.item_data) {
			//在庫ありなら
			if (item.num > 0) {
				//アイテムボタン配列
				GameObject button_item = Instantiate(Resources.Load("Other/item", typeof(GameObject))) as GameObject;
				button_item.transform.SetParent (item_list_content.transform);
                button_item.name = item.name;
                // The sprite is looked up by spname among the sprites loaded from Texture/item;
                // Array.Find returns null when no name matches.
                button_item.GetComponent<Image>().sprite = Array.Find(item_sprites, (sprite) => sprite.name.Equals(item.spname));
				// Scale is reset to 1 after SetParent, which keeps world scale by default.
				button_item.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				// Five columns 100 apart from x -210, and rows 100 apart centred on the grid by
				// integer division; e.g. with 7 cells, 7/5*100/2 = 50, so cells 0–4 sit at y 50
				// and cells 5–6 at y -50.
				button_item.GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((-210 + ((i % 5) * 100)), ((item_list_window_num / 5 * 100) / 2 - (i / 5 * 100)));
				//アイテム選択ボタン押したときの処理
				button_item.AddComponent<Button>().onClick.AddListener(() => {
					// ItemSelect receives the item's id and name, and reads only the id.
					ItemSelect(item.id, item.name);
				});
				//在庫が2個以上なら在庫数の吹き出し
				if (item.num > 1) {
					// The count badge appears only from 2 items up; a single item shows no number.
					GameObject num_frame = Instantiate (Resources.Load ("Other/num_frame", typeof(GameObject))) as GameObject;
					num_frame.name = "num_frame";
					num_frame.transform.SetParent (button_item.transform);
					num_frame.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
					// The offset (24, -24) places the badge to the lower right of the button
					// centre.
					num_frame.GetComponent<RectTransform> ().localPosition = new Vector3 (24f, -24f, 0.0f);
                    //在庫数
                    num_frame.transform.FindChild("num").GetComponent<Text>().text = item.num.ToString();
				}
				i++;
			}
		}
		//カウンターにアイテムが置かれているなら設置->在庫移動
		if (HomeScript.counter_data [select_counter].item_id != -1) {
			// The remove button takes the cell after the last stock item, the one reserved by the
			// +1 in the count.
			GameObject button_item = Instantiate(Resources.Load("Other/item", typeof(GameObject))) as GameObject;
			button_item.transform.SetParent (item_list_content.transform);
            button_item.name = "item_remove";
            if (ManagerScript.setting_lang == 0)
            {
                button_item.GetComponent<Image>().sprite = ui_item_remove_ja;
            } else
            {
                button_item.GetComponent<Image>().sprite = ui_item_remove_en;
            }
            button_item.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			// Same five-column formula at position i. The content height set after this block is
			// (count/5)*100 + 100 by integer division, e.g. 200 for 5, 6 or 7 cells.
			button_item.GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((-210 + ((i % 5) * 100)), ((item_list_window_num / 5 * 100) / 2 - (i / 5 * 100)));
			button_item.AddComponent<Button>().onClick.AddListener(() => {
				ItemRemove();
			});
		}
        //リストウィンドウに列数を加算
        item_list_content.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f ,(item_list_window_num / 5 * 100) + 100);
    }
	//所持アイテムのボタン押した時の処理
	void ItemSelect(int num, string name){
		//カウンターが選択されてないなら作動させない
		if (select_counter == -1) {
			return;
		}
		//ダイアログが開いてたら作動させない
		if (item_dialog.activeSelf) {
			// While the dialog is open, taps on other item buttons are ignored until
			// ButtonItemDialogClosePush or ItemSet closes it.
			return;
		}
		//externで宣言したローカル変数に選択アイテムを格納
		select_item_num = num;
		//アイテム詳細のオブジェクトをアクティブにする
		item_dialog.SetActive (true);
		//名前をセットする
		if (ManagerScript.setting_lang == 0) {
			// num is used straight as an index into item_data, so each item's id must equal its
			// position in that array.
			item_dialog.transform.FindChild ("item_name").GetComponent<Text> ().text = ManagerScript.item_data [num].name_jp;
		} else {
			item_dialog.transform.FindChild ("item_name").GetComponent<Text> ().text = ManagerScript.item_data [num].name_en;
		}
		//アイコンをセットする
        item_dialog.transform.FindChild ("item_icon").GetComponent<Image> ().sprite = Array.Find(item_sprites, (sprite) => sprite.name.Equals(ManagerScript.item_data[num].spname));

		//値段をセットする
		item_dialog.transform.FindChild ("item_price").GetComponent<Text> ().text = ManagerScript.item_data [num].price.ToString ();
		
		//人気度のオブジェクトを一旦非表示リセットにして指定数の星をアクティブにする
		GameObject item_popularity = item_dialog.transform.FindChild ("item_popularity").transform.gameObject;
		// Every star is hidden first so stars from the previously shown item don't carry over.
		foreach(Transform star in item_popularity.transform){
			star.gameObject.SetActive (false);
		}
		//人気度の星をセットする
		if (ManagerScript.item_data [num].popularity >= 0) {
			// Thresholds 0, 10, 30, 50 and 70 light one to five stars; e.g. popularity 45 lights
			// star0 to star2, and a negative popularity lights none.
			item_dialog.transform.FindChild ("item_popularity").transform.FindChild ("star0").gameObject.SetActive (true);
		}
		if (ManagerScript.item_data [num].popularity >= 10) {
			item_dialog.transform.FindChild ("item_popularity").transform.FindChild ("star1").gameObject.SetActive (true);
		}
		if (ManagerScript.item_data [num].popularity >= 30) {
			item_dialog.transform.FindChild ("item_popularity").transform.FindChild ("star2").gameObject.SetActive (true);
		}
		if (ManagerScript.item_data [num].popularity >= 50) {
			item_dialog.transform.FindChild ("item_popularity").transform.FindChild ("star3").gameObject.SetActive (true);
		}
		if (ManagerScript.item_data [num].popularity >= 70) {
			item_dialog.transform.FindChild ("item_popularity").transform.FindChild ("star4").gameObject.SetActive (true);
		}
        au.PlayOneShot(button_push_sound);
	}

	//カウンターにアイテムが置かれているなら設置->在庫移動
	void ItemRemove(){
		//カウンターが選択されてないなら作動させない
		if (select_counter == -1) {
			return;
		}

		//カウンターにアイテムが乗っていないなら
		if (HomeScript.counter_data [select_counter].item_id == -1) {
			return;
		}

		//現在アイテムが置かれているカウンター
		GameObject counter = Counters.transform.FindChild ("Counter" + select_counter.ToString ("00")).gameObject;
		//カウンターにアイテムが置かれているなら
		GameObject counter_item = counter.transform.FindChild ("Item").transform.GetChild (0).gameObject;
		//カウンターのアイテムを在庫に戻す
		for (int i = 0; i < ManagerScript.maxitem; i++) {
			// The counter's item is matched back to stock by its GameObject name, which ItemSet
			// and ReturnRestart set to item_data's name; stock rises by one and is capped at 99.
			if (ManagerScript.item_data [i].name == counter_item.name) {
				ManagerScript.item_data [i].num++;
				if (ManagerScript.item_data [i].num > 99) {
					ManagerScript.item_data [i].num = 99;
				}
				Destroy (counter_item);
			}
		}
		//カウンターの状態を戻す
		HomeScript.counter_data [select_counter].item_id = -1;
		// item_id -1 with state 1 marks the counter empty; clearing select_counter stops the open
		// list from acting on it again.
		HomeScript.counter_data [select_counter].state = 1;
		select_counter = -1;
		item_list_window.SetActive (false);
		au.PlayOneShot (button_cancel_sound);
		// As in ItemSet, both saves follow the stock change.
		managerobject.GetComponent<ManagerScript> ().DataSaveHomeScript ();
		managerobject.GetComponent<ManagerScript> ().DataSaveManagerScript ();
	}

	//アイテム設置ボタンを押したときに作動する関数
	public void ItemSet(){
		//カウンターが選択されてないなら作動させない
		if (select_counter == -1) {
			return;
		}
		//アイテムが選択されてないなら作動させない
		if (select_item_num == -1) {
			// Both a counter (from SelectCounter) and an item (from ItemSelect) must be chosen
			// before anything moves.
			return;
		}

		//現在選択しているカウンターのゲームオブジェクトに代入
		GameObject counter = Counters.transform.FindChild ("Counter" + select_counter.ToString ("00")).gameObject;
		//カウンターにアイテムが乗っているなら
		if (HomeScript.counter_data [select_counter].item_id != -1) {
			//カウンターにアイテムが置かれているなら
			GameObject counter_item = counter.transform.FindChild ("Item").transform.GetChild (0).gameObject;
			//カウンターの在庫を戻す
			for (int i = 0; i < ManagerScript.maxitem; i++) {
				// To swap, the counter's current item goes back into stock, capped at 99, the same
				// way as in ItemRemove, before the new item is placed.
				if (ManagerScript.item_data [i].name == counter_item.name) {
					ManagerScript.item_data [i].num++;
					if (ManagerScript.item_data [i].num > 99) {
						ManagerScript.item_data [i].num = 99;
					}
					Destroy (counter_item);
				}
			}
		}
		//カウンターにアイテムをセットする
		GameObject counteritem = Instantiate(Resources.Load("Other/counter_item", typeof(GameObject))) as GameObject;
		// The new object goes under the counter's "Item" child with unit scale and a fixed local
		// offset of (0, 2.8, 0).
		counteritem.transform.parent = counter.transform.FindChild ("Item").transform;
		counteritem.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		counteritem.transform.localPosition = new Vector3 (0f, 2.8f, 0f);
		// Naming the object after the item lets ItemRemove and later swaps find its stock entry.
		counteritem.name = ManagerScript.item_data[select_item_num].name;
		counteritem.transform.FindChild ("item_sprite").GetComponent<SpriteRenderer>().sprite = Array.Find(item_sprites, (sprite) => sprite.name.Equals(ManagerScript.item_data[select_item_num].spname));
        //アイテムのオフセット補正
        counteritem.transform.FindChild ("item_sprite").transform.localPosition = new Vector3 (0.8f, -0.1f + ManagerScript.item_data [select_item_num].offset, 1.1f);
		//カウンターの状態とアイテムIDを変更する
		HomeScript.counter_data [select_counter].item_id = select_item_num;
		// State 2 and the item id are stored before stock drops by one for the placed item.
		HomeScript.counter_data [select_counter].state = 2;
		//カウンター数選択アイテムから減らす
		ManagerScript.item_data [select_item_num].num--;

		// counter_item_empty_flag true means a helper prompt may be up; placing an item hides it
		// and clears the flag, which arms CounterItemEmptyCheck for the next time every counter is
		// empty.
		if (counter_item_empty_flag) {
			message_mimi_induce.SetActive (false);
		}
		counter_item_empty_flag = false;

		//依頼が来ているならチェックする
		for(int i = OrderScript.order_itemtype_start_id; i < OrderScript.order_itemtype_end_id; i++){
			// Placing an item completes any order for that item that is shown, not yet complete,
			// and whose delivery_date_now has not passed; ids run from order_itemtype_start_id up
			// to but not including order_itemtype_end_id.
			if (OrderScript.order_data [i].item == select_item_num 
				&& OrderScript.order_data[i].view_flag
				&& !OrderScript.order_data[i].comp_flag
				&& OrderScript.order_data[i].delivery_date_now >= DateTime.Now ) {
				managerobject.GetComponent<OrderScript>().OrderCompFlag(i, true);
				
				//一旦依頼メッセージが表示されていて納期が過ぎていないか、
				//依頼メッセージに表示されているアイテムと一致してるなら
				if(order_message.activeInHierarchy && orderlimit >= DateTime.Now && orderitem == i) {
					// The order message hides only when it belongs to this very order, tracked
					// through orderitem.
					order_message.SetActive (false);
				}
			}
		}
		select_counter = -1;
		item_list_window.SetActive (false);
		item_dialog.SetActive (false);
		// The selection ends here, so every outline is hidden.
		foreach(Transform child in Counters.transform){
			child.transform.FindChild ("Select").gameObject.SetActive(false);
		}
		//内部処理用
		ManagerScript.item_set_count++;
		au.PlayOneShot(button_push_sound);
		managerobject.GetComponent<ManagerScript>().DataSaveHomeScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
	}

    /// <summary>
    /// Runs every Update. It shows mimi_message[1] when every counter has gone empty after an item
    /// was placed, but only after the first counter tap and while neither the order message nor the
    /// prompt is up; setting counter_item_empty_flag stops it repeating until ItemSet clears the
    /// flag again.
    /// </summary>
    public void CounterItemEmptyCheck()
    {
        //一度アイテムが置かれていてアイテムが無い場合発動
        //アイテムが無い場合
        // お客が来るかよびだしのメッセージが表示されてないか
        // カウンターにアイテムが置かれているか
        //カウンターに品がなかったら
        if (counter_item_empty_flag == false
			&& !order_message.activeInHierarchy
			&& !message_mimi_induce.activeInHierarchy) {
			bool empty_check_flag = true;
			// A single placed item on any counter is enough to skip the prompt.
			foreach (CounterData counter in HomeScript.counter_data){
				if(counter.item_id != -1){
					empty_check_flag = false;
					break;
				}
			}
			if ( empty_check_flag && first_touch_flag ){
				if (ManagerScript.setting_lang == 0) {
					message_mimi_induce.transform.FindChild ("message").GetComponent<Text>().text = HomeScript.mimi_message[1].message_ja;
				} else {
					message_mimi_induce.transform.FindChild ("message").GetComponent<Text>().text = HomeScript.mimi_message[1].message_en;
				}
				message_mimi_induce.SetActive (true);
				counter_item_empty_flag = true;
			}
		}
	}
		
	//カウンターを選択して
	//アイテムリストウィンドウを表示する処理
	public void SelectCounter(GameObject obj){
        //最初のカウンタータッチ時にメッセージ消す
        //初回起動専用メッセージ
        if (!first_touch_flag)
        {
            // first_touch_flag is set only here, so the first counter tap closes the touch hint
            // and first-run prompt and lets CounterItemEmptyCheck fire later.
            tutorial_touch.SetActive(false);
            message_mimi_induce.SetActive(false);
            first_touch_flag = true;
        }

        //作動させたC#スクリプトのゲームオブジェクトの名前（例　Counter00
        select_counter = int.Parse(obj.name.Substring(7));
		//カウンターの状態を元に戻す
		foreach(Transform child in Counters.transform){
			// select_counter was read from the tapped object's name just above: Substring(7) drops
			// the seven letters of "Counter", so "Counter05" gives 5. Here the outline of every
			// other counter is hidden.
			if(child.name != obj.name) {
				child.transform.FindChild ("Select").gameObject.SetActive(false);
				
			}
		}
		// Every counter still in state 3 goes back to 1 or 2 before the new one is marked, so at
		// most one counter is selected; maxcounter matches the 17 entries of counter_data.
		for (int i = 0; i < maxcounter; i++) {
			if ( HomeScript.counter_data[i].state == 3 ){
				if(HomeScript.counter_data[i].item_id == -1){
					HomeScript.counter_data[i].state = 1;
				} else {
					HomeScript.counter_data[i].state = 2;
				}
			}
		}
		// select_counter is set before ItemlistUpdate runs, since the list reads this counter's
		// item_id to decide on the remove button.
		HomeScript.counter_data[select_counter].state = 3;
		//outlineの表示
		obj.transform.FindChild ("Select").gameObject.SetActive(true);
		//リストリップリストを更新する
		ItemlistUpdate ();
		//リストウィンドウを表示する
		item_list_window.SetActive (true);
		au.PlayOneShot (button_push_sound);
	}
	//アイテム設置ダイアログを閉じる処理
	public void ButtonItemDialogClosePush() {
		// Clears only the item choice; the counter stays selected and the list stays open.
		item_dialog.SetActive (false);
		select_item_num = -1;
		au.PlayOneShot (button_cancel_sound);
	}
	//アイテムウィンドウ閉じる処理
	public void ButtonItemlistClosePush() {
		// Same selection reset as OnDisable, without a save.
		foreach(Transform child in Counters.transform){
			child.transform.FindChild ("Select").gameObject.SetActive(false);
		}
		for (int i = 0; i < maxcounter; i++) {
			if ( HomeScript.counter_data[i].state == 3 ){
				if(HomeScript.counter_data[i].item_id == -1){
					HomeScript.counter_data[i].state = 1;
				} else {
					HomeScript.counter_data[i].state = 2;
				}
			}
		}
		item_list_window.SetActive (false);
		select_counter = -1;
		au.PlayOneShot (button_cancel_sound);
	}

	/// <summary>
	/// Closes the offline sales list that ReturnSleep fills.
	/// </summary>
	public void ButtonItemOkPush() {
		item_returnsleep_list_window.SetActive (false);
		au.PlayOneShot (button_push_sound);
	}

	/// <summary>
	/// extension_type 0 makes ButtonExtensionOKPush add a counter; ExtensionButtonCheck runs after
	/// it is set, since it picks the price by that type.
	/// </summary>
	public void ButtonCounterPush() {
		extension_type = 0;
		extension_dialog.SetActive (true);
		//増築ダイアログのボタン有効無効確認
		ExtensionButtonCheck ();
		//増築ダイアログメッセージ
		if (ManagerScript.setting_lang == 0) {
			extension_dialog.transform.FindChild ("extension_message").gameObject.GetComponent<Text> ().text = "商品カウンターを追加します";
		} else {
			extension_dialog.transform.FindChild ("extension_message").gameObject.GetComponent<Text> ().text = "Add a product counter.";
		}
		//カウンター値段表示
		extension_dialog.transform.FindChild ("extension_price").gameObject.GetComponent<Text> ().text = HomeScript.extension_data [HomeScript.extension_lv].counter_price.ToString ();
		au.PlayOneShot (button_push_sound);
	}
	/// <summary>
	/// extension_type 1 selects a store level; the shown price is the next level's floor_price,
	/// e.g. 5000 at level 0. extension_lv + 1 exists only below level 2, and Update hides this
	/// button at level 2.
	/// </summary>
	public void ButtonExtensionPush() {
		extension_type = 1;
		extension_dialog.SetActive (true);
		//増築ダイアログのボタン有効無効確認
		ExtensionButtonCheck ();
		//増築ダイアログメッセージ
		if (ManagerScript.setting_lang == 0) {
			extension_dialog.transform.FindChild ("extension_message").gameObject.GetComponent<Text> ().text = "お店を増築します";
		} else {
			extension_dialog.transform.FindChild ("extension_message").gameObject.GetComponent<Text> ().text = "Build a store.";
		}
		//増築値段表示
		extension_dialog.transform.FindChild ("extension_price").gameObject.GetComponent<Text> ().text = HomeScript.extension_data [HomeScript.extension_lv + 1].floor_price.ToString ();
		au.PlayOneShot (button_push_sound);
	}

	public void ButtonExtensionDialogClosePush() {
		extension_dialog.SetActive (false);
		au.PlayOneShot (button_cancel_sound);
	}

	/// <summary>
	/// Relies on ExtensionButtonCheck having made OK clickable only when coins covered the price
	/// when the dialog opened.
	/// </summary>
	public void ButtonExtensionOKPush() {
		//カウンター増築
		if (extension_type == 0) {
			// ループ
			// Counters are taken in id order, so the first absent id below the level's cap becomes
			// active. The coins are taken only when a slot is found.
			for (int i = 0; i < HomeScript.extension_data [HomeScript.extension_lv].max_counter_num; i++) {
				// 存在しないカウンターのidを探り。
				if (HomeScript.counter_data [i].state == 0) {
					//見つけたカウンターに状態を設定
					HomeScript.counter_data [i].state = 1;
					//コイン増減
					ManagerScript.coin -= HomeScript.extension_data [HomeScript.extension_lv].counter_price;

					// ダイアログを消す
					extension_dialog.SetActive (false);
					// Scene counters are found by two-digit id, so i = 7 maps to "Counter07".
					GameObject addcounter = Counters.transform.Find ("Counter" + i.ToString ("00")).gameObject;
					// 新しく見つけたカウンターを表示する
					addcounter.SetActive (true);
					// カウンター数の増加
					counter_num++;
					// ループ終了
					break;
				}
			}
			//エフェクトオブジェを見えなくする
			extension_particle.SetActive (false);
			//名声を上げるための加算
			ManagerScript.extension_counter++;
		}
		//拡張
		else {
			//現在のマップオブジェクトを取得
			GameObject homefloor = home_floor.transform.FindChild (HomeScript.extension_data [HomeScript.extension_lv].floor_obj_name + "_floor").gameObject;
			//現在のマップ上のお客オブジェクトを取得
			GameObject customermap = customer.transform.FindChild (HomeScript.extension_data [HomeScript.extension_lv].floor_obj_name).gameObject;
			//増築フラグをあげる
			HomeScript.extension_lv++;
			//値段分をコインから減らす
			ManagerScript.coin -= HomeScript.extension_data [HomeScript.extension_lv].floor_price;

            //名声を上げるための上昇値を加算
            //名声は増改築によって上がる
            ManagerScript.fame += HomeScript.extension_data[HomeScript.extension_lv].add_fame;
            //カンストしていたら上げない
            if (ManagerScript.fame > ManagerScript.maxfame)
            {
                ManagerScript.fame = ManagerScript.maxfame;
            }
            managerobject.GetComponent<ManagerScript>().fame_add_performance();
            // These lookups come after extension_lv++, so they find the new level's floor and
            // customers, while homefloor and customermap above hold the old ones.
            GameObject extension_floorview = home_floor.transform.FindChild (HomeScript.extension_data [HomeScript.extension_lv].floor_obj_name + "_floor").gameObject;
			GameObject extension_customer = customer.transform.FindChild(HomeScript.extension_data [HomeScript.extension_lv].floor_obj_name).gameObject;
            // The position tweens over 0.5 s while the field of view switches at once.
            iTween.MoveTo(maincamera.gameObject, iTween.Hash("position", HomeScript.extension_data[HomeScript.extension_lv].camera_pos, "time", 0.5f));
            maincamera.GetComponent<Camera>().fieldOfView = HomeScript.extension_data[HomeScript.extension_lv].field_of_view;
			// マップオブジェクトを非表示
			homefloor.SetActive(false);
			// マップ上のお客オブジェクトを非表示
			customermap.SetActive(false);
			// 場所を表示する
			extension_floorview.SetActive(true);
			// 客を表示する
			extension_customer.SetActive(true);
			extension_dialog.SetActive (false);
			//エフェクトオブジェを表示する
			extension_particle.SetActive (true);
			// The effect keeps a fixed offset from the camera: at level 2 it lands at (-6, -6,
			// -6); at level 1, (-6, -6, -6) - (-49.78, 24.89, -49.78) + (-48.81, 24.89, -50.75)
			// gives (-5.03, -6, -6.97).
			extension_particle.transform.position = new Vector3 (-6f, -6f, -6f) - HomeScript.extension_data [2].camera_pos + HomeScript.extension_data [HomeScript.extension_lv].camera_pos;
			au.PlayOneShot (extension_sound);

			//拡張時に背景変更
			au_bgm.clip = bgm[HomeScript.extension_lv];
			// The background track follows the new level's index.
			au_bgm.Play ();

			//現在いるお客を削除
			foreach(Transform c in customer_group.transform) { 
				// Customers already spawned under customer_group are destroyed when the layout
				// changes.
				Destroy(c.gameObject); 
			}
			//内部処理用の拡大数を加算する
			ManagerScript.extension_floor++;
		}

		// The push sound plays for both purchase types, on top of extension_sound for a new level.
		au.PlayOneShot(button_push_sound);
		managerobject.GetComponent<ManagerScript>().DataSaveHomeScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();

	}

	//カメラを寄せた時FlyCam.csから呼ばれる FOV=カメラの視野角
	void updateFieldOfViewValue(float newValue) {
		maincamera.GetComponent<Camera>().fieldOfView = newValue;
	}

	//増築ダイアログ表示中のボタン有効無効確認
	public void ExtensionButtonCheck() {
		// money is the pending price: counter_price at the current level for a counter, or the
		// next level's floor_price for an extension, e.g. 100000 coins at level 1.
		int money = 0;
		if (extension_type == 0) {
			money = HomeScript.extension_data [HomeScript.extension_lv].counter_price;
		} else {
			money = HomeScript.extension_data [HomeScript.extension_lv+1].floor_price;
		}
		// Coins equal to the price are enough to enable OK.
		if (ManagerScript.coin >= money) {
			extension_dialog.transform.FindChild ("button_extension_ok").GetComponent<Button> ().interactable = true;
		} else {
			extension_dialog.transform.FindChild ("button_extension_ok").GetComponent<Button> ().interactable = false;
		}
	}
		
	//お客が来る処理
	public void CustomerAdd() {
		// customertime counts up by frame time and resets to 0 once past customerinterval, so
		// customers come about once per interval and any time past the interval is dropped.
		customertime += Time.deltaTime;
		if (customertime > customerinterval) {
			customertime = 0f;
			// Random.Range with ints excludes the upper bound, so this picks one of customer0 to
			// customer6.
			GameObject customer = Instantiate(Resources.Load("Customer/customer" + UnityEngine.Random.Range(0, 7), typeof(GameObject))) as GameObject;
			// Parenting under customer_group is what lets an extension destroy every customer at
			// once.
			customer.transform.parent = customer_group.transform;
			customer.name = "customer";
		}
	}
	//依頼来る処理
	public void OrderAdd() {
		// An order can come only after orderinterval has passed since ordertime and while no order
		// message is shown; ordertime resets even when no order qualifies, so the next try waits
		// another full interval.
		if ( DateTime.Now > ordertime.Add (orderinterval) && !order_message.activeInHierarchy ) {
            //依頼来るたびに最終依頼来た時間を更新する
            //ordertimeinterval分たってない場合は時間を更新しない。
            ordertime = DateTime.Now;
			int orderview = 0;
			//依頼会の配列数確認
			for(int i = OrderScript.order_itemtype_start_id; i < OrderScript.order_itemtype_end_id; i++){
				// Orders qualify when not yet shown, not complete, and asking for an item that no
				// counter currently holds; orderview counts them.
				if (!OrderScript.order_data [i].view_flag && !OrderScript.order_data [i].comp_flag
					&& Array.TrueForAll(HomeScript.counter_data, (counter) => counter.item_id != OrderScript.order_data [i].item)) {
					orderview++;
				}
			}
			//配列数が1以上
			if (orderview != 0) {
				//ランダムー
				int ri;
				// This redraws until it finds an open order whose item is not on any counter; the count
				// above makes sure there is one.
				for(;;){
					// The int Random.Range excludes its upper bound, matching the range of the
					// counting loop.
					ri = UnityEngine.Random.Range(OrderScript.order_itemtype_start_id, OrderScript.order_itemtype_end_id);
					if ( ri >= OrderScript.order_itemtype_start_id && ri <= OrderScript.order_itemtype_end_id){
						if (!OrderScript.order_data [ri].view_flag && !OrderScript.order_data [ri].comp_flag) {
							//置いてなかったら抽選アイテムとしてはじめてあたりを抜けてくる
							bool order_check_flag = true;
							//for文でカウンターの状態に
							foreach (CounterData counter in HomeScript.counter_data){
								if(counter.item_id == OrderScript.order_data [ri].item){
									order_check_flag = false;
								}
							}
							if ( order_check_flag ){
								// The chosen order is marked shown, and its deadline and index go
								// into orderlimit and orderitem for Update and ItemSet.
								managerobject.GetComponent<OrderScript>().OrderViewFlag(ri, true);
								orderlimit = OrderScript.order_data [ri].delivery_date_now;
								orderitem = ri;
								if (ManagerScript.setting_lang == 0) {
									// The deadline is shown as 24-hour hours and minutes.
									order_message.transform.FindChild ("message").GetComponent<Text>().text = string.Format("{0}を売り出してもらえませんか？\n{1}までに欲しいです。"
										, ManagerScript.item_data [OrderScript.order_data [ri].item].name_jp
										, orderlimit.ToString ("HH:mm") );
								} else {
									order_message.transform.FindChild ("message").GetComponent<Text>().text = string.Format("Would you be a dear and sell some {0} for me? I'll need it all sold by {1}"
										, ManagerScript.item_data [OrderScript.order_data [ri].item].name_en
										, orderlimit.ToString ("HH:mm") );
								}
								order_message.SetActive (true);
								// The order message replaces the helper prompt.
								message_mimi_induce.SetActive (false);
								managerobject.GetComponent<ManagerScript> ().DataSaveHomeScript ();
								managerobject.GetComponent<ManagerScript> ().DataSaveManagerScript ();
								break;
							}
						}
					}
				}
			}
		}
	}

	// OnDisable() はオブジェクトがアクティブから非アクティブに切り替えられた際に呼び出されます。
	void OnDisable(){
		// すべてのカウンターを非選択にする
		foreach(Transform child in Counters.transform){
			// Undoes any selection in the same way as OnEnable and ButtonItemlistClosePush, then
			// saves and records the leave time.
			child.transform.FindChild ("Select").gameObject.SetActive(false);
		}
		item_list_window.SetActive (false);
		// カウンターの状態を元に戻す
		if(select_counter != -1){
			if (HomeScript.counter_data [select_counter].item_id == -1) {
				HomeScript.counter_data [select_counter].state = 1;
			} else {
				HomeScript.counter_data [select_counter].state = 2;
			}
		}
		// カウンターの状態を元に戻す
		for (int i = 0; i < maxcounter; i++) {
			if ( HomeScript.counter_data[i].state == 3 ){
				if(HomeScript.counter_data[i].item_id == -1){
					HomeScript.counter_data[i].state = 1;
				} else {
					HomeScript.counter_data[i].state = 2;
				}
			}
		}
		select_counter = -1;
		// The HomeScript save comes after every state 3 has been turned back to 1 or 2.
		managerobject.GetComponent<ManagerScript>().DataSaveHomeScript();
		item_dialog.SetActive (false);
		select_item_num = -1;
        //最終アプリ使用時間をセーブする
        StopCoroutine(save_interval_last_time);
        // The running save coroutine is stopped first, then LastTime is written so the next
        // OnEnable can count the time away.
        PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
        order_message.SetActive(false);
    }

    //おやすみ中に売れたアイテムを復帰する処理
    public void ReturnSleep(DateTime outtime, DateTime intime)
    {
        //呼ばれたときの時間の方が過去の時間なら終了
        if (outtime > intime)
        {
            // If the saved time is later than now, nothing is sold.
            return;
        }
        // 差分計算
        TimeSpan myDiffTime = intime - outtime;
        // お客が来る間隔で1回売る計算 割り算だから端数が出る
        int sale_item_num = (int)(myDiffTime.TotalSeconds / customerinterval);
        // お店の稼働カウンター数
        int working_counter = 0;
		//カウンター走査
		foreach (CounterData counter in HomeScript.counter_data){
			// working_counter counts counters that hold an item; each sale lowers it, so selling
			// stops once all are empty even if intervals remain.
			if(counter.item_id != -1){
				working_counter++;
			}
		}

        //最大値計算 24時間以上は加算しない
        int maxtime = (int)(86400f / customerinterval);
        // sale_item_num is the whole number of customer intervals in the gap, capped at one day:
        // with customerinterval 10, three hours give 1080 and any gap over a day gives 8640.
        if (maxtime < sale_item_num){
			sale_item_num = maxtime;
		}

        //売れたときのエフェクト表示用
        int coin_anima_delay = 0;
        // 売れたアイテムのリスト
        List<int> sold_itemlist = new List<int>();

        //繰り返して売れたアイテムのカウンターを空にする
        for (; sale_item_num > 0 && working_counter > 0; sale_item_num--) {
			//ここにカウンターループ文
			for (int counter_id = 0; counter_id < maxcounter; counter_id++) {
				//カウンターにアイテムが置かれていたら
				if (HomeScript.counter_data[counter_id].item_id != -1) {
					//売れる確率を抽選
					//売れる確率 1000分率で10-50
					int sale_probability = UnityEngine.Random.Range (10, 50);
					//置かれているアイテムの人気値のためのアイテムID
					int ci = HomeScript.counter_data [counter_id].item_id;
					//売れる確率と人気度
					// カウンターのアイテム配置IDがゲームオブジェクトに移されてる場合
					Transform appcounter = Counters.transform.Find ("Counter" + counter_id.ToString ("00")).gameObject.transform;
					// Two separate draws from 0 to 1000 must both pass: one against
					// sale_probability (10 to 49, the int upper bound being excluded) and one
					// against popularity; e.g. 30 and popularity 50 give about 30/1001 × 50/1001,
					// roughly 0.15% per counter per interval.
					if (UnityEngine.Random.Range(0, 1001) < sale_probability && UnityEngine.Random.Range(0, 1001) < ManagerScript.item_data [ci].popularity) {
						//名声確認用の一時保管
						int fame_tmp = ManagerScript.fame;
						
						// A sale pays the item's price and adds its fame, with fame capped at
						// maxfame.
						ManagerScript.coin += ManagerScript.item_data [ci].price;
						ManagerScript.fame += ManagerScript.item_data [ci].fame;
						//カンストしていたら上げない
						if (ManagerScript.fame > ManagerScript.maxfame) { 
							ManagerScript.fame = ManagerScript.maxfame;
						} 
						//名声が上がってるなら名声UIを変更する
						if (fame_tmp != ManagerScript.fame) {
							// The fame display is refreshed only when fame actually rose.
							managerobject.GetComponent<ManagerScript>().fame_add_performance();
						}
						
						//統計用
						ManagerScript.item_total_sold_count++;
						ManagerScript.item_absence_sold_count++;
						ManagerScript.item_total_sold_coin += ManagerScript.item_data [ci].price;

						//売れたアイテムに加算して
						sold_itemlist.Add(ci);

						// カウンターのアイテムをなくす
						GameObject appitem = appcounter.transform.FindChild ("Item").transform.GetChild(0).gameObject;
						// The counter's item object is destroyed and its entry marked empty, so
						// later intervals skip this counter.
						Destroy (appitem);

						//カウンターの売れたアイテム数
						HomeScript.counter_data [counter_id].item_id = -1;
						HomeScript.counter_data [counter_id].state = 1;
						
						//コインエフェクト
						GameObject coin = Instantiate(Resources.Load("Other/coin", typeof(GameObject))) as GameObject;
						coin.transform.parent = appcounter.transform;
						coin.name = "coin";
						coin.transform.localPosition = new Vector3 (0f, 1.0f, 0f);
						iTween.MoveAdd(coin, iTween.Hash("y", 1.5f, "time", 1f, "isLocal", true, "delay", 0.2f * coin_anima_delay));
						iTween.RotateTo (coin, iTween.Hash("y", -1280, "time", 1f, "delay", 0.2f*coin_anima_delay));
						Destroy (coin, 1.0f + (0.2f * coin_anima_delay));
						//指定秒数を超えたら発動
						StartCoroutine (ReturnSleepCoinSe (coin_anima_delay));

						// n grows by one per sale, across counters and intervals.
						coin_anima_delay++;
						working_counter--;
					} 
				}
			}
		}
		//売れたときアイテムリストを出す
		if (sold_itemlist.Count > 0){
			// Old entries are removed before this session's sales are added.
			foreach(Transform child in item_returnsleep_list_window.transform.FindChild ("item").transform) {
				Destroy(child.gameObject);
			}
			item_returnsleep_list_window.SetActive (true);
			int itemlist_num = 0;
			// Each sale is one cell, so an item sold twice appears twice.
			foreach (int sold_id in sold_itemlist) {
                //ここでアイテムスプライトを取得しなおさないとスプライトが２回実行時にハゲる(なんでだろ)
                item_sprites = Resources.LoadAll<Sprite>("Texture/item");
                //アイテムのボタン表示
                GameObject button_item = Instantiate (Resources.Load ("Other/item", typeof(GameObject))) as GameObject;
                string sold_itemname = ManagerScript.item_data [sold_id].name;
                string itemspname = ManagerScript.item_data [sold_id].spname;
                button_item.transform.SetParent (item_returnsleep_list_window.transform.FindChild ("item").transform);
                button_item.name = sold_itemname;
                button_item.GetComponent<Image> ().sprite = Array.Find (item_sprites, (sprite) => sprite.name.Equals (itemspname));
				button_item.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				// Five columns from x -206 and rows 100 apart from y 160 downward; e.g. the
				// seventh entry (n = 6) sits at (-106, 60).
				button_item.GetComponent<RectTransform> ().localPosition = new Vector3 ((-206 + ((itemlist_num % 5) * 100)), (160 - (itemlist_num / 5 * 100)), 0);
				itemlist_num++;
			}
			//売れたアイテムを確認した時間を最終アプリ使用時間に上書き
			PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
			managerobject.GetComponent<ManagerScript>().DataSaveHomeScript();
			managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
		}
	}
	//渡された整数に0.2秒数値を掛けて指定の秒数が経った後SEを再生
	IEnumerator ReturnSleepCoinSe(int coin_anima_delay)
	{
		// The wait matches the coin's animation delay, so each coin sound plays as its coin starts
		// to move.
		yield return new WaitForSeconds (0.2f*coin_anima_delay);
		au.PlayOneShot (coin_sound);
	}

    // The save coroutine that is running, so that OnDisable stops that one.
    IEnumerator save_interval_last_time;
    //3秒後に最終アプリ使用時間をセーブするコルーチン
    IEnumerator SaveIntervalLastTime()
    {
        // Waits three seconds once, writes LastTime and ends; OnDisable stops it if the screen
        // closes first.
        yield return new WaitForSeconds (3);
        PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
    }

    //Unityが一時停止、終了を決めた時
    void OnApplicationPause(bool pauseStatus){
		// Only pausing writes LastTime; resuming does nothing in this method.
		if(pauseStatus){
			PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
		} else {
		}
	}
	//リスタートした際のカウンターのデータを更新する処理
	public void ReturnRestart() {
        //初回起動専用メッセージ
        if (first_touch_flag)
        {
            tutorial_touch.SetActive(false);
            message_mimi_induce.SetActive(false);
        }

        // Rebuilds the scene from counter_data: counter visibility, item objects, counter_num,
        // buttons, camera and floor. It uses item_sprites loaded in OnEnable.
        counter_num = 0;
		//カウンター全データのループ
		foreach(CounterData counter in HomeScript.counter_data) {
			GameObject countergoj = Counters.transform.Find ("Counter" + counter.id.ToString ("00")).gameObject;
            //カウンターの状態
            if ( counter.state == 0 ){
				countergoj.SetActive (false);
			} else {
				countergoj.SetActive (true);
				//アイテム配置データを見てオブジェクトを作成
				if(counter.item_id != -1){
					// Item objects are built as in ItemSet and named after the item, so ItemRemove
					// can match them to stock.
					GameObject counteritem = Instantiate(Resources.Load("Other/counter_item", typeof(GameObject))) as GameObject;
					counteritem.transform.parent = countergoj.transform.FindChild ("Item").transform;
					counteritem.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
					counteritem.transform.localPosition = new Vector3 (0f, 2.8f, 0f);
					counteritem.name = ManagerScript.item_data [counter.item_id].name;
					counteritem.transform.FindChild ("item_sprite").GetComponent<SpriteRenderer> ().sprite = Array.Find (item_sprites, (sprite) => sprite.name.Equals (ManagerScript.item_data [counter.item_id].spname));
					//アイテムのオフセット補正
					counteritem.transform.FindChild ("item_sprite").transform.localPosition = new Vector3 (0.8f, -0.1f + ManagerScript.item_data [counter.item_id].offset, 1.1f);
				}
				//稼働中のカウンターの数を数える
				counter_num++;
			}
		}

		//稼働中のカウンターの稼働カウンター数を元にボタンの表示非表示を切り変える。
		if (button_extension_active) {
			//現在の稼働カウンター数と最大カウンター数に差異があるか
			if ( counter_num < HomeScript.extension_data[HomeScript.extension_lv].max_counter_num ){
				// Same one-button rule as in Update, here applied right after counter_num is
				// recounted.
				button_counter.SetActive (true);
				button_extension.SetActive (false);
			} else {
				//カウンターも拡張も終了しているなら非表示
				if(HomeScript.extension_lv >= 2){
					button_counter.SetActive (false);
					button_extension.SetActive (false);
					button_extension_active = false;
				} else {
					button_counter.SetActive (false);
					button_extension.SetActive (true);
				}
			}
		}

		//マップ全体を現在の増築状態に移動する
		maincamera.transform.position = HomeScript.extension_data[HomeScript.extension_lv].camera_pos;
		maincamera.GetComponent<Camera>().fieldOfView = HomeScript.extension_data[HomeScript.extension_lv].field_of_view;
		//現在のマップ表示状態の状態の変更
		if (HomeScript.extension_lv == 1) {
			//初期マップのオブジェクトの取得
			GameObject homefloor = home_floor.transform.FindChild (HomeScript.extension_data [0].floor_obj_name + "_floor").gameObject;
			// At level 1 the level-0 floor and customers hide and level 1's show; level 2 hides
			// both lower levels. Level 0 changes nothing here.
			GameObject customermap = customer.transform.FindChild (HomeScript.extension_data [0].floor_obj_name).gameObject;
			// 下位のマップオブジェクトを非表示
			homefloor.SetActive(false);
			customermap.SetActive(false);
			//現在のマップのオブジェクトの取得
			GameObject extension_floorview = home_floor.transform.FindChild (HomeScript.extension_data [1].floor_obj_name + "_floor").gameObject;
			GameObject extension_customer = customer.transform.FindChild (HomeScript.extension_data [1].floor_obj_name).gameObject;
			// 現在のマップオブジェクトを表示する
			extension_floorview.SetActive(true);
			extension_customer.SetActive(true);

		} else if (HomeScript.extension_lv == 2) {
			//前のマップのオブジェクトの取得
			GameObject homefloor = home_floor.transform.FindChild (HomeScript.extension_data [0].floor_obj_name + "_floor").gameObject;
			GameObject customermap = customer.transform.FindChild (HomeScript.extension_data [0].floor_obj_name).gameObject;
			GameObject homefloor1 = home_floor.transform.FindChild (HomeScript.extension_data [1].floor_obj_name + "_floor").gameObject;
			GameObject customermap1 = customer.transform.FindChild (HomeScript.extension_data [1].floor_obj_name).gameObject;
			// 下位のマップオブジェクトを非表示
			homefloor.SetActive(false);
			customermap.SetActive(false);
			homefloor1.SetActive(false);
			customermap1.SetActive(false);
			//現在のマップのオブジェクトの取得
			GameObject extension_floorview = home_floor.transform.FindChild (HomeScript.extension_data [2].floor_obj_name + "_floor").gameObject;
			GameObject extension_customer = customer.transform.FindChild (HomeScript.extension_data [2].floor_obj_name).gameObject;
			// 現在のマップオブジェクトを表示する
			extension_floorview.SetActive(true);
			extension_customer.SetActive(true);
		}
	}
}
