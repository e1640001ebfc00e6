/*
 * Holds difficulty and score in static fields, so they outlive scene loads and are shared by every
 * instance. Awake writes the score into a Text on the same object, if there is one.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour
{
	private static float difficulty = 3.0f;
	private static int score = 0;

	void Start()
	{
		
	}

	void Awake()
	{
		var scoreText = GetComponent<UnityEngine.UI.Text>();
		if (scoreText != null)
		{
			scoreText.text = score.ToString();
		}
	}
	public void UpDiff()
	{
		difficulty += 1;
	}
	public float GetDiff()
	{
		return difficulty;
	}
	public void AddScore(int points)
	{
		score += points;
	}
	public int GetScore()
	{
		return score;
	}
	/// <summary>
	/// Restores the starting values, score 0 and difficulty 3.
	/// </summary>
	public void Reset()
	{
		score = 0;
		difficulty = 3;
	}
}
