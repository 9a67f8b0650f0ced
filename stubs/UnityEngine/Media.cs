// Stand-in for the Unity engine's animation, sound and text components: they keep what they are told.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour {
		// The clip last cross-faded to.
		public string playing;
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component {
		public string text = "";
	}
}
