/*
 * Plays sound effects and music through Unity audio sources, with a static instance that Awake
 * assigns for global access. Effects go to the first idle source in the pool. Each play stops the
 * chosen source and restarts it with the new clip, unless that source is disabled.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;

    public AudioSource[] sfx_audioSource;
    public AudioSource music_audioSource;
    public AudioClip button;
    public AudioClip menu;
    public AudioClip game;
    public AudioClip coin;
    public AudioClip start;

    ConnectionCollector connections = new ConnectionCollector();

    void PlayClip(AudioSource source, AudioClip clip){
		if(!source.enabled) return;
		
		if (source.isPlaying)
		    source.Stop();

		 source.clip = clip;
		 source.Play();
    }
    public void PlayClick()
    {
        PlaySfx(button);
    }
    public void PlayCoin()
    {
        PlaySfx(coin);
    }
    public void StartRace()
    {
        PlaySfx(start);
    }
    public void PlaySfx(AudioClip clip){
		// When every pool source is busy, the clip is dropped rather than queued.
		for (int i = 0; i < sfx_audioSource.Length; i++)
			if (!sfx_audioSource [i].isPlaying) {

				PlayClip (sfx_audioSource[i], clip);

				return;
			}
    }
    public void PlayMusic(AudioClip clip)
    {
        PlayClip(music_audioSource, clip);
    }
    void Awake(){
        instance = this;
    }
}
