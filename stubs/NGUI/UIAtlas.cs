// Stand-in for the NGUI UI plug-in: UIAtlas, the sprite sheet a UISprite points at (the game only passes it around).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
