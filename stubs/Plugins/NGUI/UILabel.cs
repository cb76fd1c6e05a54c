// Stands in for NGUI 2.x (UILabel): a widget showing its text in its font with an effect style; the text is what the
// start program's `screen` command prints.
using System;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Label")]
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    [HideInInspector] [SerializeField] UIFont mFont;
    [HideInInspector] [SerializeField] string mText = "";
    [HideInInspector] [SerializeField] Effect mEffectStyle = Effect.None;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    // The printed size in units of the font's size: as NGUI, (1, 1) without a font; with one, a line is 1 high and,
    // with no glyph data here, each character is taken as half as wide as it is high.
    public Vector2 relativeSize
    {
        get
        {
            if (mFont == null) return Vector2.one;
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * 0.5f, lines.Length);
        }
    }
}
