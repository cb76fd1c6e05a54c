// Stands in for HOTween (Holoville.HOTween.PathType): the kind of path a PlugVector3Path follows.
namespace Holoville.HOTween
{
    public enum PathType
    {
        Curved
    }
}
