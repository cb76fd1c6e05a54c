// Stands in for NGUI 2.x (SpringPanel): springs its panel's transform toward target, a step each frame of the
// engine's clock (NGUI's spring lerp), moving the panel's clip range along so the view follows; once there it stops
// and calls onFinished.
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Internal/Spring Panel")]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    float mThreshold = 0f;

    void Update()
    {
        Transform trans = transform;
        if (mThreshold == 0f)
        {
            mThreshold = (target - trans.localPosition).magnitude * 0.005f;
            mThreshold = Math.Max(mThreshold, 0.00001f);
        }
        bool trigger = false;
        Vector3 before = trans.localPosition;
        Vector3 after = Vector3.Lerp(before, target, SpringLerp(strength, Time.deltaTime));
        if (mThreshold >= (after - target).magnitude)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        trans.localPosition = after;
        Shift(after - before);
        if (trigger && onFinished != null) onFinished();
    }

    // The panel's view moves with it.
    void Shift(Vector3 offset)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null) return;
        Vector4 cr = panel.clipRange;
        cr.x -= offset.x;
        cr.y -= offset.y;
        panel.clipRange = cr;
    }

    // NGUIMath.SpringLerp: the share of the way covered in deltaTime, a millisecond at a time.
    static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = (int)Math.Round(deltaTime * 1000f);
        float step = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
        return cumulative;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}
