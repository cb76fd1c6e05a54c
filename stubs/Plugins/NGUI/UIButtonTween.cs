// Stands in for NGUI 2.x (UIButtonTween): a tap on its object plays the tweens on tweenTarget (its own object when
// unset): forward, in reverse, or toggled from where they are. A target that is off is switched on first when
// ifDisabledOnPlay is EnableThenPlay, and switched off again once its tweens have finished in the direction that
// disableWhenFinished names.
using AnimationOrTween;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Tween")]
public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

    UITweener[] mTweens;

    void OnClick()
    {
        if (enabled) Play(true);
    }

    void Update()
    {
        if (disableWhenFinished == DisableCondition.DoNotDisable || mTweens == null) return;
        bool properDirection = true;
        foreach (UITweener tw in mTweens)
        {
            if (tw.enabled) return;
            if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
        }
        if (properDirection) NGUITools.SetActive(tweenTarget, false);
        mTweens = null;
    }

    public void Play(bool forward)
    {
        GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }
        mTweens = go.GetComponents<UITweener>();
        if (playDirection == Direction.Reverse) forward = !forward;
        foreach (UITweener tw in mTweens)
        {
            if (playDirection == Direction.Toggle) tw.Toggle();
            else tw.Play(forward);
        }
    }
}
