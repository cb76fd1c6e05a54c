// Stands in for Unity (UnityEngine): the engine is not on these machines.
namespace UnityEngine
{
}
