// Stand-in for Sound Manager: a sound device; here it plays nothing.
using UnityEngine;

public static class SoundManager
{
    public static void SetVolumeSFX(float volume) { }
    public static void PlaySFX(AudioClip clip, bool loop, float delay = 0f, float volume = 1f) { }
}
