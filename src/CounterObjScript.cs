using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Like the adventurer object, this needs an EventSystem and a physics raycaster to receive clicks.
/// </summary>
public class CounterObjScript : MonoBehaviour, IPointerClickHandler {

	[System.Serializable] public class ClickEvent : UnityEvent<GameObject> {}

	//参照用GameObject
	public GameObject Home;

	//イベント
	[SerializeField]
	private ClickEvent clickHandler;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	//クリック
	public void OnPointerClick(PointerEventData eventData){

		//デリゲートを発火
		clickHandler.Invoke(this.gameObject);

		//ホームにこのオブジェクト情報を渡す

		// ホームスクリプト取得
		HomeScript HomeScript = Home.GetComponent<HomeScript>();
		// Home must hold HomeScript, otherwise the click event fires and then this line throws.
		HomeScript.SelectCounter(this.gameObject);

	}

}
