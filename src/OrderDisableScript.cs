using UnityEngine;

public class OrderDisableScript : MonoBehaviour
{
    public GameObject managerobject;

    private OrderScript orderscript;

    // Start is called before the first frame update
    void Start()
    {
        orderscript = managerobject.GetComponent<OrderScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Depends on Start having set orderscript; disabling before the first frame would call through
    /// null.
    /// </summary>
    private void OnDisable()
    {
        orderscript.order_inactive();
    }
}
