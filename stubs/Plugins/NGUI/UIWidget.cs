// Stands in for NGUI 2.x (UIWidget): the base of labels and sprites; keeps color, alpha, depth and pivot. Nothing is
// drawn here, so marking a widget changed does nothing.
using UnityEngine;

[AddComponentMenu("NGUI/Internal/Widget")]
public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [HideInInspector] [SerializeField] Color mColor = Color.white;
    [HideInInspector] [SerializeField] Pivot mPivot = Pivot.Center;
    [HideInInspector] [SerializeField] int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    // NGUI rebuilds the draw call later; there is none here.
    public void MarkAsChangedLite() { }

    // NGUI sets the scale to the art's pixel size; the art is blank here, so the state stays as it is.
    public virtual void MakePixelPerfect() { }
}
