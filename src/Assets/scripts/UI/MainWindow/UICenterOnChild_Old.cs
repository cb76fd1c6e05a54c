/*
 * Each frame sets m_IfMove to whether the nearest parent draggable panel has an enabled
 * SpringPanel; it stays false when there is no such panel.
 */
using UnityEngine;

//旧版居中：在UICenterOnChild上记录面板是否正在移动(拖动后回弹居中)
public class UICenterOnChild_Old : UICenterOnChild
{
	public bool m_IfMove = false;

	void Update()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		SpringPanel spring = (drag != null) ? drag.GetComponent<SpringPanel>() : null;
		m_IfMove = (spring != null && spring.enabled);
	}
}
