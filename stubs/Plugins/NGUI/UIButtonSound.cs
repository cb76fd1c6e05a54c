// Stands in for NGUI 2.x (UIButtonSound): plays its clip (NGUITools.PlaySound) on its trigger: a click by default,
// or a press or a release.
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class UIButtonSound : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;

    void OnPress(bool isPressed)
    {
        if (enabled && (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease))
            NGUITools.PlaySound(audioClip, volume);
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) NGUITools.PlaySound(audioClip, volume);
    }
}
