// Stands in for NGUI 2.x (UISprite): a widget showing the sprite of that name from its atlas; the name is what the
// start program's `screen` command prints.
using UnityEngine;

[AddComponentMenu("NGUI/UI/Sprite")]
public class UISprite : UIWidget
{
    [HideInInspector] [SerializeField] UIAtlas mAtlas;
    [HideInInspector] [SerializeField] string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
