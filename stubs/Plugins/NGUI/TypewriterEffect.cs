// Stands in for NGUI 2.x (TypewriterEffect): reveals its label's text a character at a time, charsPerSecond on the
// engine's clock (a pause four times as long after . ! ? and a line break), then removes itself. EndWrite, this
// game's own addition, shows the whole text at once.
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset = 0;
    float mNextChar = 0f;

    void Update()
    {
        if (!Capture()) return;
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time + 1e-4f)
            {
                charsPerSecond = Math.Max(1, charsPerSecond);
                float delay = 1f / charsPerSecond;
                char c = mText[mOffset];
                if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
                mNextChar = Time.time + delay;
                mLabel.text = mText.Substring(0, ++mOffset);
            }
        }
        else Destroy(this);
    }

    // The whole text, once, from the label on this object.
    bool Capture()
    {
        if (mLabel != null) return true;
        mLabel = GetComponent<UILabel>();
        if (mLabel == null) return false;
        mText = mLabel.text;
        return true;
    }

    public void EndWrite()
    {
        if (!Capture()) return;
        mOffset = mText.Length;
        mLabel.text = mText;
    }
}
