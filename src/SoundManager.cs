/*
 * A single SoundManager plays, stops and re-pitches named sounds through static methods, creating
 * itself on demand when none exists in the scene. On Awake it registers every AudioSource it can
 * find, keyed by its GameObject name. Names not yet registered are loaded from Resources when
 * first played and cached under that name, so later calls reuse the same source. The pitch set
 * last is kept and applied to sources created afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private static SoundManager instance;
	public Dictionary<string, AudioSource> sounds;
	private static float pitch = 1.0f;

	void Awake() {
		GenerateManager();

		sounds = new Dictionary<string, AudioSource>();
		AudioSource[] src = Resources.FindObjectsOfTypeAll<AudioSource>();
		foreach (AudioSource src_t in src) {
			// When several sources share a GameObject name, only the first one found is
			// registered; the rest are ignored.
			if (!instance.sounds.ContainsKey (src_t.gameObject.name)) {
				sounds.Add (src_t.gameObject.name, src_t);
				src_t.playOnAwake = false;
			}
		}
	}

	public static void GenerateManager() {
		if (instance == null) {
			instance = FindObjectOfType<SoundManager>();
			if (instance == null) {
				GameObject go = new GameObject();
				go.name = "SoundManager";
				instance = go.AddComponent<SoundManager>();
			}
		}
	}

	public static void Play(string name, bool loop = false, bool restartIfPlaying = true) {
		if (instance == null)
			GenerateManager();

		if (instance != null) {
			if (instance.sounds.ContainsKey (name)) {
				AudioSource s = instance.sounds [name];
				if (s != null) {
					if (s.isPlaying && !restartIfPlaying) // dont restart sound
						return;
					// The loop flag is reapplied on every call, so playing a looping sound again
					// with loop false stops it looping.
					s.loop = loop;
					s.Play ();
				}
			} else {
				// The clip path is "Sounds/" plus the name; if no clip loads, nothing plays and
				// nothing is cached, so the next call tries again.
				AudioClip clip = Resources.Load ("Sounds/" + name) as AudioClip;

				if (clip != null) {
					GameObject go = new GameObject ();
					go.name = "Sound_" + name;
					AudioSource source = go.AddComponent<AudioSource>();
					source.clip = clip;

					source.playOnAwake = false;
					instance.sounds.Add (name, source);
					source.loop = loop;
					source.volume = 1f;
					// New sources take the last value passed to SetPitch, default 1.
					source.pitch = pitch;

					source.Play ();
				}
			}
		}
	}

	public static bool IsPlaying(string name) {
		if (instance != null)
			if (instance.sounds.ContainsKey (name)) {
				AudioSource s = instance.sounds [name];
				if (s.isPlaying)
					return true;
			}

		return false;
	}

	public static void Stop(string name) {
		if (instance == null)
			GenerateManager();

		if (instance != null)
			if (instance.sounds.ContainsKey(name)) {
				AudioSource s = instance.sounds[name];
				s.Stop();
			}
	}

	public static void StopAll() {
		if (instance == null)
			GenerateManager();

		if (instance != null)
			foreach (KeyValuePair<string, AudioSource> s in instance.sounds) {
				if (s.Value != null)
					s.Value.Stop();
			}
	}

	public static void SetPitch (float value) {
		// With no manager yet, the value is dropped rather than stored for later sources.
		if (instance != null) {
			pitch = value;
			foreach (KeyValuePair<string, AudioSource> s in instance.sounds) {
				if (s.Value != null)
					s.Value.pitch = value;
			}
		}
	}
}
