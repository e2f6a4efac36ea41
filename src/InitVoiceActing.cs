using UnityEngine;

public class InitVoiceActing : MonoBehaviour
{
	public AudioClip voiceOver;

	void Start ()
	{
        GameObject go = gameObject;
        AudioSource audio = go.GetComponent<AudioSource>();
        audio.volume = PlayerPrefs.GetFloat("VoiceoverVolume");
        audio.PlayOneShot(voiceOver);
	}
}
