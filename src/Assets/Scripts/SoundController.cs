/*
 * Plays sounds through three AudioSources reached via Instance(): effects loaded by ClipIndex name
 * under Sound/SFX, looping music under Sound/BGM, and a looping map sound passed in directly.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public enum ClipIndex { Button, Button2, Button3, ClickItem, ClickItem2, LevelUp, GetRes, OpenTreasure, Note, Error, BuildingLevelUp, Build }

    public enum BGClipIndex { Music_Tower_CoreBGM }

    private static SoundController instance;

    public AudioSource audioBG;
    public AudioSource audioSFX;
    public AudioSource audioMap;

    void Awake()
    {
        instance = this;
    }

    public static SoundController Instance()
    {
        return instance;
    }

    public void PlayButtonSound()
    {
        PlaySoundWithClip(ClipIndex.Button);
    }

    public void PlayButtonSound2()
    {
        PlaySoundWithClip(ClipIndex.Button2);
    }

    public void PlayButtonSound3()
    {
        PlaySoundWithClip(ClipIndex.Button3);
    }

    public void PlaySoundWithClip(ClipIndex _index, bool _oneShot = false)
    {
        // The path is built from the enum name, so ClipIndex.LevelUp loads Sound/SFX/LevelUp and
        // renaming a member means renaming the asset too.
        AudioClip _clip = Resources.Load<AudioClip>("Sound/SFX/" + _index);
        // A one-shot overlaps whatever the effect source is playing; otherwise the source's clip
        // is replaced and restarted, cutting off the previous effect.
        if (_oneShot)
        {
            audioSFX.PlayOneShot(_clip);
        }
        else
        {
            audioSFX.clip = _clip;
            audioSFX.Play();
        }
    }

    public void PlayBGMusicWithClip(BGClipIndex _index)
    {
        audioBG.clip = Resources.Load<AudioClip>("Sound/BGM/" + _index);
        audioBG.loop = true;
        audioBG.Play();
    }

    public void PlayMapSound(AudioClip _clip)
    {
        audioMap.clip = _clip;
        audioMap.loop = true;
        audioMap.Play();
    }

    public void StopMapSound()
    {
        audioMap.Stop();
    }
}
