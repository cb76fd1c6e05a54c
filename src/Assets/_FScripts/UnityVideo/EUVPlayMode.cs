/// <summary>
/// Selects whether playback repeats or plays once: Loop is 0 and Once is 1.
/// </summary>
public enum EUVPlayMode
{
	Loop,
	Once
}
