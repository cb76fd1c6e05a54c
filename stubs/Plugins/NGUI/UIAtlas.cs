// Stands in for NGUI 2.x (UIAtlas): an atlas is its material and its list of named sprites (name and rectangle);
// the game looks sprites up by name, lists their names, adds sprites and swaps the material's texture.
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Atlas")]
public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    // An atlas always comes with its material, as the inspector's atlases do.
    [HideInInspector] [SerializeField] Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
    [HideInInspector] [SerializeField] List<Sprite> sprites = new List<Sprite>();

    public Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public List<Sprite> spriteList
    {
        get { return sprites; }
        set { sprites = value; }
    }

    // The sprite of that name, or null.
    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (Sprite s in sprites)
            if (s != null && !string.IsNullOrEmpty(s.name) && s.name == name) return s;
        return null;
    }

    // The names of all the sprites, in the atlas's order.
    public List<string> GetListOfSprites()
    {
        List<string> list = new List<string>();
        foreach (Sprite s in sprites)
            if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
        return list;
    }
}
