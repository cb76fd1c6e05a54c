// Stands in for HOTween (Holoville.HOTween.Tweener): one running tween, which HOTween.To returns. Each frame it moves
// its target's property along the plugin's path by the engine's simulated time, eased; at the end it sets the last
// point and calls the step-complete callback once (one loop).
using System;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        readonly object m_Target;
        readonly float m_Duration;
        readonly PlugVector3Path m_Plugin;
        readonly EaseType m_Ease;
        readonly TweenDelegate.TweenCallback m_OnStepComplete;
        readonly PropertyInfo m_Property;
        readonly FieldInfo m_Field;
        float m_Elapsed;
        bool m_Started;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            if (target == null) throw new ArgumentNullException("target");
            if (parms == null || parms.m_Property == null) throw new ArgumentException("The tween's TweenParms name no property.");
            m_Target = target;
            m_Duration = duration;
            m_Plugin = parms.m_Plugin;
            m_Ease = parms.m_Ease;
            m_OnStepComplete = parms.m_OnStepComplete;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            m_Property = target.GetType().GetProperty(parms.m_Property, flags);
            if (m_Property == null) m_Field = target.GetType().GetField(parms.m_Property, flags);
            Type type = m_Property != null ? m_Property.PropertyType : m_Field != null ? m_Field.FieldType : null;
            if (type != typeof(Vector3))
                throw new ArgumentException(target.GetType().Name + " has no Vector3 property or field named " + parms.m_Property);
        }

        // A tween whose target is a destroyed object is dropped, as HOTween drops it.
        internal bool TargetDestroyed
        {
            get { UnityEngine.Object o = m_Target as UnityEngine.Object; return (object)o != null && o == null; }
        }

        // Advances by the frame's time; true once the tween has reached its end (its callback is then due).
        internal bool Advance(float deltaTime)
        {
            if (!m_Started)
            {
                m_Started = true;
                m_Plugin.Start(Value);
            }
            m_Elapsed += deltaTime;
            if (m_Elapsed >= m_Duration)
            {
                Value = m_Plugin.End;
                return true;
            }
            Value = m_Plugin.ConstantSpeedPoint(Easing.Apply(m_Ease, m_Elapsed / m_Duration));
            return false;
        }

        internal void Complete()
        {
            if (m_OnStepComplete != null) m_OnStepComplete();
        }

        Vector3 Value
        {
            get { return (Vector3)(m_Property != null ? m_Property.GetValue(m_Target) : m_Field.GetValue(m_Target)); }
            set
            {
                if (m_Property != null) m_Property.SetValue(m_Target, value);
                else m_Field.SetValue(m_Target, value);
            }
        }
    }
}
