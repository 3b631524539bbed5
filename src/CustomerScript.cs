/*
 * Moves a customer from a floor-specific spawn point through numbered route points to an exit, and
 * may buy the item on a counter it passes. Start reads the floor name from
 * HomeScript.extension_data at extension_lv and finds the spawn, route and end objects by path.
 * Update either counts down a pause or walks forward, while OnTriggerEnter turns the customer at
 * each point and handles counters. A sale changes shared static totals in ManagerScript and
 * counter state in HomeScript, then plays a coin effect.
 */
using UnityEngine;

public class CustomerScript : MonoBehaviour {

	//GameObjects
	public GameObject managerobject;
	public GameObject customer_start;
	public GameObject customer_route;
	public GameObject customer_end;

	//参照していいよ
	public Transform lookat;//向く先

	//パラメータ
	public float speed;
	public int route_id;
	public float counter_time;
	public int want;

	//GameObjects
	public GameObject text_coin;
	public GameObject text_coin_icon;

	void Start () {

		//お客さん共通パラメータを設定
		speed = 1.5f;
		route_id = 0;

		//床固有のお客さんのスポーン、出口の座標
		string floor_name = HomeScript.extension_data[HomeScript.extension_lv].floor_obj_name;
		GameObject customer_p = GameObject.Find("customer_p");
		customer_start = customer_p.transform.FindChild(floor_name + "/customer_start").gameObject;
		customer_route = customer_p.transform.FindChild(floor_name + "/customer_route").gameObject;
		customer_end = customer_p.transform.FindChild(floor_name + "/customer_end").gameObject;

		//コイン座標
		text_coin = GameObject.Find("text_coin");
		text_coin_icon = GameObject.Find("icon_coin");

		//スポーン地点へ移動
		this.transform.position = customer_start.transform.position;

		//初めの視線を求め、ソコへ身体を向け視線を維持
		lookat = customer_route.transform.FindChild("customer_point" + route_id.ToString()).transform;
		this.transform.LookAt(lookat);

		//ManagerObject取得
		managerobject = GameObject.Find("ManagerObject");
	}
	
	/// <summary>
	/// While counter_time is above zero the customer stands still. When it reaches zero, the
	/// customer turns back from the counter toward the saved route target, and walking resumes on
	/// the next frame.
	/// </summary>
	void Update () {

		//時間が残っていれば待機
		if(counter_time > 0){
			counter_time -= Time.deltaTime;
			if(counter_time <= 0){
				//視線を戻す
				this.transform.LookAt(lookat);
			}
		}
		//時間がなければ移動
		else{

			//正面へ前進
			this.transform.position += this.transform.forward * speed * Time.deltaTime;

		}

	}

	//お迎えポイント判定
	void OnTriggerEnter(Collider other) {

		//お迎えポイント
		if(other.gameObject.tag == "customer_point"){
			//次の視線を求め向ける
			route_id++;
			// Route points must be named customer_point0 upward with no gaps. With 3 children, the
			// third point hit makes route_id 3, so the customer heads for customer_end.
			if(customer_route.transform.childCount > route_id){
				lookat = customer_route.transform.FindChild("customer_point" + route_id.ToString()).transform;
			}else{
				//一本道が終わればゴール目指して駆け抜ける
				lookat = customer_end.transform;
			}
			//視線を吸い寄せられる感じにする
			this.transform.LookAt(lookat);
		}

		//ゴールポイント
		if(other.name == "customer_end"){
			//消えるよ
			speed = 0;
			// Either exit trigger removes the customer.
			Destroy(this.gameObject);
		}

		//ゴールポイント
		if(other.name == "customer_close"){
			//消えるよ
			speed = 0;
			Destroy(this.gameObject);
		}

		//カウンターヒット地点
		if(other.gameObject.tag == "CustomerHit"){
			Transform counter = other.transform.parent.transform;
			// Characters 7 and 8 of the counter's name must be digits giving its index into
			// counter_data, or int.Parse throws.
			int counter_id = int.Parse(counter.name.Substring(7, 2));
			//対応するカウンターの状態がワクワク中ならアイテム奪っていけ
			if(HomeScript.counter_data[counter_id].item_id != -1 && HomeScript.counter_data[counter_id].state == 2){
			int item_id = HomeScript.counter_data[counter_id].item_id;
			// A counter is only visited when it holds an item and is in state 2. Random.Range(0,
			// 101) yields 0 to 100, so want 50 and popularity 80 give roughly a 0.5 × 0.8 chance
			// of buying.
			counter_time = 0.5f;

			//対象カウンターへ身体を向ける
			this.transform.LookAt(other.transform.parent);
			
				//購入反応
				if(Random.Range(0, 101) < want && Random.Range(0, 101) < ManagerScript.item_data[item_id].popularity){

					//フェイム加算前の値を記録
					int fame_before = ManagerScript.fame;

					//売上UP
					ManagerScript.coin += ManagerScript.item_data[item_id].price;
					//フェイムUP
					ManagerScript.fame += ManagerScript.item_data[item_id].fame;
					// Fame is capped at maxfame, so if fame was already at the cap, fame_before
					// matches and the fame effect is skipped.
					if(ManagerScript.fame > ManagerScript.maxfame){ ManagerScript.fame = ManagerScript.maxfame; }

					//販売数をカウント
					ManagerScript.item_total_sold_count++;
					ManagerScript.item_shop_sold_count++;
					//総売上金額もカウント
					ManagerScript.item_total_sold_coin += ManagerScript.item_data[item_id].price;


					//カウンターのアイテムを消す
					GameObject counter_item_obj = counter.transform.FindChild("Item").transform.GetChild(0).gameObject;
					// Removes the first child under the counter's Item node.
					Destroy(counter_item_obj);
					//アイテムIDのリセット
					HomeScript.counter_data[counter_id].item_id = -1;
					//カウンター状態を戻す
					HomeScript.counter_data[counter_id].state = 1;

					//プレイヤーにアイテム購入した事を画面で見せる
					GameObject Coin = Instantiate(Resources.Load("Other/coin",typeof(GameObject))) as GameObject;
					Coin.transform.parent = transform.parent.transform;
					Coin.name = "coin";
					Coin.transform.localPosition = this.transform.position + new Vector3(0.0f, 1.0f, 0.0f);
					iTween.MoveAdd(Coin, iTween.Hash("y", 1.5f, "time",1.0f, "isLocal", true));
					iTween.RotateTo(Coin, iTween.Hash("y", -1280, "time",1.0f));
					// The coin is destroyed after the same 1 second its tweens run.
					Destroy(Coin,1.0f);

					//PerformanceCoinを実行
					managerobject.GetComponent<ManagerScript>().coin_add_performance();

					//フェイムが上がったか？
					if(fame_before != ManagerScript.fame){
						//PerformanceCoinを実行
						managerobject.GetComponent<ManagerScript>().fame_add_performance();
					}

				}

			}

		}
	}
}
