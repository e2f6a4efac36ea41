/*
 * Counts a minigame score, either elapsed time or the furthest x reached by DistanceMode, and
 * shows it along with the stored high score. Records are kept in PlayerPrefs under a key built
 * from minigameName and the current Difficulty. Normally a higher score is a record and is saved
 * as soon as it is reached. With Reverse, a lower score wins and is saved only when ApplyHighScore
 * is called. Each save writes the current difficulty and every lower one.
 */
using UnityEngine;
using UnityEngine.UI;


public class MinigameScoreController: MonoBehaviour
{
	public string minigameName;
	
	public string scoreText = "Score: ";
	public string highScoreText = "High score: ";
	public Text score;
	public Text highScore;
	public bool SearchForObjects;
	public bool Reverse;
	
	public GameObject DistanceMode;

	float timeCounter;
	
	void Start()
	{
		// With SearchForObjects, the texts are found by the object names Score and HighScore, and
		// Update retries this every frame.
		if (score == null && SearchForObjects)
		{
			score = GameObject.Find("Score").GetComponent<Text>();
		}
		
		if (highScore == null && SearchForObjects)
		{
			highScore = GameObject.Find("HighScore").GetComponent<Text>();
		}
		
		// In Reverse mode a stored 0 means no record yet. Storing Infinity makes any first finish
		// count as lower.
		if (Reverse && PlayerPrefs.GetFloat ("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt ("Difficulty")) == 0)
		{
			PlayerPrefs.SetFloat ("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt ("Difficulty"), float.PositiveInfinity);
		}
		
		highScore.text = highScoreText + reduceDecimalPlaces(PlayerPrefs.GetFloat
		                                                     ("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt("Difficulty"), 0), 2);
	}
	
	void Update()
	{
		if (score == null && SearchForObjects)
		{
			score = GameObject.Find("Score").GetComponent<Text>();
		}
		
		if (highScore == null && SearchForObjects)
		{
			highScore = GameObject.Find("HighScore").GetComponent<Text>();
		}

		if (DistanceMode == null)
		{
			timeCounter += Time.deltaTime;
		}
		else if (DistanceMode.transform.position.x >= timeCounter)
		{
			timeCounter = DistanceMode.transform.position.x;
		}

		score.text = scoreText + reduceDecimalPlaces(timeCounter, 2);
		
		if (timeCounter >= PlayerPrefs.GetFloat("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt("Difficulty")) && !Reverse)
		{
			// With Difficulty 2, the keys ending Dif0, Dif1 and Dif2 are all overwritten with the
			// new score.
			for (int i = 0; i <= PlayerPrefs.GetInt ("Difficulty"); i++)
			{
				PlayerPrefs.SetFloat("HighScore" + minigameName + "Dif" + i, timeCounter);
			}
				
			highScore.text = highScoreText + reduceDecimalPlaces(timeCounter, 2);
		}
		
		if (Reverse)
		{
			highScore.text = highScoreText + reduceDecimalPlaces(PlayerPrefs.GetFloat ("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt ("Difficulty")), 2);		
		}
	}
	
	/// <summary>
	/// Rounds to decimalPoints places: 12.3456 with 2 becomes Round(1234.56) / 100 = 12.35.
	/// </summary>
	float reduceDecimalPlaces(float number, int decimalPoints)
	{
		return Mathf.Round(number * Mathf.Pow(10, decimalPoints)) / Mathf.Pow(10, decimalPoints);
	}
	
	public void ApplyHighScore()
	{
		// Reverse records are saved only here, when the final count is at or below the stored
		// best.
		if (Reverse && timeCounter <= PlayerPrefs.GetFloat("HighScore" + minigameName + "Dif" + PlayerPrefs.GetInt("Difficulty")))
		{
			for (int i = 0; i <= PlayerPrefs.GetInt ("Difficulty"); i++)
			{
				PlayerPrefs.SetFloat("HighScore" + minigameName + "Dif" + i, timeCounter);
			}
				
			highScore.text = highScoreText + reduceDecimalPlaces(timeCounter, 2);
        }
	}
}
