// Stands in for HOTween (Holoville.HOTween.Core.TweenDelegate): the callback type of TweenParms.OnStepComplete.
namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
