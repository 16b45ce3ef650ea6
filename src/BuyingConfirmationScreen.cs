/*
 * Fills a localized confirmation text. init must run first, because setItem and setPrice each
 * replace their placeholder in the label's current text.
 */
using UnityEngine;
using System;

public class BuyingConfirmationScreen : MonoBehaviour {
	
	UILabel label;

	public void init()
	{
		label = transform.FindChild("Titulo").GetComponent<UILabel>();
		label.text = Localization.Get("BUYING_CONFIRMATION_SCREEN_TEXT");
	}

	public void setItem(string item) {
	    label.text = label.text.Replace("[{item}]", item);
	}

	public void setPrice(string price) {
	    label.text = label.text.Replace("[{price}]", price);
	}
}
