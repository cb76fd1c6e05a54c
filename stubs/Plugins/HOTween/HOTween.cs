// Stands in for HOTween (Holoville.HOTween.HOTween): To starts a tween of the target's property, run over the
// engine's simulated clock by a hidden driver object ("HOTween", kept across scenes) whose Update advances every
// tween by Time.deltaTime and calls their callbacks. The engine's Reset destroys the driver: the next tween makes a
// new one and forgets the old run's tweens.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<Tweener> s_Tweens = new List<Tweener>();
        static Driver s_Driver;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tween = new Tweener(target, duration, parms);
            if (s_Driver == null)
            {
                s_Tweens.Clear();
                GameObject go = new GameObject("HOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<Driver>();
            }
            s_Tweens.Add(tween);
            return tween;
        }

        // One frame of every tween that was running when the frame began; a callback's error is thrown on to the
        // engine after the other tweens have had their frame.
        static void Update(float deltaTime)
        {
            ExceptionDispatchInfo error = null;
            foreach (Tweener tween in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(tween)) continue;
                try
                {
                    if (tween.TargetDestroyed) { s_Tweens.Remove(tween); continue; }
                    if (!tween.Advance(deltaTime)) continue;
                    s_Tweens.Remove(tween);
                    tween.Complete();
                }
                catch (Exception e)
                {
                    s_Tweens.Remove(tween);
                    if (error == null) error = ExceptionDispatchInfo.Capture(e);
                }
            }
            if (error != null) error.Throw();
        }

        sealed class Driver : MonoBehaviour
        {
            void Update() { HOTween.Update(Time.deltaTime); }
        }
    }
}
