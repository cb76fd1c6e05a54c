// Stands in for Unity (UnityEngine): the built-in components the scripts touch. There is no renderer, sound or
// physics here: each keeps its state (clip, playing, volume, enabled) and does nothing else; a sound or an
// animation plays for its clip's length (blank clips: none), a looping one until stopped.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float m_Started = -1;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() { m_Started = Engine.Now; }
        public void Stop() { m_Started = -1; }
        public void Pause() { m_Started = -1; }
        public bool isPlaying
        {
            get { return m_Started >= 0 && (loop || clip != null && Engine.Now < m_Started + clip.length); }
        }
    }

    public class Animation : Behaviour
    {
        string m_Playing;
        float m_Started = -1;
        public bool Play() { return Play(""); }
        public bool Play(string name) { m_Playing = name; m_Started = Engine.Now; return true; }
        public bool isPlaying { get { return m_Started >= 0 && Engine.Now <= m_Started; } }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> m_Bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public void AddTorque(Vector3 torque) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer { }
}
