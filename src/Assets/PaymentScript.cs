/*
 * Buys a product whose id is a fixed prefix plus the lowercased enum name, so Coin1 ends in
 * "coin1". A paid result sends _callBack to the object named _objName with "1,<enum index>", for
 * example "1,5" for Gold2. A failed one shows message 60 in the error box.
 */
using UnityEngine;

public class PaymentScript : MonoBehaviour
{
    public enum GameProductIdentifier { TestPurchasedSuccess, Coin1, Coin2, Coin3, Gold1, Gold2, Gold3, Gold4, GiftPackage1 }

    private const string PRODUCT_PREFIX = "com.caltano.islandkingdom.";

    private static PaymentScript instance;

    void Awake()
    {
        instance = this;
    }

    public static PaymentScript identity()
    {
        return instance;
    }

    public void CallPayment(string _objName, string _callBack, GameProductIdentifier _product, string _payload)
    {
        AppStore.Purchase(PRODUCT_PREFIX + _product.ToString().ToLower(), (bool _paid) =>
        {
            if (_paid)
            {
                GameObject.Find(_objName).SendMessage(_callBack, string.Format("1,{0}", (int)_product));
            }
            else
            {
                MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(60));
            }
        });
    }
}
