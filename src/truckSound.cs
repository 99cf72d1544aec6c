using System;
using UnityEngine;

/// <summary>
/// A truck's idle, engine and horn sounds, played on AudioSources added to the object that starts
/// them.
/// </summary>
[Serializable]
public class truckSound
{
    public AudioClip idleClip, gasClip, hornClip;
    AudioSource idle, gas, horn;

    public void StartIDLESound(MonoBehaviour owner)
    {
        if (idle == null)
        {
            idle = AddSource(owner, idleClip, true);
            gas = AddSource(owner, gasClip, true);
            horn = AddSource(owner, hornClip, false);
        }
        idle.Play();
    }

    AudioSource AddSource(MonoBehaviour owner, AudioClip clip, bool loop)
    {
        AudioSource source = owner.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        return source;
    }

    // The engine is started and stopped before the first StartIDLESound, which has nothing to play yet.
    public void PlayGas(bool play)
    {
        if (gas == null)
            return;
        if (play)
            gas.Play();
        else
            gas.Stop();
    }

    public void PlayHorn()
    {
        horn.Play();
    }

    public void StopIDLESound()
    {
        if (idle != null)
            idle.Stop();
    }
}
