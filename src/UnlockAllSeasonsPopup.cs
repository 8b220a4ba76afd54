/*
 * Popup that scales in on open, shows the price of product 11 in its label, and requests that
 * product when purchase is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockAllSeasonsPopup : MonoBehaviour {

	[SerializeField]
	Text UnlockAllSeasonPriceText;

	public void Open()
	{
		this.gameObject.SetActive (true);
		iTween.ScaleFrom(this.gameObject,iTween.Hash("scale",Vector3.zero,"time",0.75f,"easeType",iTween.EaseType.easeOutBack));
		SetPrices();
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
	}

	void SetPrices()
	{
		// The price lookup and the purchase are both skipped when no PluginManager instance
		// exists, which leaves the label unchanged.
		if (PluginManager.Instance) {
			PluginManager.Instance.SetProductText (11, UnlockAllSeasonPriceText,PluginManager.InAppPriceType.Normal);
		}
	}

	public void PurchaseUnlockAllSeasons()
	{
		if (PluginManager.Instance) {
			PluginManager.Instance.PurchaseProduct(11,PluginManager.InAppPriceType.Normal);
		}
	}
}
