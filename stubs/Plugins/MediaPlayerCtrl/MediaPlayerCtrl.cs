// Stands in for the Easy Movie Texture plugin (MediaPlayerCtrl): there is no video here. Like the plugin, it plays
// when it starts (auto play); the "video" lasts a few simulated seconds, then OnEnd is called.
using UnityEngine;

[AddComponentMenu("MediaPlayerCtrl")]
public class MediaPlayerCtrl : MonoBehaviour
{
    const float VideoSeconds = 3f;

    public delegate void VideoEnd();
    public VideoEnd OnEnd;

    float m_Ends = -1;

    void Start()
    {
        m_Ends = Time.time + VideoSeconds;
    }

    void Update()
    {
        if (m_Ends < 0 || Time.time < m_Ends - 1e-4f) return;
        m_Ends = -1;
        if (OnEnd != null) OnEnd();
    }
}
