/*
 * Holds the game's sound clips in one shared asset instance read by field.
 */
using UnityEngine;

public class AudioSources : ScriptableSingleton<AudioSources>
{
    public AudioClip clickBtn;
    public AudioClip openBox;
    public AudioClip newThings;
    public AudioClip scoreScroll;
    public AudioClip gameFailAudio;
    public AudioClip gameOverAudio;
    public AudioClip coinRainAudio;
}
