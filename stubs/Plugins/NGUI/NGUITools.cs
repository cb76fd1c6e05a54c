// Stands in for NGUI 2.x (NGUITools): the helpers on the engine's object tree: AddChild (an instance of a prefab under
// a parent, at its origin, on its layer), SetActive, FindInParents, and PlaySound (the clip on the AudioSource of one
// lasting "NGUI Sound" object, as NGUI plays it on the audio listener).
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // The component on the object or on the nearest parent that has one.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        if (clip == null || volume <= 0.01f) return null;
        if (mSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSource = go.AddComponent<AudioSource>();
        }
        mSource.clip = clip;
        mSource.volume = volume;
        mSource.Play();
        return mSource;
    }
}
