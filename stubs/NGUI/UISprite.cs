// Stand-in for the NGUI UI plug-in: UISprite, a widget showing one named sprite of an atlas (spriteName, atlas).
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}
