using UnityEngine;

/// <summary>
/// A box for the three-choose-one game. SelectPic shows the box contents and SelectBox receives the
/// clicks.
/// </summary>
public class THreeSelectOneBox_pre : MonoBehaviour
{

    /// <summary>
    /// 显示盒子内容的图片
    /// </summary>
    public UISprite SelectPic;
    public UISprite NumPic;
    
    /// <summary>
    /// 透明盒子
    /// </summary>
    public BoxCollider SelectBox;
    /// <summary>
    /// Start is called just before any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
    }
    public void F_WaitServerRecv()
    {
    }
    public void F_ShowResult(bool isSelect,string SelNum)
    {
    }
}
