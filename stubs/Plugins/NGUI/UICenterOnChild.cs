// Stands in for NGUI 2.x (UICenterOnChild), as this game's copy extends it: it sits on the object holding the items
// of a draggable panel (found among its parents) and centers the panel's view on one item by springing the panel
// (SpringPanel). On enable it centers on the item closest to the view's center, as NGUI does; F_SetShowGroupIndex, the
// game's own addition, centers on the item of that group number (named "..._<index>", as the game names its groups;
// else the index-th child), at once when asked, else with the spring. centeredObject is the item last centered on.
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center On Child")]
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    UIDraggablePanel mDrag;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void OnEnable() { Recenter(); }

    public void F_SetShowGroupIndex(int index, bool immediately)
    {
        Transform item = GroupItem(index);
        if (item == null || !FindPanel()) return;
        CenterOn(item, immediately);
    }

    // The group's item: the last child named "..._<index>" (a group being replaced is still there until the frame ends).
    Transform GroupItem(int index)
    {
        Transform trans = transform;
        for (int i = trans.childCount - 1; i >= 0; --i)
        {
            Transform t = trans.GetChild(i);
            if (t.name.EndsWith("_" + index)) return t;
        }
        return index >= 0 && index < trans.childCount ? trans.GetChild(index) : null;
    }

    /// <summary>
    /// Unlike NGUI, this stub never hooks the panel's onDragFinished, so ending a drag does not
    /// recenter. Only OnEnable and F_SetShowGroupIndex center the view.
    /// </summary>
    bool FindPanel()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work");
                enabled = false;
                return false;
            }
        }
        return mDrag.panel != null;
    }

    // The panel's view center, in world space.
    Vector3 ViewCenter()
    {
        Vector4 clip = mDrag.panel.clipRange;
        Transform dt = mDrag.transform;
        Vector3 center = dt.localPosition;
        center.x += clip.x;
        center.y += clip.y;
        return dt.parent != null ? dt.parent.TransformPoint(center) : center;
    }

    void Recenter()
    {
        if (!FindPanel()) return;
        Vector3 center = ViewCenter();
        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            Vector3 d = t.position - center;
            float sqrDist = d.x * d.x + d.y * d.y + d.z * d.z;
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }
        if (closest != null) CenterOn(closest, false);
    }

    void CenterOn(Transform item, bool immediately)
    {
        mCenteredObject = item.gameObject;
        Transform dt = mDrag.transform;
        Vector3 offset = dt.InverseTransformPoint(item.position) - dt.InverseTransformPoint(ViewCenter());
        if (mDrag.scale.x == 0f) offset.x = 0f;
        if (mDrag.scale.y == 0f) offset.y = 0f;
        if (mDrag.scale.z == 0f) offset.z = 0f;
        Vector3 target = dt.localPosition - offset;
        if (!immediately)
        {
            SpringPanel.Begin(mDrag.gameObject, target, springStrength).onFinished = onFinished;
            return;
        }
        SpringPanel sp = mDrag.GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        Vector3 before = dt.localPosition;
        dt.localPosition = target;
        UIPanel panel = mDrag.panel;
        Vector4 cr = panel.clipRange;
        cr.x -= target.x - before.x;
        cr.y -= target.y - before.y;
        panel.clipRange = cr;
        if (onFinished != null) onFinished();
    }
}
