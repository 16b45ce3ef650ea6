// Stand-in for the NGUI UI plug-in: UILabel, the members the game calls (text, fontSize, alignment; colour and alpha from UIWidget).
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";

	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	/// <summary>
	/// The shown text; null is kept as an empty string.
	/// </summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
