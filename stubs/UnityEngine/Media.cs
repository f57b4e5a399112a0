// Stand-in for Unity's engine, not Unity itself: sound, GUI, camera, animation and particles keep
// their state and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture2D : Object { }

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;
	}

	public class Camera : Behaviour { }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> played = new Dictionary<string, AnimationState>();

		public void Play (string animation)
		{
			if (!played.ContainsKey(animation))
				played[animation] = new AnimationState();
		}

		// The state of a clip that has been played, else null.
		public AnimationState this[string name] { get { AnimationState state; played.TryGetValue(name, out state); return state; } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
	}
}
