/*
 * Holds one commentary line and pushes its text, icon, timeout and optional voiceover to the
 * CommentryController on the Main Camera, then shows it.
 */
using UnityEngine;
using UnityEngine.UI;
public class Commentry : MonoBehaviour {
    [TextArea(0,2)]
    public string text;
    public int spriteID;
    public float timeout;
    public AudioClip voiceOver;
    public void setCommentry(bool Achievement = false)
    {
        GameObject MainCamera = GameObject.Find("Main Camera");
        var CommentryController = MainCamera.GetComponent<CommentryController>();
        CommentryController.commentryText.text = text;
        // spriteID must be a valid index into the controller's Icons array.
        CommentryController.commentryImage.sprite = CommentryController.Icons[spriteID];
        CommentryController.timeout = timeout;
        if (voiceOver != null)
        {
            var AudioSource = MainCamera.GetComponent<AudioSource>();
            // The voiceover plays at the saved volume setting, which reads as 0 if it was never
            // saved.
            AudioSource.volume = PlayerPrefs.GetFloat("VoiceoverVolume");
            AudioSource.PlayOneShot(voiceOver);
        }
        CommentryController.ShowCommentry(Achievement);
    }
}
