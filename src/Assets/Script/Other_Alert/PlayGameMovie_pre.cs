/*
 * Plays a movie alert with a framed border and its own audio, then closes when the video ends or
 * on Esc. F_ShowAlert reads the rim image and audio names and loads the clip from the current
 * mission's resource pack. Start depends on those values: it swaps in the rim texture, shows the
 * player and starts the sound. Close reports forgo and removes the atlas resources tagged "Movie".
 */
using System;
using UnityEngine;
public class PlayGameMovie_pre : ViewBase, AlertHandler, EventHandler {
    public UISprite MovieRimImg;
    public MediaPlayerCtrl PlayMovie;
    private bool m_IsEndPlay;
    private AudioClip m_Audio;
    private string m_MovieRim = "";
    private string m_WaitAudio = "";
    public void F_ShowAlert(string Parameter) {
        this.safeUseDB();
        this.m_MovieRim = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombMovieRim;
        this.m_WaitAudio = m_ControlMgr.m_DBMgr.m_slotsDB.V_AudioMovie;
        string m_GIdT = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        this.m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_GIdT, this.m_WaitAudio);
    }
    public void F_ClosedAlert() { Close(); }
    void Start() {
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        this.PlayMovie.OnEnd += new MediaPlayerCtrl.VideoEnd(OnPlayFinished);
        ChangeRim();

        this.PlayMovie.gameObject.SetActive(true);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_Audio, false);

    }



    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.EscCloseAlert) { Close(); }
    }
    void Update() {
        if (this.m_IsEndPlay) {
            this.m_IsEndPlay = false;
            Close();
        }
    }

    void OnPlayFinished() { 
        // Only a flag is set here; Update performs the close on its next frame, outside the video
        // end callback.
        this.m_IsEndPlay = true; 
    }
    void Close() {
        base.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Movie", false);
    }
    void ChangeRim()
    {
        Texture2D m_RimTex = null;
        string m_GIdTmp = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_RimTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_GIdTmp, this.m_MovieRim);
        // The texture is registered under the "Movie" tag, which Close later deletes.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.MovieRimImg, this.m_MovieRim, m_RimTex, "AllPngWH", "Movie");
    }
}
