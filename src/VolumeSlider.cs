using System;
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public String SoundType;
    public Slider UISlider;

    // Start is called before the first frame update
    void Start()
    {
        UISlider.value = PlayerPrefs.GetFloat(SoundType + "Volume");
    }

    public void UpdateVolume() {
        PlayerPrefs.SetFloat(SoundType + "Volume", UISlider.value);
    }
}
