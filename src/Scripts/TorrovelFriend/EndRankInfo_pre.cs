/*
 * Shows one row of the race ranking: the place, a medal for the top three, a scaled score, the
 * reward text, the nickname, a marker for the local player and an avatar. F_InitRankBox loads the
 * record by index and fills the row only if one is found. The avatar comes from the image cache or
 * from an asynchronous request, and Picture_Callback swaps it in when the response arrives.
 */
using UnityEngine;
using Facebook;

public class EndRankInfo_pre : ViewBase {
    public UISprite TopNumIconOther;
    public UISprite TopNumIcon;
    public UISprite HeadIcon;
    public GameObject SelfFlag;
    public UILabel Bonusnum;
    public UILabel NickName;
    public UILabel ScoreNum;
    public UILabel RankNum;

    public UIAtlas NorImgAtlas;

    private RaceDB.RankInfo m_Rank;

    private string m_Top1Str = "Top11";
    private string m_Top2Str = "Top22";
    private string m_Top3Str = "Top33";

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(index);
        if (m_Rank != null)
        {
            SetRankInfo();
        }
    }

    private void SetRankInfo()
    {
        // rank is a numeric string, and int.Parse throws if it is not. Places above 3 show only
        // the number plus a generic icon. Places 1 to 3 also get their own medal sprite.
        int i = int.Parse(m_Rank.rank);
        if (i > 3)
        {
            TopNumIcon.enabled = false;
            TopNumIconOther.enabled = true;
            RankNum.enabled = true;
            RankNum.text = m_Rank.rank;
        }
        else
        {
            TopNumIconOther.enabled = false;
            TopNumIcon.enabled = true;
            TopNumIcon.MakePixelPerfect();
            RankNum.enabled = true;
            RankNum.text = m_Rank.rank ;
            switch (i)
            {
                case 1:
                    TopNumIcon.spriteName = m_Top1Str;
                    break;
                case 2:
                    TopNumIcon.spriteName = m_Top2Str;
                    break;
                case 3:
                    TopNumIcon.spriteName = m_Top3Str;
                    break;
            }
        }


        // Integer division trims the points for display. For example, "1234567" shows as 123 when
        // IfBigNum is set and as 12345 otherwise, and n0 then adds group separators.
        long score = long.Parse(m_Rank.pts);
        if ( m_ControlMgr.m_PhoneHelper.IfBigNum )
        {
            score = score/ 10000;
        }else
        {
            score = score / 100;
        }
        ScoreNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10065), score.ToString("n0"));
        Bonusnum.text = m_Rank.reward;
        NickName.text = m_Rank.Nick ;

        if (m_Rank.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            SelfFlag.SetActive(true);
        }
        else
        {
            SelfFlag.SetActive(false);
        }

        // An FBID of "0" keeps the placeholder. Otherwise the cached picture is applied at 72
        // units, or the placeholder stays until the 128x128 request returns.
        if (m_Rank.FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_Rank.FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_Rank.FBID, "AllPngWH");
                HeadIcon.transform.localScale = new Vector3(72, 72, 1);
            }
            else
            {
                HeadIcon.atlas = NorImgAtlas;
                HeadIcon.spriteName = "RankNotPic";
                FB.API(FaceBookHelper.GetPictureURL(m_Rank.FBID, 128, 128), HttpMethod.GET, Picture_Callback);
            }
        }
        else
        {
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "RankNotPic";
        }
    }

    void Picture_Callback(FBResult result)
    {
        // On failure the placeholder stays and only the error is logged.
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_Rank.FBID, "AllPngWH", "FBHead");
        HeadIcon.transform.localScale = new Vector3(72, 72, 1);
        Debug.Log("头像加载完成");
    }
}
