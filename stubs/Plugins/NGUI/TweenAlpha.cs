// Stands in for NGUI 2.x (TweenAlpha): tweens the alpha of its object's panel, or else of the first widget on it or
// below it, from `from` to `to` (see UITweener).
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Alpha")]
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float alpha = Mathf.Lerp(from, to, factor);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = alpha;
            return;
        }
        UIWidget widget = GetComponentInChildren<UIWidget>();
        if (widget != null) widget.alpha = alpha;
    }
}
