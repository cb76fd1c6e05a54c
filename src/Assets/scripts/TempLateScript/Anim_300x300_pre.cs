/*
 * Loops a sprite animation from an atlas through AnimHandle. Start gives the handle the atlas, the
 * target sprite and a speed of 10. F_StartPlay starts playback only if it is not already playing,
 * shows the sprite, and lets Update advance the handle each frame. PlayingCallBack, whose name is
 * passed to the handle, wraps the frame index back to 0 once it reaches 14, so the animation
 * repeats until StopPlay.
 */
using UnityEngine;

public class Anim_300x300_pre : MonoBehaviour
{
    public UISprite AnimSprite;
    public UIAtlas AddGoldAtlas;
    private int m_PlayMaxPic = 14;
    private bool m_IsStartPlay = false;
    private int m_playSpeed = 10;
    private AnimHandle m_AddAnim = new AnimHandle();

    // Use this for initialization
    void Start()
    {
        m_AddAnim.F_AddAnimAtlas(AddGoldAtlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);
        m_AddAnim.AnimPlaySpeed = m_playSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }
    }

    private void StopPlay()
    {
        m_IsStartPlay = false;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    public void F_StartPlay()
    {
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayingCallBack");
            AnimSprite.enabled = true;
            m_IsStartPlay = true;
        }
    }

    private void PlayingCallBack()
    {
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
        }
    }
}
