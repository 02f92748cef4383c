// Stand-in for the Unity engine: Animation, playing clips that the host makes (a length and a
// function of time that poses the animated object). A clip plays once; Play on a playing clip goes
// on without rewinding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length;
		internal Action<GameObject, float> sample;
		// Host: `sample` poses the animated object for a time from 0 to length.
		public AnimationClip(string name, float length, Action<GameObject, float> sample) { this.name = name; this.length = length; this.sample = sample; }
	}

	public class Animation : Behaviour
	{
		public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		[NonSerialized] Dictionary<string, float> playing = new Dictionary<string, float>();

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) return false;
			if (!playing.ContainsKey(animation)) playing[animation] = 0;
			return true;
		}
		public void Stop(string name) { playing.Remove(name); }
		public bool IsPlaying(string name) { return playing.ContainsKey(name); }

		internal void Sample()
		{
			if (!enabled) return;
			foreach (string n in playing.Keys.ToList())
			{
				float t = playing[n] + Time.deltaTime;
				AnimationClip c = clips[n];
				c.sample(gameObject, Math.Min(t, c.length));
				if (t >= c.length) playing.Remove(n); else playing[n] = t;
			}
		}
	}
}
