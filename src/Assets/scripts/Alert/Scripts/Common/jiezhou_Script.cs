/*
 * Activates every object in ActionEff when playAction is called; nothing here deactivates them.
 */
using UnityEngine;

//BigWin结束时的爆炸效果
public class jiezhou_Script : MonoBehaviour
{
    public GameObject[] ActionEff;

    public void playAction()
    {
        for (int i = 0; i < ActionEff.Length; i++)
        {
            ActionEff[i].SetActive(true);
        }
    }
}
