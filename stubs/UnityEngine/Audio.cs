// Stand-in for the Unity engine (headless): audio clips and sources. No sound is made: a source keeps its
// clip, volume and time, and what it plays is recorded (Engine.soundsPlayed).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			time = 0;
			Engine.soundsPlayed.Add(clip.name);
		}
		public void Stop() { isPlaying = false; time = 0; }
		public void PlayOneShot(AudioClip c)
		{
			if (c != null) Engine.soundsPlayed.Add(c.name);
		}

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (time < clip.length) return;
			if (loop) time -= clip.length; else Stop();
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear(bool withChildren = true) { }
	}
}
