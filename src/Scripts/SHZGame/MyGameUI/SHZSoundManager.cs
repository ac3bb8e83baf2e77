/*
 * Plays this game's audio on AudioSources taken from the object's children. Start loads and plays
 * the background clip at 0.6 of the music volume. PlayStart stops every source and then plays the
 * start clip. PlayBigWin plays the big-win clip and a second clip chosen by the winning line with
 * the most positions. The effect volumes are scaled from SoundManager.Sound.
 */
using UnityEngine;

public class SHZSoundManager : MonoBehaviour {


	private AudioSource aus1;
	private AudioSource aus2;
	private AudioSource aus3;
	private AudioSource aus4;

	private void Start() {
		if (aus1 == null) {
			aus1 = transform.GetChild(0).GetComponent<AudioSource>();
			aus2 = transform.GetChild(1).GetComponent<AudioSource>();
			aus3 = transform.GetChild(2).GetComponent<AudioSource>();
			aus4 = transform.GetChild(2).GetComponent<AudioSource>();
		}

		aus4.clip = Resources.Load<AudioClip>("sound/shz/bg");
		aus4.Play();
		aus4.volume = SoundManager.Music * 0.6f;
	}

	public void Clear() {
		aus1.Stop();
		aus2.Stop();
		aus3.Stop();
		aus4.Stop();
	}
	public void PlayStart() {
		aus1.volume = SoundManager.Sound * 0.8f;
		aus2.volume = SoundManager.Sound * 0.7f;
		aus3.volume = SoundManager.Sound * 1f;
		Clear();
		aus1.clip = Resources.Load<AudioClip>("sound/shz/start");
		aus1.Play();
	}

	private SHZPrizeInfo last;

	public void PlayBigWin(SHZPrizeInfo last ) {
		aus1.volume = SoundManager.Sound * 0.8f;
		aus2.volume = SoundManager.Sound * 0.7f;
		aus3.volume = SoundManager.Sound * 1f;

		this.last = last;
		aus2.clip = Resources.Load<AudioClip>("sound/shz/bigwin");
		aus2.Play();


		// Keeps the first line with the most positions. For lengths 3, 5 and 5 it takes the index
		// of the first 5-position line. With no lines, maxIndex stays -1 and the path ends in
		// "c-1".
		int maxLength = 0;
		int maxIndex = -1;
		foreach (var item in last.lines) {
			if (item.pos.Count > maxLength) {
				maxLength = item.pos.Count;
				maxIndex = item.index;
			}
		}
		
		aus3.clip = Resources.Load<AudioClip>("sound/shz/c"+ maxIndex);
		print("播放声音 ：" + "sound / shz / c" + maxIndex);
		aus3.Play();
	}

	/// <summary>
	/// Gives every source the same volume and replaces the per-source scaling used elsewhere.
	/// </summary>
	public void SetAllSound(float v) {
		aus1.volume = v;
		aus2.volume = v;
		aus3.volume = v;
		aus4.volume = v;
	}
}
