// Stands in for NGUI 2.x (UIScrollBar): keeps its scroll value (0..1) and calls onChange when it changes. Nothing is
// drawn here.
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Scroll Bar")]
public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    [HideInInspector] [SerializeField] float mScroll = 0f;

    public OnScrollBarChange onChange;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mScroll == val) return;
            mScroll = val;
            if (onChange != null) onChange(this);
        }
    }
}
