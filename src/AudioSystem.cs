using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips by key, on the given AudioSource or on a shared one.
/// </summary>
public static class AudioSystem
{
    static Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
    static AudioSource _sfx;
    static AudioSource _music;

    public static bool MixerEnabled = true;

    static AudioSource Play(string p_key, AudioSource p_source, bool p_loop)
    {
        AudioClip clip;
        if (!_clips.TryGetValue(p_key, out clip))
        {
            clip = _clips[p_key] = new AudioClip { name = p_key };
        }
        p_source.clip = clip;
        p_source.loop = p_loop;
        p_source.Play();
        return p_source;
    }

    static AudioSource Shared(ref AudioSource p_source, string p_name)
    {
        if (p_source == null)
        {
            GameObject g = new GameObject(p_name);
            Object.DontDestroyOnLoad(g);
            p_source = g.AddComponent<AudioSource>();
        }
        return p_source;
    }

    /// <summary>p_restart false leaves a sound already playing on that source alone.</summary>
    public static void PlaySFX(string p_key, AudioSource p_source = null, bool p_restart = true)
    {
        AudioSource source = p_source ?? Shared(ref _sfx, "SFX");
        if (p_restart || !source.isPlaying)
        {
            Play(p_key, source, false);
        }
    }

    public static void PlaySFXLoop(string p_key, AudioSource p_source)
    {
        Play(p_key, p_source, true);
    }

    public static void PlayMusic(string p_key)
    {
        Play(p_key, Shared(ref _music, "Music"), true);
    }

    /// <summary>The game scene's mixer; the minigame turns it off.</summary>
    public static void EnableMixer(bool p_enable)
    {
        MixerEnabled = p_enable;
    }
}
