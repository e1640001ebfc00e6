/*
 * Once Enough is called, each physics step lowers the "GameTheme" AudioSource volume by 0.01, and
 * stops once it falls below 0.1.
 */
using UnityEngine;

public class DimMusic : MonoBehaviour
{
    private bool killIt;

	void Start()
	{
		killIt = false;
	}

	public void Enough()
    {
		killIt = true;
    }
   void FixedUpdate()
    {
		if (killIt)
        {
			GameObject backMusic = GameObject.Find("GameTheme");
            if (backMusic != null)
            {
				backMusic.GetComponent<AudioSource>().volume -= 0.01f;
				if (backMusic.GetComponent<AudioSource>().volume < 0.1)
                {
					killIt = false;
                }
            }
        }
    }
}
