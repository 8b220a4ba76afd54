// Stand-in for the phone's store, toast and analytics plug-ins: prices come from the scene; a purchase is never paid.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PluginManager : MonoBehaviour {
	public static PluginManager Instance;

	public enum InAppPriceType { Normal }

	/// <summary>Product id to the price text the store would show; filled by the scene.</summary>
	public Dictionary<int, string> Prices = new Dictionary<int, string> ();

	void Awake () {
		Instance = this;
	}

	public void SetProductText (int productId, Text text, InAppPriceType type) {
		text.text = Prices [productId];
	}

	public void PurchaseProduct (int productId, InAppPriceType type) {
		Debug.Log ("Store: product " + productId + " was not paid; nothing is granted");
	}

	public void ShowToast (string message) {
		Debug.Log ("Toast: " + message);
	}

	public void SetReachedPage (AnalyticsHandler_CaltaVo.Page page) {
		if (AnalyticsHandler_CaltaVo.Instance) {
			AnalyticsHandler_CaltaVo.Instance.SetReachedPage (page.ToString ());
		}
	}
}
