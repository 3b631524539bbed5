using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Clicks reach this only through the EventSystem, so the scene needs a physics raycaster on the
/// camera and a collider on this object.
/// </summary>
public class AreaAdventurerObjScript : MonoBehaviour, IPointerClickHandler {

	[System.Serializable] public class ClickEvent : UnityEvent<GameObject> {}

	//参照用GameObject
	public GameObject Adventurer;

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

		//対象の冒険者にこのオブジェクト情報を渡す

		// アドベンチャラースクリプト取得
		AdventurerScript AdventurerScript = Adventurer.GetComponent<AdventurerScript>();
		// Adventurer must be assigned and carry AdventurerScript, or this throws after the click
		// event has already fired.
		AdventurerScript.SelectAreaAdventurer(this.gameObject);

	}

}
