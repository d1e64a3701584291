/*
 * Plays music on bgmSource and effects on seSource by index into the clip arrays. bgmPlay takes
 * the loop flag from bgmloopf at the same index, and sePlay uses PlayOneShot, so effects can
 * overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource bgmSource;
	public AudioSource seSource;

	public AudioClip[] bgmtrack = new AudioClip [16];
	public AudioClip[] setrack = new AudioClip [35];
	public bool[] bgmloopf = new bool [] {
		true, true, true,
		true, true, true, true, true, true, true,
		true,
		true, true,
		true, true,
		false
	};

	void Start () {
		
	}

	public void bgmPlay (int track, float vol) {
		bgmSource.clip = bgmtrack [track];
		bgmSource.volume = vol;
		bgmSource.loop = bgmloopf [track];
		bgmSource.Play ();
	}

	public void bgmVolC (float vol) {
		bgmSource.volume = vol;
	}

	public void bgmStop () {
		bgmSource.Stop ();
	}

	public bool bgmCheck () {
		return bgmSource.isPlaying;
	}

	public void sePlay (int track, float vol) {
		seSource.PlayOneShot (setrack [track], vol);
	}
}
