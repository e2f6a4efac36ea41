/*
 * On start, plays voiceOver once through this object's AudioSource at the saved VoiceoverVolume,
 * which is 0 if never saved.
 */
using UnityEngine;

public class InitVoiceActing : MonoBehaviour
{
	public AudioClip voiceOver;

	void Start ()
	{
        AudioSource audio = GetComponent<AudioSource>();
        audio.volume = PlayerPrefs.GetFloat("VoiceoverVolume");
        audio.PlayOneShot(voiceOver);
	}
}
