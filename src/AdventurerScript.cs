/*
 * Runs the adventurer-hiring screen. Static tables describe the hirable adventurers, the gathering
 * areas and the shop master's tips, and the MonoBehaviour moves each adventurer through numeric
 * states while mirroring them on two sets of scene objects: a base group and a field group.
 * ViewAdventurer unlocks adventurers from state 0 to 1 once fame allows. SelectAdventurer and
 * SelectMap fill the selection UI and select_area, ButtonRequestPush charges the price and sends
 * the adventurer out (state 2), and Update follows the timer and calls AdventurerGohome at the
 * deadline to roll items into stock (state 3). ButtonItemgetPush then returns the adventurer to
 * state 1. The static select_adventurer and select_area are shared by these handlers, with -1
 * meaning nothing chosen, and scene children are found by a name prefix plus the adventurer id, so
 * ids must equal array indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdventurerScript : MonoBehaviour
{
	/// <summary>
	/// The adventurer_data table below holds this many entries, ids 0 to 7.
	/// </summary>
	public static readonly int maxadventurer   = 8;
	/// <summary>
	/// Sizes every possiblearea array and bounds the area loops in SelectAdventurer and the range
	/// check in SelectMap.
	/// </summary>
	public static readonly int maxarea         = 6;
	/// <summary>
	/// In AdventurerGohome, draw indices 0 through this value (six draws) skip the ability roll.
	/// Every item_max in area_data is at least this, so each trip returns at least six items.
	/// </summary>
	public static readonly int minareaitem     = 5;
	/// <summary>
	/// Upper bound on draw attempts per trip (indices 0 to 24) and the initial capacity of each
	/// getitem list.
	/// </summary>
	public static readonly int maxareaitem     = 25;
	/// <summary>
	/// Per-adventurer record. Being a struct, a copy (such as a foreach variable) has its own state
	/// and times but shares the possiblearea array and getitem list with the stored entry.
	/// </summary>
	public struct AdventurerData
	{
		public int      id;
		public string   name_en;
		public string   name_ja;
		/// <summary>
		/// 0 = not yet unlocked, 1 = at base and hirable, 2 = out on a trip, 3 = back with items
		/// waiting to be collected.
		/// </summary>
		public int      state;
		/// <summary>
		/// ViewAdventurer unlocks the adventurer once ManagerScript.fame reaches this value.
		/// </summary>
		public int      release_fame;
		/// <summary>
		/// Coins deducted in ButtonRequestPush; SelectAdventurer compares it with
		/// ManagerScript.coin to colour the UI.
		/// </summary>
		public int      price;
		/// <summary>
		/// Acts as a percentage: an extra draw is kept when Random.Range(0, 100), which gives 0 to
		/// 99, is not above it. A value of 10 keeps 11 of 100 rolls, 50 keeps 51, and 100 keeps
		/// all. It also sets the star count shown.
		/// </summary>
		public int      collectingability;
		/// <summary>
		/// Index into area_data of the current trip; -1 before any request and again after pickup.
		/// </summary>
		public int      nowarea_id;
		public bool[]   possiblearea;
		/// <summary>
		/// Local clock times. Update and the popups derive progress and remaining time from these
		/// two fields; both are DateTime(0) until the first request.
		/// </summary>
		public DateTime starttime;
		public DateTime gohometime;
		/// <summary>
		/// Item ids drawn on return, one entry per item, so duplicates repeat. It is cleared at the
		/// start of each AdventurerGohome.
		/// </summary>
		public List<int>    getitem;
		/// <summary>
		/// Arguments map, in order, to id, English name, Japanese name, state, release fame, price,
		/// collecting ability and current area.
		/// </summary>
		public AdventurerData( int a, string be, string bj, int c, int d, int e, int f, int g)
		{
			id                = a;
			name_en           = be;
			name_ja           = bj;
			state             = c;
			release_fame      = d;
			price             = e;
			collectingability = f;
			nowarea_id        = g;
			starttime         = new DateTime(0);
			gohometime        = new DateTime(0); 
			possiblearea      = new bool[maxarea];
			for(int i = 0; i < maxarea; i++)
			{
				possiblearea[i] = false;
			}
			// The capacity only reserves space; the list starts empty.
			getitem           = new List<int>(maxareaitem);
		}
		/// <summary>
		/// a must lie in 0 to maxarea-1. The array is shared between copies, so the flag is visible
		/// through any copy.
		/// </summary>
		public void possibleareaset(int a)
		{
			possiblearea[a] = true;
		}
		/// <summary>
		/// Changes the stored entry only when called on an array element such as
		/// adventurer_data[id], as ViewAdventurer does, because the struct's state field lives in
		/// each copy.
		/// </summary>
		public void setstate(int s)
		{
			state = s;
		}
	}
	/// <summary>
	/// Every entry starts locked with no area. Derrick's release fame of 0 unlocks him on the first
	/// ViewAdventurer call. Allowed areas are filled in later by Start.
	/// </summary>
	public static AdventurerData[] adventurer_data = new AdventurerData[]{
		new AdventurerData( 0, "Derrick", "デリック", 0, 0, 0, 10, -1),
		new AdventurerData( 1, "Giles", "ジャイルズ", 0, 20, 50, 20, -1),
		new AdventurerData( 2, "Loretta", "ローレッタ", 0, 50, 100, 30, -1),
		new AdventurerData( 3, "Abel", "アベル", 0, 100, 150, 50, -1),
		new AdventurerData( 4, "Lynsey", "リンゼイ", 0, 200, 300, 50, -1),
		new AdventurerData( 5, "Leo", "レオ", 0, 300, 300, 50, -1),
		new AdventurerData( 6, "Ivan", "アイヴァン", 0, 400, 400, 50, -1),
		new AdventurerData( 7, "Bret", "ブレット", 0, 20, 800, 50, -1),
	};
	public struct AreaData
	{
		public int      id;
		public string   name_en;
		public string   name_ja;
		/// <summary>
		/// Trip length in seconds, added with AddSeconds in ButtonRequestPush: 60 is one minute and
		/// 14400 is four hours.
		/// </summary>
		public int      time;
		/// <summary>
		/// Highest draw index still allowed in AdventurerGohome. A value of 16 permits up to 17
		/// items; 25 allows all 25, since the loop stops at index 24.
		/// </summary>
		public int      item_max;
		public AreaData( int a, string be, string bj, int c, int d )
		{
			id       = a;
			name_en  = be;
			name_ja  = bj;
			time     = c;
			item_max = d;
		}
	}
	/// <summary>
	/// Ids equal indices, because SelectAdventurer uses a.id to index possiblearea and to build
	/// "map_point_" names.
	/// </summary>
	public static AreaData[] area_data = new AreaData[]{
		new AreaData( 0, "Novus Forest", "ノウスの森", 60, 16),
		new AreaData( 1, "Arche Lake", "アルシュ湖", 600, 16),
		new AreaData( 2, "Lacrima River", "ラクリマ川", 1800, 16),
		new AreaData( 3, "Sirena Beach", "シレナ浜", 3600, 25),
		new AreaData( 4, "Verde hill", "ヴェルデの丘", 7200, 25),
		new AreaData( 5, "Mountain Fare", "ファーエ山", 14400, 25),
	};

	public GameObject managerobject;
	public GameObject camera_pos_base;
	public GameObject camera_pos_map_select;
	public GameObject AdventurerMember;
	public GameObject AreaAdventurerMember;
	public GameObject AreaAdventurerParameter;
	/// <summary>
	/// Id of the adventurer being viewed, or -1 for none. The item pickup and request handlers read
	/// it, so it must be valid when they run.
	/// </summary>
	public static int select_adventurer;
	public GameObject select_adventurer_window;
	public GameObject adventurer_name;
	public GameObject adventure_area_map;
	public GameObject adventure_collectingability;
	public GameObject adventurer_coin;
	public GameObject select_area_adventurer;
	public GameObject area_adventurer_name;
	public GameObject area_adventurer_map;
	public GameObject area_adventurer_time;
	/// <summary>
	/// Set by SelectAdventurer when price &lt;= coin; ButtonAdventurerPush closes the window only
	/// when it is true.
	/// </summary>
	public bool adventurer_go_area_flag;
	public GameObject button_adventurer;
	public GameObject item_list_window;
	public GameObject getitem_list;
	public GameObject master_message_window;
	public GameObject master_message;
	public GameObject areaadventurer_bg;

	public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);
	public Vector3 inPosition       = new Vector3(740.0f, 0.0f, 0.0f);
	public Vector3 outPosition      = new Vector3(0.0f, 0.0f, 0.0f);
	private float  duration         = 0.5f;
	public GameObject map_select;
	public GameObject map_point_layer;
	public GameObject select_map_window;
	public GameObject map_name;
	public GameObject map_time;
	/// <summary>
	/// Chosen destination index, or -1. It is reset whenever the base selection window closes or a
	/// different adventurer is chosen.
	/// </summary>
	public static    int select_area;
	public GameObject button_back;
	/// <summary>
	/// Loaded in OnEnable. AdventurerItemget picks icons from item_sprites by sprite name.
	/// </summary>
	private Sprite[] item_sprites;
	private Sprite[] uitex_sprites;
	/// <summary>
	/// Ids of adventurers in the field, in the order they were sent. The list position sets each
	/// one's staggered spot in Update, and ButtonItemgetPush removes the id at pickup.
	/// </summary>
	public List<int> area_adventurer_sort = new List<int>();
	public Camera maincamera;
	public AudioSource au;
	public AudioClip button_push_sound;
	public AudioClip button_cancel_sound;

	/// <summary>
	/// A tip with a flag recording whether SelectMaster has shown it, so unseen tips are chosen
	/// first.
	/// </summary>
	public struct MasterMessageData
	{
		public string  message_en;
		public string  message_ja;
		public bool    view_flag;
		public MasterMessageData( string a, string b )
		{
			message_en = a;
			message_ja = b;
			view_flag  = false;
		}
	}
	public static MasterMessageData[] master_message_data = new MasterMessageData[]{
		new MasterMessageData("Derrick, there, is a novice Adventurer. ", "デリックは駆け出しの冒険者だよ"),
		new MasterMessageData("As your Fame rises, more Adventurers will come to ya for work.", "名声が上がると雇える冒険者が増えるよ"),
		new MasterMessageData("Items sell when you're not in the store, but folks will tell ya they sell better when you're there.", "商品は店に居ない時も売れるけど、店主が店にいるときのほうが良く売れるみたいだよ"),
		new MasterMessageData("A strong Adventurer will venture out farther than others, but they'll also cost ya more.", "強い冒険者は遠くにも行けるけど、その分雇う金額が高くなるよね"),
		new MasterMessageData("Be careful how ya process your items, 'cuz if you make a mistake, you'll be left with junk, no matter how high the original value. ", "加工に失敗するとどんなに高価な物もがらくたになるよ"),
		new MasterMessageData("Glass containers can be used to store liquids. ", "ガラスは液体の容器として使えるよ"),
		new MasterMessageData("Charcoal's for writing on paper. ", "炭は紙に字がかけるね"),
		new MasterMessageData("Butter's made from milk and salt. ", "バターはミルクと塩からできているよ"),
		new MasterMessageData("If you combine charcoal with sulfur, you'll have one heck  of a dangerous item on your hands. Add a iron to make it even more dangerous. ", "硫黄と炭を合わせると危険なものができるよ。それを鉄と合わせるとさらに危険だね"),
		new MasterMessageData("Put metal together with ore and charcoal to make metal ingots. ", "金属の鉱石と炭で金属のインゴットができるよ"),
		new MasterMessageData("Honey comb and fruit go together to make jam. ", "はちの巣とフルーツをあわせるとジャムができるよ"),
		new MasterMessageData("You'll need wheat and milk to make bread. ", "パンには麦とミルクがつかわれているようだね"),
		new MasterMessageData("I always like to have grapes with bread, myself.", "僕はぶどうパンが好きだよ"),
		new MasterMessageData("You can make  apple pie from apple and wheat, ya know.", "りんごと麦でりんごパイができるよ"),
		new MasterMessageData("You can make paper from water and wood, ya know.", "水と木材で紙ができるよ"),
		new MasterMessageData(" I hear tell you that if you put  wood and iron together, you can make weapon. ", "木と鉄で武器が作れるみたいだよ"),
		new MasterMessageData("Iron and silver together sounds like a strong combination, don't ya think? ", "鉄と銀を組み合わせると強そうだよね"),
		new MasterMessageData("They say if you purify water of Arche lake with crystal, you can make an offering to the Gods. ", "アルシュ湖の水をクリスタルで清めたものを神様に供えるらしいよ"),
		new MasterMessageData("I hear tell that a broadsword purified with holy water becomes a sacred sword. ", "ブロードソードを聖水で清めると神聖な剣ができるそうだよ"),
		new MasterMessageData("Decorate a sacred sword with  precious gemstones and  you can make a legendary sword, ya know,", "セイクリッドソードに高級な宝石をあわせると伝説の剣ができるらしい"),
		new MasterMessageData(" if you have Verde flower and water of Arche lake, you can create the essential oils used to make perfume. ", "ヴェルデ花とアルシュ湖の水で香水の原料の精油ができるよ"),
		new MasterMessageData("You can make soap from honeycomb and essential oil, ya know.", "はちの巣と精油で石鹸ができるよ"),
		new MasterMessageData("You can make short sword from iron and crystal, ya know.", "鉄とクリスタルでショートソードが作れるよ"),
		new MasterMessageData("You can make Gladius from short sword and silver, ya know.", "ショートソードと銀で強い短剣が作れるよ"),
		new MasterMessageData("Rumor has it that with Gladius and Gold, you can make a legendary short sword. ", "グラディウスと金で伝説の短剣が作れるそうだよ"),
		new MasterMessageData("I'll bet you can make some really expensive items by combining Gold and Diamonds. ", "金とダイヤモンドを合わせると高価なアイテムが作れそうだよね"),
		new MasterMessageData("You can make antidotal herb from Ointment and Verde flower, ya know.", "きず薬にヴェルデ花を加えると毒消し薬になるよ"),
		new MasterMessageData("Adding Iron to a Boomerang is sure to make it a lot stronger.", "ブーメランに鉄をつけると更に強くなりそうだね"),
		new MasterMessageData("Did you know you can make a wizard's magic rod by combining Wood and Silver?", "木材と銀をあわせると魔法使い用のロッドが作れるよ"),
		new MasterMessageData("Listen here. If you add valuable elements like Crystal,Gold, and Diamond to a Rod, it'll power up. ", "ロッドにクリスタルや金やダイヤ等の高価な素材を加えるとパワーアップするよ"),
		new MasterMessageData("You can make rope from vine and wood, ya know.", "木のつると木材でロープが結えるよ"),
		new MasterMessageData("You can make dishes from fish and wheat, ya know.", "魚と麦で料理ができるよ"),
		new MasterMessageData("Nothin' beats two slices of bread with some meat in between. Yum.", "肉をパンで挟んで食べると美味しいよね"),
		new MasterMessageData("You can make gold key from gold and crystal, ya know.", "金とクリスタルで金の鍵ができるよ"),
		new MasterMessageData("Leather armor is the base for all other armor, ya know. Why not try combining it with some metal and see what you get?", "革の防具は全ての防具の元になるよ。試しに金属と組み合わせてみれば？"),
		new MasterMessageData("You can make leather shoes from beast hide and vine, ya know.", "けもの皮と木のつるで革の靴になるよ"),
		new MasterMessageData("You can make leather armour from beast hide and gold, ya know.", "けもの皮と金で革の鎧になるよ"),
		new MasterMessageData("You can make leather helmet from beast hide and silver, ya know.", "けもの皮と銀で革の兜になるよ"),
		new MasterMessageData("You can make leather shield from beast hide and iron, ya know.", "けもの皮と鉄で革の盾になるよ"),
		new MasterMessageData("You can make bag from rope and beast hide, ya know.", "ロープとけもの皮でカバンが作れるよ"),
		new MasterMessageData("You can make meat pie from meat and wheat, ya know.", "けもの肉と麦でミートパイが作れるよ"),
		new MasterMessageData("You can make spirit stone from crystal and holy water, ya know.", "クリスタルと聖水で精霊石が作れるよ"),
		new MasterMessageData("You can make recovery herb from herb and Verde flower, ya know.", "薬草とヴェルデ花で回復ハーブが作れるよ"),
		new MasterMessageData("You can make drum from beast hide and wood, ya know.", "けもの皮と木材で太鼓が作れるよ"),
		new MasterMessageData("You can make grappling hook from rope and iron, ya know.", "ロープと鉄で鉤縄が作れるよ"),
		new MasterMessageData("Didn't you know that if you put fruits together, you can make juice?", "フルーツを合わせるとジュースになるよ"),
		new MasterMessageData("Some Adventurers will do work for you even if your fame is low, as long as you pay the right price. ", "冒険者によっては名声が低くとも高い金額を出せば依頼できる人もいるよ"),
		new MasterMessageData("Adventurers with high ability will bring ya back lots of items at once.", "能力の高い冒険者は一度にたくさんのアイテムを持って帰って来れるよ"),
		new MasterMessageData("The maximum number of items is 99 pieces. You can not accept any more.", "アイテムの最大数は９９個だよ。それ以上は受け取れないよ。"),
	};

	/// <summary>
	/// Runs on every enable, unlike Start. It clears the selection, unlocks adventurers whose fame
	/// requirement is met, and restores the camera from ManagerScript.
	/// </summary>
	private void  OnEnable()
	{
		select_adventurer = -1;
		item_sprites      = Resources.LoadAll<Sprite>("Texture/item");
		uitex_sprites     = Resources.LoadAll<Sprite>("Texture/ui");
		adventurer_go_area_flag = false;
		ViewAdventurer();
		maincamera.transform.position           = ManagerScript.camera_pos;
		maincamera.GetComponent<Camera>().fieldOfView = ManagerScript.camera_field_of_view;
		// 開始時点の移動中のアドベンチャラーを移動中に戻しておく
		foreach (AdventurerData a in adventurer_data)
		{
			if ( a.state == 2 )
			{
				if (DateTime.Now < a.gohometime)
				{
					GameObject adventurer_member_state = AreaAdventurerMember.transform.FindChild("Adventurerobj" + a.id ).gameObject;

					Animator adventurer_member_animator = adventurer_member_state.GetComponent<Animator>();
					adventurer_member_animator.SetBool("idle", false);
				}
			}
		}

	}
	/// <summary>
	/// Runs once, so the allowed-area flags are set a single time. Adventurer 0 may go to area 0,
	/// adventurer 1 to areas 0-1, adventurers 2 and 3 to areas 0-2, adventurers 4 and 5 to areas
	/// 0-3, and adventurers 6 and 7 to areas 1-5.
	/// </summary>
	void Start () {
		adventurer_data[0].possibleareaset(0);

		adventurer_data[1].possibleareaset(0);
		adventurer_data[1].possibleareaset(1);

		adventurer_data[2].possibleareaset(0);
		adventurer_data[2].possibleareaset(1);
		adventurer_data[2].possibleareaset(2);

		adventurer_data[3].possibleareaset(0);
		adventurer_data[3].possibleareaset(1);
		adventurer_data[3].possibleareaset(2);

		adventurer_data[4].possibleareaset(0);
		adventurer_data[4].possibleareaset(1);
		adventurer_data[4].possibleareaset(2);
		adventurer_data[4].possibleareaset(3);

		adventurer_data[5].possibleareaset(0);
		adventurer_data[5].possibleareaset(1);
		adventurer_data[5].possibleareaset(2);
		adventurer_data[5].possibleareaset(3);

		adventurer_data[6].possibleareaset(1);
		adventurer_data[6].possibleareaset(2);
		adventurer_data[6].possibleareaset(3);
		adventurer_data[6].possibleareaset(4);
		adventurer_data[6].possibleareaset(5);

		adventurer_data[7].possibleareaset(1);
		adventurer_data[7].possibleareaset(2);
		adventurer_data[7].possibleareaset(3);
		adventurer_data[7].possibleareaset(4);
		adventurer_data[7].possibleareaset(5);

		// The body gets sortingOrder 1 and the "Select" highlight 0, so the highlight mesh draws
		// behind the body in both groups.
		foreach( Transform a in AdventurerMember.transform)
		{
			GameObject body = a.FindChild("Adventurer").gameObject;
			GameObject highlight = a.FindChild("Select").gameObject;
			body.GetComponent<SkinnedMeshRenderer>().sortingOrder = 1;
			highlight.GetComponent<SkinnedMeshRenderer>().sortingOrder = 0;
		}
		foreach( Transform a in AreaAdventurerMember.transform)
		{
			GameObject body = a.FindChild("Adventurer").gameObject;
			GameObject highlight = a.FindChild("Select").gameObject;
			body.GetComponent<SkinnedMeshRenderer>().sortingOrder = 1;
			highlight.GetComponent<SkinnedMeshRenderer>().sortingOrder = 0;
		}
	}
	/// <summary>
	/// Each frame: unlocks newly affordable adventurers, lays out and times the field group,
	/// triggers returns, and refreshes the field popup.
	/// </summary>
	void  Update()
	{
		ViewAdventurer();
		if (area_adventurer_sort.Count > 0 )
		{
			for ( int i = 0; i < area_adventurer_sort.Count; i++)
			{
				//フィールドにいるキャラクターの移動
				GameObject adventurer_member_state = AreaAdventurerMember.transform.FindChild("Adventurerobj" + area_adventurer_sort[i]).gameObject;
				// Staggers members diagonally by list position: the third entry (i = 2) sits at
				// (-2, 0, -2).
				adventurer_member_state.transform.localPosition = new Vector3((i*-1), 0.0f, (i*-1));

				// キャラクターの名前等の表示位置の変更
				GameObject adventurer_member_parameter_state = AreaAdventurerParameter.transform.FindChild("AdventurerParameter" + area_adventurer_sort[i]).gameObject;
				// Keeps the name, timer and slider UI pinned over the member by converting its
				// world position to a screen point.
				adventurer_member_parameter_state.transform.position = RectTransformUtility.WorldToScreenPoint(maincamera, adventurer_member_state.transform.position);

				GameObject adventurer_member_slider = adventurer_member_parameter_state.transform.FindChild("Slider").gameObject;
				// Progress is 1 minus elapsed over total. On a 60-second trip with 15 seconds
				// elapsed, the value is 1 - 15/60 = 0.75, so the bar drains toward 0 at the
				// deadline.
				TimeSpan worktimespan = adventurer_data[area_adventurer_sort[i]].gohometime - adventurer_data[area_adventurer_sort[i]].starttime;
				TimeSpan nowtimespan = DateTime.Now - adventurer_data[area_adventurer_sort[i]].starttime;
				float worktime_seconds = (float)worktimespan.TotalSeconds;
				float nowtime_seconds = (float)nowtimespan.TotalSeconds;

				adventurer_member_slider.GetComponent<Slider>().value = (1.0f - (nowtime_seconds / worktime_seconds) );

				//帰宅する時間になったかチェック
				if (DateTime.Now > adventurer_data[area_adventurer_sort[i]].gohometime && adventurer_data[area_adventurer_sort[i]].state == 2 )
				{
					AdventurerGohome(area_adventurer_sort[i]);
				}

			}
			// Shifts the whole group as it grows: with 2 members it sits at (10 - 1, 3, 9 + 1) =
			// (9, 3, 10).
			AreaAdventurerMember.transform.localPosition = new Vector3( (10.0f - (area_adventurer_sort.Count * 0.5f)), 3.0f, (9.0f + (area_adventurer_sort.Count * 0.5f)) );
			areaadventurer_bg.SetActive(true);
		}
		else
		{
			areaadventurer_bg.SetActive(false);
		}
		if ( select_adventurer != -1 )
		{
			if (select_area_adventurer.activeInHierarchy && adventurer_data[select_adventurer].state == 2)
			{
				// Uses the TimeSpan components without zero padding, so 1 h 2 min 5 s reads
				// "Remaining 1:2:5".
				TimeSpan nowtimespan = adventurer_data[select_adventurer].gohometime - DateTime.Now;
				if ( ManagerScript.setting_lang == 0 )
				{
					area_adventurer_time.GetComponent<Text>().text = "残り" + nowtimespan.Hours.ToString() + "時" + nowtimespan.Minutes.ToString() + "分" + nowtimespan.Seconds.ToString() + "秒";
				}
				else
				{
					area_adventurer_time.GetComponent<Text>().text = "Remaining " + nowtimespan.Hours.ToString() + ":" + nowtimespan.Minutes.ToString() + ":" + nowtimespan.Seconds.ToString();
				}
			}
			// Closes the field popup as soon as the deadline passes, even while it is open.
			if ( select_area_adventurer.activeInHierarchy && adventurer_data[select_adventurer].gohometime < DateTime.Now )
			{
				select_area_adventurer.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Rolls the items for a finished trip, adds them to stock, switches the adventurer to state 3
	/// with the return badge, and saves. nowarea_id must still hold the trip's area.
	/// </summary>
	public void AdventurerGohome(int adventurerid)
	{
		// "採取した"アイテムをランダムで取得する
		adventurer_data[adventurerid].getitem.Clear();
		int totalitemrnd = 0;	// 選択したアイテムのトータル数を計算する
		// Per-item weights for the current area come from ManagerScript.item_data[i].area_item,
		// indexed by area id.
		int[] itemrnd = new int[ManagerScript.maxitem];
		for ( int i = 0; i < ManagerScript.maxitem; i++ )
		{
			itemrnd[i] = ManagerScript.item_data[i].area_item[adventurer_data[adventurerid].nowarea_id];
			totalitemrnd = totalitemrnd + itemrnd[i];
		}
		// Builds a pool that repeats each item id once per unit of weight. Weights 3, 0, 1 give
		// [0, 0, 0, 2], so item 0 is drawn with chance 3/4. The area's total weight must be
		// positive, because each draw indexes this pool.
		int[] iid = new int[totalitemrnd];
		int sum = 0;
		for ( int i = 0; i < ManagerScript.maxitem; i++ )
		{
			for ( int j = 0; j < itemrnd[i]; j++ )
			{
				iid[sum] = i;
				sum++;
			}
		}
		for ( int i = 0; i < maxareaitem; i++ )
		{
			// Draws at index 6 and above each pass the collecting-ability roll first.
			if ( i > minareaitem )
			{
				// 最低数を超えた分は冒険者の採取能力値の確率でしか回収出来ない
				if (UnityEngine.Random.Range(0, 100) > adventurer_data[adventurerid].collectingability )
				{
					continue;
				}
			}
			// The area cap is checked after the ability roll, so indices beyond item_max still
			// consume a random number but never add an item.
			if ( i > area_data[adventurer_data[adventurerid].nowarea_id].item_max )
			{
				continue;
			}
			// The integer Range excludes the upper bound, so rnum covers every pool slot from 0 to
			// totalitemrnd-1.
			int rnum  = UnityEngine.Random.Range( 0, totalitemrnd );
			adventurer_data[adventurerid].getitem.Add(iid[rnum]);
		}
		// アドベンチャラー別取得アイテムのリストから在庫を回収しておく。
		foreach ( int a in adventurer_data[adventurerid].getitem)
		{
			ManagerScript.item_data[a].num++;
			if (ManagerScript.item_data[a].num > 99)
			{
				ManagerScript.item_data[a].num = 99;
			}

		}

		// 状態を変更しておく
		adventurer_data[adventurerid].state = 3;
		GameObject AreaAdventurerMemberobj_adventurerid = AreaAdventurerMember.transform.FindChild("Adventurerobj" + adventurerid).gameObject;
		AreaAdventurerMemberobj_adventurerid.gameObject.transform.localRotation = Quaternion.Euler(0.0f, -45.0f, 0.0f);
		Animator adventurer_member_animator = AreaAdventurerMemberobj_adventurerid.GetComponent<Animator>();
		adventurer_member_animator.SetBool("idle", true);
		GameObject AreaAdventurerParameterobj_adventurerid = AreaAdventurerParameter.transform.FindChild("AdventurerParameter" + adventurerid).gameObject;
		GameObject AreaAdventurerParameterobj_adventurerid_GohomeTime = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeTime").gameObject;
		AreaAdventurerParameterobj_adventurerid_GohomeTime.SetActive(false);
		GameObject AreaAdventurerParameterobj_adventurerid_Slider = AreaAdventurerParameterobj_adventurerid.transform.FindChild("Slider").gameObject;
		AreaAdventurerParameterobj_adventurerid_Slider.SetActive(false);
		GameObject AreaAdventurerParameterobj_adventurerid_GohomeBadge = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeBadge").gameObject;
		AreaAdventurerParameterobj_adventurerid_GohomeBadge.SetActive(true);

		managerobject.GetComponent<ManagerScript>().DataSaveAdventurerScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();

	}
	/// <summary>
	/// Click handler for a field member. A state-3 adventurer opens the item window, and a state-2
	/// adventurer opens the info popup above them.
	/// </summary>
	public void SelectAreaAdventurer(GameObject obj)
	{
		// Closing the base window starts a camera tween back to camera_pos. iTween.Stop cancels it
		// so that the camera can be placed directly.
		ButtonSelectAdventurerClosePush();
		master_message_window.SetActive(false);
		select_adventurer = -1;
		iTween.Stop(maincamera.gameObject);
		maincamera.transform.position = ManagerScript.camera_pos;
		// "Adventurerobj" is 13 characters, so an object named "Adventurerobj5" yields id 5.
		select_adventurer = int.Parse (obj.name.Substring(13));
		foreach( Transform a in AreaAdventurerMember.transform )
		{
			if ( a.name != obj.name )
			{
				a.transform.FindChild("Select").gameObject.SetActive(false);
			}
		}
		foreach( Transform a in AdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		// Only members out on a trip or back from one get a highlight.
		if ( adventurer_data[select_adventurer].state >= 2 )
		{
			obj.transform.FindChild("Select").gameObject.SetActive(true);
		}
		if ( adventurer_data[select_adventurer].state == 3)
		{
			// 成果物を表示する処理
			AdventurerItemget(obj);
		}
		else if (adventurer_data[select_adventurer].state == 2)
		{
			select_area_adventurer.SetActive(true);
			if ( ManagerScript.setting_lang == 0 )
			{
				area_adventurer_name.GetComponent<Text>().text = adventurer_data[select_adventurer].name_ja;
				area_adventurer_map.GetComponent<Text>().text = area_data[adventurer_data[select_adventurer].nowarea_id].name_ja;
				TimeSpan nowtimespan = adventurer_data[select_adventurer].gohometime - DateTime.Now;
				area_adventurer_time.GetComponent<Text>().text = "残り" + nowtimespan.Hours.ToString() + "時" + nowtimespan.Minutes.ToString() + "分" + nowtimespan.Seconds.ToString() + "秒";
			}
			else
			{
				area_adventurer_name.GetComponent<Text>().text = adventurer_data[select_adventurer].name_en;
				area_adventurer_map.GetComponent<Text>().text = area_data[adventurer_data[select_adventurer].nowarea_id].name_en;
				TimeSpan nowtimespan = adventurer_data[select_adventurer].gohometime - DateTime.Now;
				area_adventurer_time.GetComponent<Text>().text = "Remaining : " + nowtimespan.Hours.ToString() + ":" + nowtimespan.Minutes.ToString() + ":" + nowtimespan.Seconds.ToString();
			}
			// A temporary child 4 units above the member supplies a world point for the screen
			// conversion; it is destroyed right after.
			GameObject  select_area_adventurer_window_pos  = new GameObject("window_pos");
			select_area_adventurer_window_pos.transform.parent = obj.transform;
			select_area_adventurer_window_pos.transform.localPosition  = new Vector3( 0.0f, 4.0f, 0.0f );
			select_area_adventurer.transform.position = RectTransformUtility.WorldToScreenPoint(maincamera, select_area_adventurer_window_pos.transform.position);
			Destroy(select_area_adventurer_window_pos);
		}
		au.PlayOneShot(button_push_sound);
	}
	/// <summary>
	/// Fills the item window from the selected adventurer's getitem list. It does nothing unless
	/// that adventurer is in state 3.
	/// </summary>
	public void AdventurerItemget(GameObject obj)
	{
		if ( adventurer_data[select_adventurer].state != 3 )
		{
			return;
		}
		GameObject AreaAdventurerMemberobj_adventurerid = AreaAdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		// Old icons are removed so that the window shows only this adventurer's haul.
		if ( getitem_list.transform.childCount    > 0 )
		{
			foreach(Transform child in getitem_list.transform)
			{
				Destroy(child.gameObject);
			}
		}
		int itemnum = 0;
		foreach ( int a in adventurer_data[select_adventurer].getitem )
		{
			// Each drawn entry becomes its own icon, so two copies of one item show twice.
			GameObject AdventurerItemobj = Instantiate(Resources.Load("Other/item", typeof(GameObject))
			) as GameObject;
			string iname = ManagerScript.item_data[a].name;
			string itemspname = ManagerScript.item_data[a].spname;
			AdventurerItemobj.transform.SetParent(getitem_list.transform);
			AdventurerItemobj.name = iname;
			// The sprite is matched by name against the item's spname; if none matches, Array.Find
			// returns null.
			AdventurerItemobj.GetComponent<Image>().sprite  = Array.Find(item_sprites, (sprite) => sprite.name.Equals(itemspname));
			AdventurerItemobj.GetComponent<RectTransform>().localScale    = new Vector3( 1.0f, 1.0f, 1.0f);
			// Lays icons out in a grid of 5 columns with 100-unit spacing: icon 7 lands in column
			// 2, row 1, at (-6, 110).
			AdventurerItemobj.GetComponent<RectTransform>().localPosition = new Vector3( (-206 + (itemnum % 5) * 100), (210 - (itemnum/5) * 100 ), 0.0f);
			itemnum++;
		}
		item_list_window.SetActive(true);
	}
	/// <summary>
	/// Completes pickup for select_adventurer: the adventurer moves back to the base group, state
	/// becomes 1, the area is cleared, the receipt counter rises and data is saved. Stock was
	/// already credited in AdventurerGohome.
	/// </summary>
	public void ButtonItemgetPush()
	{
		GameObject AdventurerMemberobj_adventurerid = AdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		AdventurerMemberobj_adventurerid.SetActive(true);

		GameObject AreaAdventurerMemberobj_adventurerid = AreaAdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		AreaAdventurerMemberobj_adventurerid.SetActive(false);
		GameObject AreaAdventurerParameterobj_adventurerid = AreaAdventurerParameter.transform.FindChild("AdventurerParameter" + select_adventurer).gameObject;
		AreaAdventurerParameterobj_adventurerid.SetActive(false);

		AreaAdventurerMemberobj_adventurerid.transform.FindChild("Select").gameObject.SetActive(false);

		// Removes the id by value, which drops the adventurer from the staggered layout in Update.
		area_adventurer_sort.Remove(select_adventurer);
		item_list_window.SetActive(false);
		adventurer_data[select_adventurer].state = 1;
		adventurer_data[select_adventurer].nowarea_id = -1;
		ManagerScript.adventurer_receipt_count++;

	    managerobject.GetComponent<ManagerScript>().DataSaveAdventurerScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();

		au.PlayOneShot(button_push_sound);
	}

	/// <summary>
	/// Called from OnEnable and from every Update. Only state-0 entries are touched, so each
	/// adventurer unlocks once. The write goes through adventurer_data[a.id] because a is a copy.
	/// </summary>
	public void ViewAdventurer()
	{
		foreach (AdventurerData a in adventurer_data)
		{
			if ( a.state == 0 && a.release_fame <= ManagerScript.fame)
			{
				adventurer_data[a.id].setstate(1);
				AdventurerMember.transform.FindChild("Adventurerobj" + a.id.ToString() ).gameObject.SetActive(true);
			}

		}
	}
	/// <summary>
	/// Click handler for the master. It shows a random tip, preferring unseen ones, centres the
	/// camera on the master, counts the talk and saves.
	/// </summary>
	public void SelectMaster(GameObject obj)
	{
		ButtonSelectAdventurerClosePush();
		ButtonSelectAreaAdventurerClosePush();
		select_adventurer = -1;
		iTween.Stop(maincamera.gameObject);
		int messageid;
		bool rndfunc = false;
		// rndfunc becomes true if at least one tip has not been shown yet.
		for ( int i = 0; i < master_message_data.Length ; i++)
		{
			if (!master_message_data[i].view_flag)
			{
				rndfunc = true;
			}
		}
		if (rndfunc)
		{
			// Redraws until an unseen tip comes up, which ends because at least one exists. Once
			// all have been seen, any tip may repeat.
			do{
				messageid = UnityEngine.Random.Range (0, master_message_data. Length);
			} while (master_message_data[messageid].view_flag);
		}
		else
		{
			messageid = UnityEngine.Random.Range (0, master_message_data. Length);
		}
		if ( ManagerScript.setting_lang == 0 )
		{
			master_message_window.transform.FindChild("message").GetComponent<Text>().text = master_message_data[messageid].message_ja;
		} else {
			master_message_window.transform.FindChild("message").GetComponent<Text>().text = master_message_data[messageid].message_en;
		}
		master_message_data[messageid].view_flag = true;
		master_message_window.SetActive(true);
		// The camera keeps the default offset relative to the master's position.
		maincamera.transform.position = obj.transform.position + ManagerScript.camera_pos;

		// マスターの会話回数を加算
		ManagerScript.adventurer_master_talk_count++;

		foreach( Transform a in AreaAdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		foreach( Transform a in AdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		managerobject.GetComponent<ManagerScript>().DataSaveAdventurerScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();

		au.PlayOneShot(button_push_sound);
	}
	/// <summary>
	/// Hides the tip and tweens the camera back over 0.5 seconds.
	/// </summary>
	public void ButtonMasterClosePush()
	{
		master_message_window.SetActive(false);
		iTween.MoveTo(maincamera.gameObject, iTween.Hash("position", ManagerScript.camera_pos, "time", 0.5f));
	}
	/// <summary>
	/// Click handler for a base member. It opens the hire window with the adventurer's name,
	/// allowed areas, ability stars and price, and moves the camera to them.
	/// </summary>
	public void SelectAdventurer(GameObject obj)
	{
		ButtonSelectAreaAdventurerClosePush();
		master_message_window.SetActive(false);
		int newselect_adventurer = int.Parse (obj.name.Substring(13));
		// Only a change of adventurer clears the chosen destination; clicking the same one again
		// keeps it.
		if ( select_adventurer != newselect_adventurer)
		{
			select_area = -1;
			if ( ManagerScript.setting_lang == 0 )
			{
				map_name.GetComponent<Text>().text = "↑行き先を選択";
			} else {
				map_name.GetComponent<Text>().text = "Please select \na destination.";
			}
			map_time.GetComponent<Text>().text = string.Empty;
			button_adventurer.GetComponent<Button>().interactable = false;
		}
		select_adventurer = newselect_adventurer;

		GameObject AdventurerMemberobj_adventurerid = AdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		maincamera.transform.position = AdventurerMemberobj_adventurerid.transform.position + ManagerScript.camera_pos;

		// 冒険者の属性表示位置を冒険者の上に表示する処理
		GameObject  select_adventurer_window_pos  = new GameObject("window_pos");
		select_adventurer_window_pos.transform.parent = AdventurerMemberobj_adventurerid.transform;
		select_adventurer_window_pos.transform.localPosition  = new Vector3( 0.0f, 5.0f, 0.0f );
		select_adventurer_window.transform.position = RectTransformUtility.WorldToScreenPoint(maincamera, select_adventurer_window_pos.transform.position);
		Destroy(select_adventurer_window_pos);

		if ( ManagerScript.setting_lang == 0 )
		{
			adventurer_name.GetComponent<Text>().text = adventurer_data[select_adventurer].name_ja;
		} else {
			adventurer_name.GetComponent<Text>().text = adventurer_data[select_adventurer].name_en;
		}
		for( int i = 0; i < maxarea; i++)
		{
			GameObject adventure_area_state = adventure_area_map.transform.FindChild("area_minimap_" + i.ToString()).gameObject;
			adventure_area_state.SetActive(adventurer_data[select_adventurer].possiblearea[i]);
		}
		foreach(Transform child in adventure_collectingability.transform)
		{
			child.gameObject.SetActive(false);
		}
		// Stars fill by ability threshold: 10 shows one star, 50 shows two, and 100 shows three.
		if (adventurer_data[select_adventurer].collectingability >= 0 )
		{
			adventure_collectingability.transform.FindChild("star0").gameObject.SetActive(true);
		}
		if (adventurer_data[select_adventurer].collectingability >= 50 )
		{
			adventure_collectingability.transform.FindChild("star1").gameObject.SetActive(true);
		}
		if (adventurer_data[select_adventurer].collectingability >= 100 )
		{
			adventure_collectingability.transform.FindChild("star2").gameObject.SetActive(true);
		}
		adventurer_coin.GetComponent<Text>().text = adventurer_data[select_adventurer].price.ToString();
		// Affordability is judged at selection time to colour the button and set
		// adventurer_go_area_flag. ButtonRequestPush checks coin again.
		if ( adventurer_data[select_adventurer].price <= ManagerScript.coin )
		{
			button_adventurer.GetComponent<Image>().color          = new Color32(255, 255, 255, 255);
			adventurer_coin.GetComponent<Text>().color = new Color32(85, 57, 45, 255);
			adventurer_go_area_flag = true;
		}
		else
		{
			button_adventurer.GetComponent<Image>().color          = new Color32(255, 255, 255, 48);
			adventurer_coin.GetComponent<Text>().color = new Color32(238, 57, 45, 255);
			adventurer_go_area_flag = false;
		}
		foreach( Transform a in AdventurerMember.transform )
		{
			if ( a.name != obj.name )
			{
				a.transform.FindChild("Select").gameObject.SetActive(false);
			}
		}
		foreach( Transform a in AreaAdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		obj.transform.FindChild("Select").gameObject.SetActive(true);
		select_adventurer_window.SetActive(true);
		master_message_window.SetActive(false);
		// アドベンチャラーが行ける地域
		foreach ( AreaData a in area_data)
		{
			GameObject map_point = map_point_layer.transform.FindChild("map_point_" + a.id).gameObject;
			map_point.SetActive(adventurer_data[select_adventurer].possiblearea[a.id]);
		}

		au.PlayOneShot(button_push_sound);
	}
	public void ButtonAdventurerPush()
	{
		if ( adventurer_go_area_flag )
		{
			ButtonSelectAdventurerClosePush();
		}
		au.PlayOneShot(button_push_sound);
	}
	/// <summary>
	/// select_area is assigned before the range check. The labels and the enabled button are
	/// updated only for ids 0 to maxarea-1.
	/// </summary>
	public void SelectMap(int id)
	{
		select_area = id;
		if ( select_area < 0 || select_area >= maxarea )
		{
			return;
		}
		if ( ManagerScript.setting_lang == 0 )
		{
			map_name.GetComponent<Text>().text = area_data[select_area].name_ja;
		} else {
			map_name.GetComponent<Text>().text = area_data[select_area].name_en;
		}
		GameObject map_point = map_point_layer.transform.FindChild("map_point_" + select_area).gameObject;
		string timestr = string.Empty;
		// Splits the trip seconds into fields: 1800 gives 0, 30, 0, formatted "00:30:00", and
		// 14400 gives "04:00:00".
		int workhour = area_data[select_area].time / 3600;
		int workminut = (area_data[select_area].time % 3600) / 60;
		int workscond = (area_data[select_area].time % 3600) % 60;
		timestr += String.Format("{0:00}", workhour );
		timestr += ":";
		timestr += String.Format("{0:00}", workminut );
		timestr += ":";
		timestr += String.Format("{0:00}", workscond );
		map_time.GetComponent<Text>().text = timestr;
		button_adventurer.GetComponent<Button>().interactable = true;
		au.PlayOneShot(button_push_sound);
	}
	/// <summary>
	/// Sends the selected adventurer to select_area. It returns early when either selection is -1
	/// or the price exceeds the coins.
	/// </summary>
	public void ButtonRequestPush()
	{
		if ( select_adventurer == -1 )
		{
			return;
		}
		if ( select_area == -1 )
		{
			return;
		}
		if ( adventurer_data[select_adventurer].price > ManagerScript.coin )
		{
			return;
		}
		// 作業を依頼した回数を加算
		ManagerScript.adventurer_request_count++;

		// 作業を依頼されたのでアドベンチャラーの状態を変更し各時刻を記録する。
		adventurer_data[select_adventurer].state = 2;
		adventurer_data[select_adventurer].starttime = DateTime.Now;
		// The return time is the request time plus the area's seconds; for the 600-second Arche
		// Lake trip, that is ten minutes later.
		adventurer_data[select_adventurer].gohometime = DateTime.Now.AddSeconds(area_data[select_area].time);
		adventurer_data[select_adventurer].nowarea_id = select_area;

		GameObject AdventurerMemberobj_adventurerid = AdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		AdventurerMemberobj_adventurerid.SetActive(false);


		GameObject AreaAdventurerMemberobj_adventurerid = AreaAdventurerMember.transform.FindChild("Adventurerobj" + select_adventurer).gameObject;
		// Faces forward while walking; AdventurerGohome later turns the member to -45 degrees.
		AreaAdventurerMemberobj_adventurerid.gameObject.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		AreaAdventurerMemberobj_adventurerid.SetActive(true);
		Animator adventurer_member_animator = AreaAdventurerMemberobj_adventurerid.GetComponent<Animator>();
		adventurer_member_animator.SetBool("idle", false);

		GameObject AreaAdventurerParameterobj_adventurerid = AreaAdventurerParameter.transform.FindChild("AdventurerParameter" + select_adventurer).gameObject;
		AreaAdventurerParameterobj_adventurerid.SetActive(true);
		GameObject AreaAdventurerParameterobj_adventurerid_GohomeTime = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeTime").gameObject;
		AreaAdventurerParameterobj_adventurerid_GohomeTime.GetComponent<Text>().text = adventurer_data[select_adventurer].gohometime.ToString("HH:mm:ss");
		AreaAdventurerParameterobj_adventurerid_GohomeTime.SetActive(true);
		GameObject AreaAdventurerParameterobj_adventurerid_Slider = AreaAdventurerParameterobj_adventurerid.transform.FindChild("Slider").gameObject;
		AreaAdventurerParameterobj_adventurerid_Slider.SetActive(true);
		GameObject AreaAdventurerParameterobj_adventurerid_GohomeBadge = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeBadge").gameObject;
		AreaAdventurerParameterobj_adventurerid_GohomeBadge.SetActive(false);

		// 冒険者の値段をコインから引いておく
		ManagerScript.coin = ManagerScript.coin - adventurer_data[select_adventurer].price;
		// 作業中の冒険者一覧に足しておく
		area_adventurer_sort.Add(select_adventurer);
		// Runs after every use of select_area, because closing the window resets it to -1.
		ButtonSelectAdventurerClosePush();
		select_adventurer = -1;

		au.PlayOneShot(button_push_sound);

		managerobject.GetComponent<ManagerScript>().DataSaveAdventurerScript();
		managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
	}
	/// <summary>
	/// Hides the hire window, resets destination text and the button, clears base highlights, and
	/// tweens the camera home over 0.5 seconds.
	/// </summary>
	public void ButtonSelectAdventurerClosePush()
	{
		select_adventurer_window.SetActive(false);
		select_area = -1;
		if ( ManagerScript.setting_lang == 0 )
		{
			map_name.GetComponent<Text>().text = "↑行き先を選択";
		} else {
			map_name.GetComponent<Text>().text = "Please select a destination.";
		}
		map_time.GetComponent<Text>().text = string.Empty;
		button_adventurer.GetComponent<Button>().interactable = false;
		foreach( Transform a in AdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		iTween.MoveTo(maincamera.gameObject, iTween.Hash("position", ManagerScript.camera_pos, "time", 0.5f));
	}
	public void ButtonSelectAreaAdventurerClosePush()
	{
		select_area_adventurer.SetActive(false);
	}
	public void ButtonClosePushSound()
	{
		au.PlayOneShot(button_cancel_sound);
	}
	/// <summary>
	/// If the item window is still open, the pickup is completed, so the adventurer returns to
	/// state 1 before the screen goes away. The highlights and popups are then hidden.
	/// </summary>
	private void OnDisable()
	{
		if (item_list_window.activeSelf)
		{
			ButtonItemgetPush();
		}
		foreach( Transform a in AreaAdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		foreach( Transform a in AdventurerMember.transform )
		{
			a.transform.FindChild("Select").gameObject.SetActive(false);
		}
		master_message_window.SetActive(false);
		select_adventurer_window.SetActive(false);
		select_area_adventurer.SetActive(false);
	}
	/// <summary>
	/// Rebuilds which scene objects are visible from the stored states: state 1 shows the base
	/// member, and states 2 and 3 show the field member with its parameter UI.
	/// </summary>
	public void ReturnRestart()
	{
		foreach (AdventurerData a in adventurer_data)
		{
			if ( a.state == 1)
			{
				AdventurerMember.transform.FindChild("Adventurerobj" + a.id.ToString()).gameObject.SetActive(true);
			}
			// 作業中及び作業終了通知の冒険者の状態
			if ( a.state == 2 || a.state == 3 )
			{
				GameObject AreaAdventurerMemberobj_adventurerid = AreaAdventurerMember.transform.FindChild("Adventurerobj" + a.id.ToString()).gameObject;
				AreaAdventurerMemberobj_adventurerid.SetActive(true);

				// キャラクターの名前等の表示位置の変更
				GameObject AreaAdventurerParameterobj_adventurerid = AreaAdventurerParameter.transform.FindChild("AdventurerParameter" + a.id).gameObject;
				GameObject AreaAdventurerParameterobj_adventurerid_GohomeTime = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeTime").gameObject;
				// Shows the stored return time as a 24-hour clock, for example "14:05:09".
				AreaAdventurerParameterobj_adventurerid_GohomeTime.GetComponent<Text>().text = adventurer_data[a.id].gohometime.ToString("HH:mm:ss");
				GameObject AreaAdventurerParameterobj_adventurerid_Slider = AreaAdventurerParameterobj_adventurerid.transform.FindChild("Slider").gameObject;
				GameObject AreaAdventurerParameterobj_adventurerid_GohomeBadge = AreaAdventurerParameterobj_adventurerid.transform.FindChild("GohomeBadge").gameObject;
				// もし既に時間が過ぎていたら状態を帰還中(作業終了)に変更しておく
				if ( DateTime.Now > a.gohometime )
				{
					a.setstate(3);
				}
				// An adventurer still out walks and shows the clock and slider; otherwise the
				// badge replaces them.
				if ( a.state == 2 )
				{
					Animator adventurer_member_animator = AreaAdventurerMemberobj_adventurerid.GetComponent<Animator>();
					adventurer_member_animator.SetBool("idle", false);
					AreaAdventurerParameterobj_adventurerid.SetActive(true);
					AreaAdventurerParameterobj_adventurerid_GohomeTime.SetActive(true);
					AreaAdventurerParameterobj_adventurerid_Slider.SetActive(true);
					AreaAdventurerParameterobj_adventurerid_GohomeBadge.SetActive(false);
				} else {
					AreaAdventurerParameterobj_adventurerid.SetActive(true);
					AreaAdventurerParameterobj_adventurerid_GohomeTime.SetActive(false);
					AreaAdventurerParameterobj_adventurerid_Slider.SetActive(false);
					AreaAdventurerParameterobj_adventurerid_GohomeBadge.SetActive(true);
				}
			}
		}
	}
}
