// Part of a stand-in of the Unity 3.5 engine: animation, animation curves and audio; they keep state (what plays, for how long) and show or sound nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public sealed class AnimationState
	{
		float start;
		internal bool Looping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever;
		internal bool Playing => enabled && (Looping || time < length);
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled;
		public float speed = 1f, weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length => clip != null ? clip.length : 1f;
		public float time { get => enabled ? (Time.time - start) * speed : 0f; set => start = Time.time - (speed != 0 ? value / speed : 0); }
		public float normalizedTime { get => time / length; set => time = value * length; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which limits the state to animating the given
		/// transform (and its children).
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		internal void Begin() { enabled = true; weight = 1f; time = 0; }
	}

	/// <summary>States are made on demand, as the clips would be there with art.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				// An unknown name makes a new state with an empty clip of that name here, so Play
				// always finds a state, unlike Unity, whose indexer gives null for a name that has
				// no state.
				if (!states.TryGetValue(name, out var s))
				{
					var c = clip != null && clip.name == name ? clip : new AnimationClip { objName = name };
					states[name] = s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
				}
				return s;
			}
		}
		public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
		public void AddClip(AnimationClip clip, string newName) { states.Remove(newName); states[newName] = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode }; }
		public AnimationClip GetClip(string name) => this[name].clip;
		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.Playing;
		public bool Play() => clip != null && Play(clip.name, PlayMode.StopSameLayer);
		public bool Play(PlayMode mode) => clip != null && Play(clip.name, mode);
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			var s = this[animation];
			foreach (var o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.Begin();
			return true;
		}
		/// <summary>
		/// The fade length is ignored in this stub: the new state starts at once at full weight and
		/// the others on its layer stop, where Unity blends them over the fade time.
		/// </summary>
		public void CrossFade(string animation) => Play(animation, PlayMode.StopSameLayer);
		public void CrossFade(string animation, float fadeLength) => Play(animation, PlayMode.StopSameLayer);
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);
		public void Stop() { foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (states.TryGetValue(name, out var s)) s.enabled = false; }
	}

	/// <summary>Eases between keys by their tangents (cubic Hermite), as Unity evaluates curves.</summary>
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time) continue;
				float dt = b.time - a.time, s = dt > 0 ? (time - a.time) / dt : 1f, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Fixed at one second in this stub, unlike Unity, which gives the clip's real duration.
		/// </summary>
		public float length => 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] bool playing;
		[NonSerialized] float start;
		/// <summary>Plays for the clip's length, or until stopped when looping.</summary>
		public bool isPlaying => playing && clip != null && (loop || Time.time - start < clip.length);
		public void Play() { playing = true; start = Time.time; }
		public void Stop() => playing = false;
	}
}
