// Stands in for NGUI 2.x (UIPanel): the panel that holds widgets; keeps its clipping rectangle (center x, y and size
// z, w, moved along when a SpringPanel scrolls it) and its alpha. Nothing is drawn here.
using UnityEngine;

[AddComponentMenu("NGUI/UI/Panel")]
public class UIPanel : MonoBehaviour
{
    [HideInInspector] [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);
    [HideInInspector] [SerializeField] float mAlpha = 1f;

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
