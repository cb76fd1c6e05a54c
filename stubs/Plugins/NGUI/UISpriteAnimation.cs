// Stands in for NGUI 2.x (UISpriteAnimation): at Start it lists its sprite's atlas's sprites whose names start with
// namePrefix (sorted), then shows the next of them every 1/framesPerSecond seconds of the engine's clock, looping
// or stopping after the last one.
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Sprite Animation")]
public class UISpriteAnimation : MonoBehaviour
{
    [HideInInspector] [SerializeField] int mFPS = 30;
    [HideInInspector] [SerializeField] string mPrefix = "";
    [HideInInspector] [SerializeField] bool mLoop = true;

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;
    readonly List<string> mSpriteNames = new List<string>();

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (!mActive || mSpriteNames.Count <= 1 || mFPS <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        if (rate < mDelta + 1e-5f)
        {
            mDelta = rate > 0f ? mDelta - rate : 0f;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = mLoop;
            }
            if (mActive)
            {
                mSprite.spriteName = mSpriteNames[mIndex];
                mSprite.MakePixelPerfect();
            }
        }
    }

    void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UIAtlas.Sprite sprite in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix)) mSpriteNames.Add(sprite.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }
}
