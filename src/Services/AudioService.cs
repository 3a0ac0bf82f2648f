/*
 * Plays music through one AudioSource, made in the constructor on an object kept across scene
 * loads. Each call loads the named clip from Resources again and starts it.
 */
using UnityEngine;

namespace Calvolor.Services
{
	public class AudioService
	{
		private readonly AudioSource _source;

		public AudioService()
		{
			GameObject audio = new GameObject("Audio");
			Object.DontDestroyOnLoad(audio);
			_source = audio.AddComponent<AudioSource>();
		}

		public void PlayMenuTheme()
		{
			Play("MenuTheme");
		}

		public void PlaySoundtrack()
		{
			Play("Soundtrack");
		}

		private void Play(string clip)
		{
			_source.clip = Resources.Load<AudioClip>(clip);
			_source.Play();
		}
	}
}
