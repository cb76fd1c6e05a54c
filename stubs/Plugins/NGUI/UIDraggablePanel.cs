// Stands in for NGUI 2.x (UIDraggablePanel): the scrollable panel; keeps its vertical scroll bar, the axes it moves
// along (scale) and the onDragFinished callback. No finger drags it here, so it never calls onDragFinished itself;
// it is moved by SpringPanel (e.g. from UICenterOnChild).
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Draggable Panel")]
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}
