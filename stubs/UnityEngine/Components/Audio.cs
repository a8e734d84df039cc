// Stand-in for Unity's engine: AudioSource and AudioClip. No sound is made; Play and PlayOneShot record that it plays.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
	}
}
