/*
 * Keeps the last-woken instance in a static field and gives it one AudioSource for music and one
 * for effects, muted or not from the saved volumes.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    public static AudioPlayer instance;

    private AudioSource music;
    private AudioSource effect;

    private void Awake()
    {
        instance = this;
        music = gameObject.AddComponent<AudioSource>();
        effect = gameObject.AddComponent<AudioSource>();
        SetMusicVolume(SaveData.playerData.musicVolume);
        SetEffectVolume(SaveData.playerData.effectVolume);
    }

    public void Play(AudioClip clip)
    {
        effect.PlayOneShot(clip);
    }

    public void SetMusicVolume(int volume)
    {
        // Only 1 means on; any other value mutes.
        music.mute = volume != 1;
    }

    public void SetEffectVolume(int volume)
    {
        effect.mute = volume != 1;
    }
}
