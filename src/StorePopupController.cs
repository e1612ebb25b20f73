/*
 * Store popup that, on Awake, fills a title and price text for each of six gem products from
 * IAPManager. It forwards purchase buttons to IAPManager by product id and can swap itself for the
 * exchange popup.
 */
#pragma warning disable 
using UnityEngine;
using UnityEngine.UI;

public class StorePopupController : MonoBehaviour
{
    public Text BlueHeader;
    public Text BluePrice;
    public Text RedHeader;
    public Text RedPrice;
    public Text GreenHeader;
    public Text GreenPrice;
    public Text PinkHeader;
    public Text PinkPrice;
    public Text YellowHeader;
    public Text YellowPrice;
    public Text PurpleHeader;
    public Text PurplePrice;
    public GameObject Exchange;

    void Awake()
    {
        // Titles are cut before their first "(" and kept whole when there is none, e.g. "Pack
        // (Extra)" becomes "Pack " with the trailing space kept.
        string str = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedTitle;
        BlueHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        // The price is the product's localized price string as given.
        BluePrice.text = IAPManager.Instance.GetProductWithId(Gems.BLUE_GEM).metadata.localizedPriceString;

        // The same title and price steps repeat for the remaining five products.
        str = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedTitle;
        RedHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        RedPrice.text = IAPManager.Instance.GetProductWithId(Gems.RED_GEM).metadata.localizedPriceString;

        str = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedTitle;
        GreenHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        GreenPrice.text = IAPManager.Instance.GetProductWithId(Gems.GREEN_GEM).metadata.localizedPriceString;

        str = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedTitle;
        PinkHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        PinkPrice.text = IAPManager.Instance.GetProductWithId(Gems.PINK_GEM).metadata.localizedPriceString;

        str = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedTitle;
        YellowHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        YellowPrice.text = IAPManager.Instance.GetProductWithId(Gems.YELLOW_GEM).metadata.localizedPriceString;

        str = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedTitle;
        PurpleHeader.text = str.IndexOf("(") == -1 ? str : str.Substring(0, str.IndexOf("("));
        PurplePrice.text = IAPManager.Instance.GetProductWithId(Gems.PURPLE_GEM).metadata.localizedPriceString;
    }


    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    public void BuyAttempt(string id)
    {
        // The id is passed to IAPManager unchanged.
        IAPManager.Instance.OnPurchaseClicked(id);
    }

    public void GoExchange()
    {
        // The exchange popup is spawned before this one is destroyed, so the two swap in one call.
        Instantiate(Exchange);
        DisposePopup();
    }
}
