// Stand-in for the Unity engine (UnityEngine.AudioSource): nothing is heard; it keeps its state and,
// in ONE_SHOTS, the names of the one-shot clips it played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public List<string> ONE_SHOTS = new List<string>();

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { ONE_SHOTS.Add(clip.name); }
	}
}
