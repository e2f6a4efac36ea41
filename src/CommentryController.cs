/*
 * Shows a commentary panel made of a text, an icon and a background found by object name, and
 * hides all three once timeout seconds have passed since the last ShowCommentry call.
 */
using UnityEngine;
using UnityEngine.UI;
public class CommentryController : MonoBehaviour {
    public Text commentryText;
    public Image commentryImage;
    public Image commentryBG;
    public Sprite[] Icons;
    public float timeout;
    float count;
	// Use this for initialization
	void Start () {
        commentryText = GameObject.Find("commentryText").GetComponent<Text>();
        commentryImage = GameObject.Find("commentryIcon").GetComponent<Image>();
        commentryBG = GameObject.Find("commentryBG").GetComponent<Image>();
    }
    private void Update()
    {
        // Repeats the name lookups whenever the text reference is null, for example after the
        // found object was destroyed.
        if (commentryText == null)
            Start();
        count += Time.deltaTime;
        if (count >= timeout)
        {
            commentryText.enabled = false;
            commentryImage.enabled = false;
            commentryBG.enabled = false;
        }
    }
    public void ShowCommentry(bool Achievement = false)
    {
        // Resetting count restarts the hide timer. Achievement picks a yellow background instead
        // of cyan.
        count = 0;
        commentryText.enabled = true;
        commentryImage.enabled = true;
        commentryBG.enabled = true;
        if (Achievement)
            commentryBG.color = Color.yellow;
        else
            commentryBG.color = Color.cyan;

        Debug.Log("Comment: " + commentryText + ", " + Achievement);
    }
}
