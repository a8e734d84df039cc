// Stand-in for Pixel Crushers' Quest Machine: the object an audio clip content plays on, through the AudioSource
// on its GameObject (added if there is none).
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestAudioPlayer : MonoBehaviour
	{
		public void Play(AudioClip audioClip)
		{
			AudioSource audioSource = GetComponent<AudioSource>();
			if (audioSource == null) audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.clip = audioClip;
			audioSource.Play();
		}
	}
}
