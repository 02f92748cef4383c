// Stand-in for the Unity engine: AudioSource. Play prints `sound <clip>` (with `muted` when muted);
// the source plays until the clip's length has passed, or until Stop when it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		float startTime;

		public void Play()
		{
			if (clip == null) return;
			Engine.Print("sound " + clip.name + (mute ? " muted" : ""));
			playing = true;
			startTime = Engine.realTime;
		}
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && (loop || Engine.realTime - startTime < clip.length); } }
	}
}
