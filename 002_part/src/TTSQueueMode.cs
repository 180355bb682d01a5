/// <summary>
/// 	TTS queue mode.
/// </summary>
public enum TTSQueueMode
{
	/// <summary>
	/// Flush drops queued speech first; Add appends behind it.
	/// </summary>
	Flush,
	Add
}
