/*
 * Binds the sound and music sliders to the Sound and Music PlayerPrefs floats and pushes each
 * change to the AudioManager, which reapplies both volumes. It also opens links on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    [SerializeField] private Slider SliderSound;
    [SerializeField] private Slider SliderMusic;
    [SerializeField] private AudioManager AudioManager;

    private void Awake()
    {
        // If either key is missing, both are set to 1, so the first run starts at full volume; an
        // existing value for the other key is overwritten as well.
        if (!PlayerPrefs.HasKey("Sound") || !PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetFloat("Sound", 1);
            PlayerPrefs.SetFloat("Music", 1);
        }
    }

    private void Start()
    {
        SliderSound.value = PlayerPrefs.GetFloat("Sound");
        SliderMusic.value = PlayerPrefs.GetFloat("Music");
    }

    public void SliderSoundValueChanged()
    {
        PlayerPrefs.SetFloat("Sound", SliderSound.value);
        AudioManager.UpdateAudioValue();
    }

    public void SliderMusicValueChanged()
    {
        PlayerPrefs.SetFloat("Music", SliderMusic.value);
        AudioManager.UpdateAudioValue();
    }

    public void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }
}
