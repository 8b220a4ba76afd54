/*
 * Shows a discount offer with an original and a discounted store price, growing into view on open
 * and shrinking away before hiding on close. Prices are read again on every enable, and buying
 * goes through the same store as product 8.
 */
using UnityEngine;

using UnityEngine.UI;

public class DiscountPage : MonoBehaviour {

	[SerializeField] private Text OriginalPrice;
	[SerializeField] private Text DiscountPrice;

    private void OnEnable()
    {
        // Open's SetActive(true) triggers this, so prices are filled in before the grow animation
        // starts.
        SetPrices();
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        // Grows from zero to full scale; Close leaves the page at zero.
        this.transform.localScale = Vector3.one;
        iTween.ScaleFrom (this.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.75f, "easeType", iTween.EaseType.easeOutBack));
    }

    public void SetPrices()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.SetProductText(7, OriginalPrice, PluginManager.InAppPriceType.Normal);
            PluginManager.Instance.SetProductText(8, DiscountPrice, PluginManager.InAppPriceType.Normal);
        }
    }

	public void Close(){
		// Deactivate is named here as a string, so renaming that method stops the page from hiding
		// after the shrink.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.75f, "easeType", iTween.EaseType.easeInBack, "OnComplete", "Deactivate"));
	}

	public void Deactivate(){
		this.gameObject.SetActive (false);
	}

	public void PurchaseDiscount(){
        if (PluginManager.Instance)
        {
            // Buys product 8, the one whose price DiscountPrice shows.
            PluginManager.Instance.PurchaseProduct(8, PluginManager.InAppPriceType.Normal);
        }
    }
}
