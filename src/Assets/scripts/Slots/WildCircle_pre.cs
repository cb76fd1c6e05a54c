/*
 * Stops the spinning sprite animation and shows the landed multiplier as "x" plus the given text,
 * for example "x3".
 */
using UnityEngine;

//wild上的转圈动画(wildMul70 "位置_倍数")：停下时显示落到的倍数
public class WildCircle_pre : MonoBehaviour
{
    public UISpriteAnimation CircleAnim;
    public UILabel MarkLab;

    public void StopCircleAnim(string DestroyMark)
    {
        CircleAnim.enabled = false;
        MarkLab.text = "x" + DestroyMark;
        MarkLab.gameObject.SetActive(true);
    }
}
