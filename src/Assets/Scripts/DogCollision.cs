/*
 * Handles the dog's trigger hits while the game is unlocked. "Good" objects raise the health
 * slider and score. "Bad" objects lower the slider and can end the game. The alert object is shown
 * or hidden as health crosses thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogCollision : MonoBehaviour
{

    public Slider slider;

    public GameObject alert;

    public WinCondition wc;

    public AudioManagerScript ams;

    public Difficulty gpm;

    private bool alertBool;

    void Start()
    {
        // The local alert state starts from WinCondition's carried-over alarm flag.
        alertBool = wc.GetAlarm();
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (wc.IsLocked() == false)
        {
            if (hit.tag == "Good")
            {
                slider.value += 5;
                gpm.AddScore(5);
                ams.PlaySound("Good");
                if (slider.value > 40 && alertBool)
                {
                    alert.SetActive(false);
                    alertBool = false;
                }
            }
            else if (hit.tag == "Bad")
            {
                slider.value -= 25;
                ams.PlaySound("Bad");
                if (slider.value < 1)
                {
                    wc.GameLose();
                }
                // Example: from 50, one Bad hit leaves 25, which is below 26, so the alert
                // appears.
                if (slider.value < 26 && alertBool == false)
                {
                    alert.SetActive(true);
                    alertBool = true;
                }
            }

            // Every hit object is destroyed, whatever its tag, but only while unlocked.
            Destroy(hit.gameObject);
        }
    }
}
