// Stand-in for the Unity engine's assets and the components that show or play them (Texture,
// Material, Renderer, TextMesh, Animation, AudioSource): only the members that the game's scripts
// and the start call. Nothing is drawn or heard: a sound is printed when it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// The clip playing now, or null.
		public string playing { get; private set; }

		public AnimationState this[string name] => states[name];

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

		public bool Play(string animation)
		{
			playing = states.ContainsKey(animation) ? animation : null;
			return playing != null;
		}

		public void Stop() => playing = null;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// The delay is in samples at 44.1 kHz.
		public void Play(ulong delay) => Debug.Log("[sound] " + clip + " after " + delay / 44100f + " s");
	}
}
