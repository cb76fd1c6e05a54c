/*
 * Restarts every tween in AnimTweens from its beginning on each PlayAnim call, so the effect can
 * replay any number of times.
 */
using UnityEngine;

//中奖数字的父节点：中等奖(5~10倍)和ReSpinNew结算时播放数字放大动画
public class WinNumFather_pre : MonoBehaviour
{
    public UITweener[] AnimTweens;

    public void PlayAnim()
    {
        for (int i = 0; i < AnimTweens.Length; i++)
        {
            AnimTweens[i].Reset();
            AnimTweens[i].Play(true);
        }
    }
}
