/*
 * Shows the win panel that closes the Redouble mini game. Start places the panel, the button, the
 * win image and the total label at positions stored in RedoubleDB, then sizes the button's
 * collider from the button image. It adds a rotating light when the game data names one, and plays
 * a sound when effects are on. SetImgSizeAndPos must run before SetBtnSize, because it records the
 * button image's scale after MakePixelPerfect.
 */
using UnityEngine;

public class EndWin_pre : ViewBase
{
    public BoxCollider EndBtn;	//返回游戏的按钮
    public UISprite ImgEndBtn;	//返回游戏按钮的图片
    public UISprite ImgEndWin;	//返回游戏上方的Win图
    public UILabel LabAllScore;	//总数
    public UISprite EndLight;	//额外加个光特效

    public AudioClip BonusSound;			//打开界面时声音
    Vector2 m_winPos;	//表格中威武位置
    Vector2 m_endBtn;	//表格中返回游戏按钮位置
    Vector2 m_ImgEndWin;	//表格中返回游戏上方的Win图位置
    Vector2 m_allScorePos;	//表格中总数的位置
    Vector3 m_BtnImgSize;	//按钮大小
    /// <summary>
    /// Set only by InitLight; while true, Update rotates the light every frame.
    /// </summary>
    bool m_IfEndLight;//需要光效吗

    void Start()
    {
        safeUseDB();
        SetImgSizeAndPos();
        SetBtnSize();

        // An empty EndLight name means this game has no light, so the light object stays as the
        // prefab left it.
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight != string.Empty)
        {
            InitLight();

        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }

    }

    void Update()
    {
        if (m_IfEndLight)
        {
            // Spins the light about its own position around the z axis at 20 degrees per second.
            EndLight.transform.RotateAround(EndLight.transform.position, Vector3.forward, 20 * Time.deltaTime);

        }


    }

    void InitLight()
    {
        EndLight.gameObject.SetActive(true);
        m_IfEndLight = true;
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The light texture is read from the resource pack of the currently running mission.
        Texture2D t2d = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(EndLight, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight, t2d, "AllPngWH", string.Empty);
        EndLight.transform.localScale = new Vector3(820, 820, 0);

    }
    //两个都修改了尺寸，不能用makepixper
    void SetBtnSize()
    {
        // The collider takes the image's scale, so the clickable area matches the drawn button.
        EndBtn.size = m_BtnImgSize;
    }
    void SetImgSizeAndPos()
    {
        //从DB重获取位置信息
        m_winPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endWinPos;
        m_endBtn = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endBtnPos;
        m_ImgEndWin = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endInfoPos;
        m_allScorePos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endScorePos;


        this.transform.localPosition = new Vector3(m_winPos.x, m_winPos.y, this.transform.localPosition.z);
        EndBtn.transform.localPosition = new Vector3(m_endBtn.x, m_endBtn.y, EndBtn.transform.localPosition.z);
        ImgEndBtn.spriteName = "endBtn";
        ImgEndBtn.MakePixelPerfect();
        // Captured after MakePixelPerfect so it holds the sprite's real size for SetBtnSize.
        m_BtnImgSize = ImgEndBtn.transform.localScale;
        ImgEndWin.transform.localPosition = new Vector3(m_ImgEndWin.x, m_ImgEndWin.y, ImgEndWin.transform.localPosition.z);
        ImgEndWin.spriteName = "endWin";
        LabAllScore.transform.localPosition = new Vector3(m_allScorePos.x, m_allScorePos.y, LabAllScore.transform.localPosition.z);
        // Formatted with thousands separators, for example 1234567 as "1,234,567" under an English
        // culture.
        LabAllScore.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward.ToString("n0");


    }


}
