// Stands in for NGUI 2.x (UIDragPanelContents): marks an item inside a draggable panel (found among its parents at
// Start when not set). Drags would go to that panel; no finger drags here, so a tap does nothing more.
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }
}
