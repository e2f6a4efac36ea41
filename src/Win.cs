/*
 * Handles finishing a level, triggered by the Player entering this collider or by calling win()
 * directly: it records progress and per-level difficulty in PlayerPrefs, then loads the next
 * scene. Levels are grouped five to a world; Start records the world as (nextLevel-2)/5 with
 * integer division, so nextLevel 7 gives 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Win : MonoBehaviour
{

    public int nextLevel;
    public bool lastLevel;
    public bool noTriggerEnter;
    public bool SetHighScore;
    public bool Cutscene;
    public bool WorldEnd;

    void Start()
    {
        PlayerPrefs.SetInt("LastWorldPlayed", (nextLevel - 2) / 5);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !noTriggerEnter)
        {
            win();
        }
    }

    public void win()
    {
        // Resets the time scale so the next scene runs at normal speed whatever was set before.
        Time.timeScale = 1;

        // Cutscenes lead straight on to their level and record no progress.
        if (Cutscene)
        {
            SceneLoader.LoadScene("Level" + nextLevel);
            Destroy(GameObject.Find("Main Camera"));
            return;
        }

        //Not Cutscene

        if (PlayerPrefs.GetInt("Level") <= nextLevel)
        {
            // Only raises the highest reached level, never lowers it.
            PlayerPrefs.SetInt("Level", nextLevel);
            PlayerPrefs.Save();
        }


        // The completed level is nextLevel-1, and its best difficulty defaults to -1 so the first
        // clear counts; e.g. stored 0 and current 2 adds one to NormalCompleted and HardCompleted,
        // then stores 2, so repeats at that difficulty add nothing.
        if (PlayerPrefs.GetInt("Level" + (nextLevel - 1) + "Difficulty", -1) < PlayerPrefs.GetInt("Difficulty"))
        {
            
            //normal completed
            if (PlayerPrefs.GetInt("Difficulty") >= 1 && PlayerPrefs.GetInt("Level" + (nextLevel - 1) + "Difficulty", -1) < 1)
            {
                PlayerPrefs.SetInt("NormalCompleted", PlayerPrefs.GetInt("NormalCompleted", 0) + 1);
            }
            //hard completed
            if (PlayerPrefs.GetInt("Difficulty") >= 2)
            {
                PlayerPrefs.SetInt("HardCompleted", PlayerPrefs.GetInt("HardCompleted", 0) + 1);
            }
            PlayerPrefs.SetInt("Level" + (nextLevel - 1) + "Difficulty", PlayerPrefs.GetInt("Difficulty"));
        }




        // Only in single-player with SelectedPlayer1 equal to 2 are the PickleFriend flags set for
        // the completed level.
        if (PlayerPrefs.GetInt("SelectedPlayer1") == 2 && PlayerPrefs.GetInt("NumberOfPlayers") < 2)
        {
            Debug.Log("Pickle friend approves.");
            PlayerPrefs.SetInt("PickleFriend" + (nextLevel - 1), 1);

            if(PlayerPrefs.GetInt("Difficulty") >= 2)
            {
                PlayerPrefs.SetInt("PickleFriendHard" + (nextLevel - 1), 1);
            }
        }

        PlayerPrefs.Save();
        
        if(SetHighScore)
        {
            // Runs before the camera holding the score controller is destroyed below.
            GameObject.Find("Main Camera").GetComponent<MinigameScoreController>().ApplyHighScore();
        }

        if (!lastLevel)
        {
            
            // nextLevel 6 (after a world's fifth level) goes to WorldEnd, nextLevel 5 loads
            // Cutscene5, others load the level; Cutscene is always false here after the early
            // return.
            if (nextLevel % 5 == 1 || WorldEnd)
            {
                SceneLoader.LoadScene("WorldEnd");
            }
            else if (nextLevel % 5 == 0 && !Cutscene)
            {
                SceneLoader.LoadScene("Cutscene" + nextLevel);
            }
            else
            {
                SceneLoader.LoadScene("Level" + nextLevel);
            }
        }
        else
        {
            SceneLoader.LoadScene("LastLevel");
        }
        Destroy(GameObject.Find("Main Camera"));
    }

}
