// Stand-in for the engine's sound, camera and animation components. Nothing is heard or drawn:
// each sound started is reported by clip and object, and animations keep a state for each clip.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		float playingUntil = -1f;

		public bool isPlaying { get { return Engine.realTime < playingUntil; } }

		bool Heard(AudioClip sound)
		{
			if (!sound || !enabled || destroyed || volume <= 0f || !Engine.Live().Exists(g => g.GetComponent<AudioListener>() is AudioListener l && l.enabled))
				return false;
			Engine.Report("sound: " + sound.name + " on " + Engine.Path(gameObject));
			return true;
		}

		public void Play()
		{
			if (Heard(clip))
				playingUntil = Engine.realTime + clip.length;
		}

		public void Stop()
		{
			playingUntil = -1f;
		}

		public void PlayOneShot(AudioClip sound)
		{
			Heard(sound);
		}
	}

	public class Camera : Behaviour
	{
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip : Object
	{
		public AnimationClip(string name)
		{
			this.name = name;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length = 1f;

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			// The clip is ignored here and the state's length stays 1, while Unity takes the
			// state's length from the clip.
			states.Add(new AnimationState { name = newName });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		public void Play(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public void Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
				return;
			foreach (AnimationState other in states)
				if (other != state)
					other.enabled = false;
			if (!state.enabled)
				Engine.Report("animation: " + animation + " on " + Engine.Path(gameObject));
			state.enabled = true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>
		/// fadeLength is ignored in this stub and the switch happens at once; Unity blends the
		/// animations over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public void Stop(string name)
		{
			if (this[name] != null)
				this[name].enabled = false;
		}

		internal Animation CopyStates()
		{
			Animation copy = (Animation)ShallowCopy();
			copy.states = states.ConvertAll(s => s.Copy());
			return copy;
		}
	}
}
