/*
 * Loading spinner that rotates around z at -320 degrees per second. The angle keeps growing and is
 * passed to localEulerAngles unwrapped.
 */
using UnityEngine;

public class LoadingAnim_pre : ViewBase, AlertHandler
{
    private float m_NowRondY = 0;
    private int m_PlaySpeed = -320;

    private void Update()
    {
        m_NowRondY += m_PlaySpeed * Time.deltaTime;
        transform.localEulerAngles = new Vector3(0, 0, m_NowRondY);
    }

    #region AlertHandler接口实现

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }

    #endregion

}
