/*
 * Builds one inbox news card whose background and collider grow with the text and an optional link
 * button. F_InitInfo reads the record by index, and V_BoxH reports the resulting height.
 */
using UnityEngine;

public class InBoxListBox_pre : ViewBase
{
    public UILabel Title;
    public UILabel Info;
    public Transform Img_BackGround;
    public BoxCollider BoxSize;

    //补充
    public GameObject UrlBtn;
    public UILabel BtnLab;

    private SettingDB.NewInfo m_info;
    private float m_boxH = 150.0f;
    private int m_InfoFontSize = 32;

	// Use this for initialization
	void Start () {

	}

    public void F_InitInfo( int index )
    {
        safeUseDB();
        m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(index);
        if (m_info != null)
        {
            Title.text = m_info.title;
            Info.text = m_info.info;
            // Adds 32 for each unit of label height beyond the first; for example, a
            // relativeSize.y of 4 gives 150 + 96 = 246. m_boxH is never reset, so a second call
            // adds onto the first.
            m_boxH += (Info.relativeSize.y - 1) * m_InfoFontSize;
            if (m_info.HasBtn)
            {
                // Places the button at the text's lower edge, then reserves 150 more for it. The
                // collider gets twice the final height.
                UrlBtn.transform.localPosition = new Vector3(0, -m_boxH, -1);
                BtnLab.text = m_info.BtnName;
                UrlBtn.SetActive(true);
                m_boxH += 150.0f;
            }

            Img_BackGround.localScale = new Vector3(Img_BackGround.localScale.x, m_boxH, Img_BackGround.localScale.z);
            BoxSize.size = new Vector3(Img_BackGround.localScale.x, 2 * m_boxH, Img_BackGround.localScale.z);
        }
    }

    public float V_BoxH
    {
        get
        {
            return Img_BackGround.localScale.y;
        }
    }

    private void ClickUrlBtn()
    {
        Application.OpenURL(m_info.Url);
    }
}
