/*
 * Serializable record of one commentary line: its text, sprite index, timeout and voice clip.
 */
using UnityEngine;
[System.Serializable]
public class CommentryInfo {
    [TextArea(0, 2)]
    public string text;
    public int spriteID;
    public float timeout;
    public AudioClip voiceOver;
}
