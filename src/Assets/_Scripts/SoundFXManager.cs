/*
 * Plays the collect-diamond and count-cash effects as one-shots on one AudioSource, loading the
 * clip from Resources on each call; GetInstance returns the component whose Awake ran last.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour
{
    private static SoundFXManager instance;

    public AudioSource audioFX;

    void Awake()
    {
        instance = this;
    }

    public static SoundFXManager GetInstance()
    {
        return instance;
    }

    public void PlayCollectDiamond()
    {
        PlayClip("Sound/FX/CollectDiamond");
    }

    public void PlayCountCashSound()
    {
        PlayClip("Sound/FX/CountCash");
    }

    private void PlayClip(string _path)
    {
        audioFX.PlayOneShot(Resources.Load<AudioClip>(_path));
    }
}
