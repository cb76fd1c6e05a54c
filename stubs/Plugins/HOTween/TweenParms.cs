// Stands in for HOTween (Holoville.HOTween.TweenParms): a tween's settings, set by chained calls: the property and
// its path plugin, the ease, the callback at the end of each loop step.
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal string m_Property;
        internal PlugVector3Path m_Plugin;
        internal EaseType m_Ease = EaseType.EaseOutQuad;    // HOTween's default ease
        internal TweenDelegate.TweenCallback m_OnStepComplete;

        // Tweens the target's field or property of that name along the plugin's path.
        public TweenParms Prop(string propName, PlugVector3Path plugin)
        {
            m_Property = propName;
            m_Plugin = plugin;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            m_Ease = easeType;
            return this;
        }

        public TweenParms OnStepComplete(TweenDelegate.TweenCallback function)
        {
            m_OnStepComplete = function;
            return this;
        }
    }
}
