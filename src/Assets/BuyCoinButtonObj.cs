/*
 * One buy button in the coin shop: Init keeps the order id and resource type and shows the type's
 * icon, the amount as "x{count}" and the price text as given. A click on btnBuy passes this object
 * to the actor info box's ClickBuyCoinButton, which can read back the order id and type through
 * the getters.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinButtonObj : MonoBehaviour
{
    public Button btnBuy;
    public Image imgIcon;
    public MainFont txtCount;
    public MainFont txtDollar;

    [Header("State")]
    public int orderID;
    public ResourceType resourceType;

    public void Init(int _orderID, ResourceType _resType, int _count, string _dollar)
    {
        orderID = _orderID;
        resourceType = _resType;

        imgIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);
        txtCount.SetText(string.Format("x{0}", _count));
        txtDollar.SetText(_dollar);
    }

    public void ButtonClick(Button _btn)
    {
        // The handler takes the clicked button, so any button other than btnBuy does nothing.
        if (_btn == btnBuy)
        {
            MainGame2DUI.Instance().GetActorInforBox().ClickBuyCoinButton(this);
        }
    }

    public Button GetButton()
    {
        return btnBuy;
    }

    public ResourceType GetResourceType()
    {
        return resourceType;
    }

    public int GetOrderID()
    {
        return orderID;
    }
}
