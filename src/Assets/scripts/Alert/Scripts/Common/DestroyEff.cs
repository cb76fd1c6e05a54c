/*
 * Schedules its own game object for destruction DestroyTime seconds after Start.
 */
using UnityEngine;

//特效播放DestroyTime秒后删除自己
public class DestroyEff : MonoBehaviour
{
    public float DestroyTime = 2f;

    void Start()
    {
        Destroy(gameObject, DestroyTime);
    }
}
