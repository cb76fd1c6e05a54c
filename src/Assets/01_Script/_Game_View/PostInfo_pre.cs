/*
 * Shows a tip label that persists across scene loads: F_ShowTip must run before Start copies the
 * text and starts the move tween, and MoveEnd destroys the object.
 */
using UnityEngine;

public class PostInfo_pre : ViewBase,TipsHandler 
{
    public UILabel PostInfo;
    public TweenPosition infoMoveAnim;

    private string m_Info = "jiaolongnihao";

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        safeUseDB();
        PostInfo.text = m_Info;
        infoMoveAnim.enabled = true;
    }

   public void F_ShowTip(string Parameter)
    {
        m_Info = Parameter;
    }

   void MoveEnd()
   {
       Destroy(gameObject);
   }

}
