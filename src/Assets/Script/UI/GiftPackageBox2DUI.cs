/*
 * Offers a one-time purchasable gift package and closes itself once the purchase succeeds; giftID
 * picks both the store product and the package recorded in the profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPackageBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;

    [Header("UI")]
    public Button btnBG;
    public Button btnClose;
    public Button btnBuy;

    [Header("State")]
    public int giftID = 0;

    public void Init()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnBG || _btn == btnClose)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false, giftID);
        }
        else if (_btn == btnBuy)
        {
            SoundController.Instance().PlayButtonSound();
            // The store result comes back by name to BuyGiftPackage_CallBack on this object. The
            // product id is GiftPackage1 offset by giftID.
            PaymentScript.identity().CallPayment(transform.name, "BuyGiftPackage_CallBack",
                PaymentScript.GameProductIdentifier.GiftPackage1 + giftID, string.Empty);
        }
    }

    public void BuyGiftPackage_CallBack(string _res)
    {
        string[] _resArr = _res.Split(',');
        // Only a first comma-separated field of 1 counts as success; any other value leaves the
        // box open.
        if (int.Parse(_resArr[0]) == 1)
        {
            StaticHelper.BuyGiftPackage(giftID);
            StaticHelper.SaveUserProfile_Locally(true);
            Show(false, giftID);
        }
    }

    public void CallShowFirstGiftPackageBox()
    {
        Show(true, 0);
    }

    public void Show(bool _show, int _giftID)
    {
        giftID = _giftID;
        // An already bought package is never shown, even when _show is true.
        ReviewBox2DUI.PopIn(tranSelf, tranChild, _show && !StaticHelper.IsBuyedGiftPackage(_giftID));
    }
}
