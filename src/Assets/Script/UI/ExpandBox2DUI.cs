/*
 * Shows a pay-to-unlock popup for the currently selected floor box. Show fills in the cost icon
 * and amount and replays a pop-in animation. The expand button runs Expand, which checks the
 * selection, charges coins or gems through StaticHelper and then unlocks the box; the popup closes
 * only when that whole chain reports success, while the close button just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpandBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;

    [Header("UI")]
    public Button btnExpand;
    public Button btnClose;
    public Image imgCost;
    public MainFont txtCost;

    [Header("Setting")]
    public ResourceType expandResType = ResourceType.Coins;
    public int expandCost = 500;

    public void Init()
    {
        tranSelf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any button passed in is first recorded as selected with GameManager; buttons other than
    /// these two do nothing after that.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnExpand)
        {
            SoundController.Instance().PlayButtonSound();
            // A failed expand leaves the popup open, so the price stays visible behind any error
            // message.
            if (Expand())
            {
                Show(false);
            }
        }
        else if (_btn == btnClose)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
        }
    }

    public void Show(bool _show)
    {
        tranSelf.gameObject.SetActive(_show);
        if (_show)
        {
            imgCost.sprite = IconLoader.GetResourceTypeIcon(expandResType);
            txtCost.SetText(string.Format("x{0}", expandCost));

            // Stopping any running tween before resetting the scale keeps a quick reopen from
            // fighting a half-finished animation; the child grows from 0.9 to full size over 0.1
            // seconds.
            LeanTween.pause(tranChild.gameObject);
            LeanTween.cancel(tranChild.gameObject);
            tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
        }
    }

    private bool Expand()
    {
        FloorBox floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        // Nothing is charged when no box is selected or the selected box is not locked.
        if (floorBox == null || !floorBox.IsLocked())
        {
            return false;
        }

        // Resource types other than coins and gems match no case, so they fall through without a
        // charge.
        switch (expandResType)
        {
            case ResourceType.Coins:
                if (!StaticHelper.UserProfileValue_UseCoin(expandCost))
                {
                    MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                    return false;
                }
                break;
            case ResourceType.Gems:
                if (!StaticHelper.UserProfileValue_UseGem(expandCost))
                {
                    MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                    return false;
                }
                break;
        }

        // The result of UnLock becomes the result of the whole expand.
        UnityAnalyticsManager.UserBuyDataEvent("ExpandFloor");
        return floorBox.UnLock();
    }
}
