// Stand-in for the Unity engine (UnityEngine.Animation): the clips are blank, so any clip name
// plays; it keeps which clip plays and a state (wrap mode, speed) per name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> myStates = new Dictionary<string, AnimationState>();
		string myPlaying;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!myStates.TryGetValue(name, out s))
				{
					s = new AnimationState { name = name };
					myStates[name] = s;
				}
				return s;
			}
		}

		public bool IsPlaying(string name) { return myPlaying == name; }

		public bool Play(string name)
		{
			myPlaying = this[name].name;
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Rewind(string name) { this[name].time = 0; }

		public void Stop() { myPlaying = null; }
	}
}
