/*
 * Applies the saved Music and Sound volumes from PlayerPrefs to two optional AudioSources at Start
 * and on each later UpdateAudioValue call.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioSource Music;
    [SerializeField] private AudioSource Sound;
    void Start()
    {
        UpdateAudioValue();
    }

    public void UpdateAudioValue()
    {
        if (Music != null)
        {
            // GetFloat returns 0 when the key was never saved.
            Music.volume = PlayerPrefs.GetFloat("Music");
        }
        if (Sound != null)
        {
            Sound.volume = PlayerPrefs.GetFloat("Sound");
        }
    }
}
