// Stand-in for UnityEngine.AudioClip and AudioSource (the Unity engine is not available here). The sound art is missing:
// clips are silent; a sound the player would hear is reported by name.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>
		/// A silent clip ends at once unless it loops.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && loop; }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			if (!loop) Heard(clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Heard(oneShot);
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
		}

		void Heard(AudioClip played)
		{
			if (!mute) Engine.Report("sound: " + played.name);
		}
	}
}
