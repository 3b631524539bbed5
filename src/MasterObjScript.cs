/*
 * Handles a pointer click on this object by raising the Inspector-wired click event with this
 * object, then passing the object to SelectMaster on the Adventurer's AdventurerScript.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MasterObjScript : MonoBehaviour, IPointerClickHandler
{
    public GameObject Adventurer;

    [System.Serializable]
    public class ClickEvent : UnityEvent<GameObject>
    {
    }

    [SerializeField]
    private ClickEvent clickHandler;

    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        clickHandler.Invoke(this.gameObject);
        // The Adventurer reference must be assigned and carry an AdventurerScript component; it is
        // looked up again on every click.
        AdventurerScript Advtscript = Adventurer.GetComponent<AdventurerScript>();
        Advtscript.SelectMaster(this.gameObject);
    }


}
