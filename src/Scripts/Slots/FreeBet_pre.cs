/*
 * Shows the multiplier result after a spin. The presentation is chosen from the string V_Mulitiply
 * and the multiplier enum in V_FreeBet. F_ShowAlert loads the mission's sound, lights the matching
 * effect objects, sets the labels or the multiplier image, and starts the sound. For "0" and "2"
 * it also spawns three icon animations and starts a 2 second timer; when the timer expires, Update
 * calls StartMainAnim. Update also drives two more countdowns and the frame animation. A finished
 * countdown or animation leads to OnClickClose, which stops the sound, reports Cancel and removes
 * resources tagged "FreeBet", the tag every atlas change here uses.
 */
using UnityEngine;

public class FreeBet_pre : ViewBase, AlertHandler
{
    public GameObject EffListsFather;
    public GameObject Father;//做标记用预设体
    public GameObject FatherValue;
    public GameObject IconAdnimWormAnim;
    public GameObject[] EffLists;
    public GameObject[] EffMaxLists;
    public GameObject[] EffMaxLists2;
    public GameObject[] EffMaxLists3;
    public GameObject[] EffMaxLists4;
    public UISprite ImgFreeBetMain;
    public UISprite ImgFreeBetMain2;
    public UIAtlas FreeBetAtlas;
    public UISprite ImgFreeBet;
    public UILabel StartLab;
    public UILabel EndLab;
    public TweenPosition MidPos;
    public TweenScale MidScale;
    public TweenScale RightScale;
    private int m_AnimMaxCount = 16;
    private bool m_PlayAnim;
    private int m_AnimCount;//动画播放间隔
    private AnimHandle m_FreeBetAnim = new AnimHandle();
    private AudioClip m_FreeBet;
    private AudioSource m_EffSource;
    private int m_AnimPlayMaxCount = 2;
    private int m_AnimPlayCount;
    private float m_EffTimeSound0 = 2f;
    private float m_EffTimeSound1 = 5f;
    private float m_EffTimeSound2 = 4f;
    private bool m_IfEffSound0;
    private float m_EffTimeSoundGo0;
    private bool m_IfEffSound1;
    private float m_EffTimeSoundGo1;
    private bool m_IfEffSound2;
    private float m_EffTimeSoundGo2;
    public GameObject NewEff;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();

        // The clip must be resolved before any branch calls PlayEff. If the mission pack has no
        // "Mulitiply" clip, m_FreeBet is left unchanged.
        initSoundEff();

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "0" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "2")
        {
            this.Init();
            this.PlayEff();
            m_IfEffSound0 = true;
            // For "0" and "2", the icon at index 0 picks the animation index: 8 when it holds 8,
            // and 9 otherwise. StartMainAnim later chooses EffLists by the same test.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(0) == 8)
            {
                // One animation object is spawned on each of icon positions 0 to 2, taken from the
                // reward config.
                for (int i = 0; i < 3; i++)
                {
                    Vector3 pos = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
                    this.CreatePositionBonusSonWormAnim(pos, 8);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    Vector3 pos = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
                    this.CreatePositionBonusSonWormAnim(pos, 9);
                }
            }
            
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "1")
        {//未中奖
            this.Init();
            EffLists[2].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "3")//中了MAX
        {
            this.Init();
            EffLists[5].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            // Values "3" to "8" all move FatherValue to the same fixed offset. Values "4" to "8"
            // also light one object through Init2 to Init5 and shorten m_EffTimeSound2 to 3
            // seconds.
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "4")
        {
            this.Init2(0);
            EffLists[6].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
            m_EffTimeSound2 = 3f;
            // "4" dims the background to 0.8, while "5" to "8" clear it to 0.
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "5")
        {
            this.Init2(1);
            EffLists[7].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
            m_EffTimeSound2 = 3f;
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "6")
        {
            this.Init3(0);
            EffLists[8].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
            m_EffTimeSound2 = 3f;
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "7")
        {
            this.Init4(0);
            EffLists[9].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
            m_EffTimeSound2 = 3f;
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "8")
        {
            this.Init5(0);
            EffLists[10].SetActive(true);
            this.PlayEff();
            Father.SetActive(true);
            FatherValue.transform.localPosition = new Vector3(0f, 1250f, 0f);
            ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
            m_EffTimeSound2 = 3f;
        }
        else//SMALL
        {
            // Any other value, including null or an unmatched string, takes this path and gets the
            // label setup from Init.
            this.Init();
            this.PlayEff();
            Father.SetActive(true);
        }
        // This reset runs only after the Init methods above have read V_FreeBet. Moving it earlier
        // would make every switch see 0 instead of the multiplier.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet = 0;
    }

    private void CreatePositionBonusSonWormAnim(Vector3 pos,int index)
    {
        GameObject WormObj = (GameObject)GameObject.Instantiate(IconAdnimWormAnim);
        WormObj.name = "PositionBonusSon";
        FreeBetAnim_pre WormAnimPre = WormObj.GetComponent<FreeBetAnim_pre>();
        if (WormAnimPre != null)
        {
            WormAnimPre.Init(index);
        }
        // FindGameObjectWithTag returns null when no active object has this tag, and the parent
        // assignment on the next line then throws.
        GameObject findGameObject = GameObject.FindGameObjectWithTag("SlotsAndReward");
        WormObj.transform.parent = findGameObject.transform;
        WormObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Keeps the icon's x and y but offsets z by -223 from the given position, at unit scale
        // under the new parent.
        WormObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 223f);
        WormObj.SetActive(true);
    }

    private void PlayEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeBet,false);
        }
    }

    private void OnClickClose()
    {
        // Unity's bool conversion is false for both a null and a destroyed source. Closing
        // therefore still works when no sound was started, as happens with effects off.
        if (m_EffSource)
        {
            m_EffSource.Stop();
        }
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        // Passes the same "FreeBet" tag that Init and InitWildAnimRes use for their atlas changes.
        ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeBet",false);
    }
	void Start () {
		
	}

    /// <summary>
    /// For "0" the effect is EffLists 0 or 1, and for "2" it is 3 or 4, chosen by whether icon
    /// index 0 holds 8. Other values only reactivate Father.
    /// </summary>
    private void StartMainAnim()
    {
        Father.SetActive(true);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "0")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(0) == 8)
            {
                EffLists[0].SetActive(true);
            }
            else
            {
                EffLists[1].SetActive(true);
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply == "2")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(0) == 8)
            {
                EffLists[3].SetActive(true);
            }
            else
            {
                EffLists[4].SetActive(true);
            }
        }
    }
	// Update is called once per frame
	void Update () {
        // Checked every frame. A width-to-height ratio at or below 1.65, such as 1024x768 at 1.33,
        // moves the view to y -35. 1920x1080, at about 1.78, leaves the position alone.
        if ((float)ViewBase.m_ControlMgr.m_DBMgr.V_ScreenW/(float)ViewBase.m_ControlMgr.m_DBMgr.V_ScreenH <= 1.65f)
        {
            gameObject.transform.localPosition = new Vector3(0f,-35f,0f);
        }

        if (m_IfEffSound0)
        {
            m_EffTimeSoundGo0 += Time.deltaTime;
            // The test is strict, so the 2 second timer fires on the first frame whose total
            // exceeds the limit. It then resets and clears its flag, so StartMainAnim runs once
            // per start.
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                StartMainAnim();
            }
        }

        if (m_IfEffSound1)
        {
            m_EffTimeSoundGo1 += Time.deltaTime;
            if (m_EffTimeSoundGo1 > m_EffTimeSound1)
            {
                m_EffTimeSoundGo1 = 0;
                m_IfEffSound1 = false;
                Father.SetActive(true);
                // When this timer fires, the effect container is destroyed, Father is shown and
                // the sound is played again.
                Destroy(EffListsFather);
                PlayEff();
            }
        }

        if (m_IfEffSound2)
        {
            m_EffTimeSoundGo2 += Time.deltaTime;
            // The limit is 4 seconds by default, or 3 after values "4" to "8". When it expires,
            // NewEff is hidden and the view closes.
            if (m_EffTimeSoundGo2 > m_EffTimeSound2)
            {
                m_EffTimeSoundGo2 = 0;
                m_IfEffSound2 = false;
                NewEff.SetActive(false);
                OnClickClose();
            }
        }


        if (m_PlayAnim == true)
        {
            m_FreeBetAnim.F_Update();
        }
	}

    private void OnClickEnd()
    {
        // Sets elapsed time to the limit. Because the test is strict, the next Update with
        // m_IfEffSound1 set adds deltaTime and fires that timer, skipping the rest of the wait.
        m_EffTimeSoundGo1 = m_EffTimeSound1;
    }

    /// <summary>
    /// Lights one object in a block of five per result. For example, result 1 with Mulitiply_5
    /// lights EffMaxLists[7]; a multiplier with no case lights nothing.
    /// </summary>
    private void Init2(int result)
    {
        switch ((EM_MulitiplyType)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet)
        {
            case EM_MulitiplyType.Mulitiply_2:
                EffMaxLists[result * 5].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_3:
                EffMaxLists[result * 5 + 1].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_5:
                EffMaxLists[result * 5 + 2].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_7:
                EffMaxLists[result * 5 + 3].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_10:
                EffMaxLists[result * 5 + 4].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Uses blocks of four and has no Mulitiply_7 case, so that multiplier lights nothing here.
    /// Result 0 uses EffMaxLists2 indices 0 to 3.
    /// </summary>
    private void Init3(int result)
    {
        switch ((EM_MulitiplyType)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet)
        {
            case EM_MulitiplyType.Mulitiply_2:
                EffMaxLists2[result * 4].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_3:
                EffMaxLists2[result * 4 + 1].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_5:
                EffMaxLists2[result * 4 + 2].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_10:
                EffMaxLists2[result * 4 + 3].SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Uses offsets 0 to 4 on a stride of 4. With the result 0 that F_ShowAlert passes, Mulitiply_2
    /// through Mulitiply_10 map to EffMaxLists3 indices 0 to 4.
    /// </summary>
    private void Init4(int result)
    {
        switch ((EM_MulitiplyType)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet)
        {
            case EM_MulitiplyType.Mulitiply_2:
                EffMaxLists3[result * 4].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_3:
                EffMaxLists3[result * 4 + 1].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_5:
                EffMaxLists3[result * 4 + 2].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_7:
                EffMaxLists3[result * 4 + 3].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_10:
                EffMaxLists3[result * 4 + 4].SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Same index scheme as Init4 but on EffMaxLists4, used for value "8".
    /// </summary>
    private void Init5(int result)
    {
        switch ((EM_MulitiplyType)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet)
        {
            case EM_MulitiplyType.Mulitiply_2:
                EffMaxLists4[result * 4].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_3:
                EffMaxLists4[result * 4 + 1].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_5:
                EffMaxLists4[result * 4 + 2].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_7:
                EffMaxLists4[result * 4 + 3].SetActive(true);
                break;
            case EM_MulitiplyType.Mulitiply_10:
                EffMaxLists4[result * 4 + 4].SetActive(true);
                break;
        }
    }
    private void Init()
    {
        // V_LastWin is the final amount, and the start label shows it divided back by the
        // multiplier. 3000 with Mulitiply_3 shows End 3,000 and Start 1,000. "n0" rounds, so 1000
        // with Mulitiply_3 shows Start 333.
        float theEnd = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        string ImgStr = string.Empty;
        // A multiplier with no case here leaves both labels with their previous text.
        switch ((EM_MulitiplyType)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet)
        {
            case EM_MulitiplyType.Mulitiply_1:
                ImgStr = "Mulitiply_1";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 1;
                StartLab.text = theEnd.ToString("n0");
                break;
            case EM_MulitiplyType.Mulitiply_2:
                ImgStr = "Mulitiply_2";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 2;
                StartLab.text = theEnd.ToString("n0");
                break;
            case EM_MulitiplyType.Mulitiply_3:
                ImgStr = "Mulitiply_3";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 3;
                StartLab.text = theEnd.ToString("n0");
                break;
            case EM_MulitiplyType.Mulitiply_5:
                ImgStr = "Mulitiply_5";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 5;
                StartLab.text = theEnd.ToString("n0");
                break;
            case EM_MulitiplyType.Mulitiply_7:
                ImgStr = "Mulitiply_7";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 7;
                StartLab.text = theEnd.ToString("n0");
                break;
            case EM_MulitiplyType.Mulitiply_10:
                ImgStr = "Mulitiply_10";
                EndLab.text = theEnd.ToString("n0");
                theEnd = theEnd / 10;
                StartLab.text = theEnd.ToString("n0");
                break;
        }
        // The multiplier image is read from the current mission's resource pack by the case name.
        // It is set on both sprites, and each is resized to the texture by MakePixelPerfect.
        string tempName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex2d = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempName, ImgStr);
        ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ImgFreeBetMain, ImgStr, tex2d,"AllPngWH","FreeBet");
        ImgFreeBetMain.MakePixelPerfect();
        ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ImgFreeBetMain2, ImgStr, tex2d, "AllPngWH", "FreeBet");
        ImgFreeBetMain2.MakePixelPerfect();
    }

    private void initSoundEff()
    {
        string tempName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "Mulitiply") != null)
        {
            m_FreeBet = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "Mulitiply");
        }
    }

    private void OnLeftEnd()
    {
        // Chains the tweens in order. The left tween's end enables the middle position and scale
        // tweens, and OnMidEnd then enables the right scale tween.
        MidPos.enabled = true;
        MidScale.enabled = true;
    }

    private void OnMidEnd()
    {
        RightScale.enabled = true;
    }

    public void F_Init()
    {
       safeUseDB();
       
    }

    private void SatrtPlayFreeBetAnim()
    {
        // Shows NewEff and starts the closing countdown that Update runs on m_EffTimeSound2.
        NewEff.SetActive(true);
        m_IfEffSound2 = true;
    }

    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // Reuses an atlas already held by the atlas manager. Only when none is found is the
        // texture read from the mission pack and turned into an animation atlas modelled on
        // modelAtlas.
        UIAtlas tempAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAtlas == null)
        {
            string reName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tex2d = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(reName, resName);
            tempAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex2d, resName, modelAtlas, "FreeBet");
        }
        return tempAtlas;

    }

    private void PlayAnimLastFrame()
    {
        // Counts animation callbacks. Every 16th one restarts the animation and adds a pass, and
        // the second pass ends it, so with the defaults the end comes after 32 callbacks.
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            RepalyAnim();
            m_AnimPlayCount++;
            if (m_AnimPlayCount >= m_AnimPlayMaxCount)
            {
                this.F_PlayAnimEnd();
            }
        }
    }

    private void RepalyAnim()
    {
        m_AnimCount = 0;
        m_FreeBetAnim.F_StopPlayAnim();
        // The callback is given by name as a string, so it must stay equal to the method name
        // PlayAnimLastFrame.
        m_FreeBetAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
    }

    public void F_PlayAnimEnd()
    {
        // Resets both counters before stopping, so a later replay counts from zero, and then
        // closes the view.
        m_AnimCount = 0;
        m_AnimPlayCount = 0;
        ImgFreeBet.enabled = false;
        m_FreeBetAnim.F_StopPlayAnim();
        this.OnClickClose();
    }
}
