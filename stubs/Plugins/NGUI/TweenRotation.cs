// Stands in for NGUI 2.x (TweenRotation): tweens its object's local rotation from the Euler angles `from` to `to`
// (see UITweener), angle by angle, so a turn of 360 degrees or more turns the whole way.
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Rotation")]
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}
