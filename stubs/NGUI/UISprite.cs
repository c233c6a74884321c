// Stand-in for NGUI's UISprite: holds the name of the sprite it shows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
}
