/*
 * Runs each level's state. Start locks input, restores saved health and alarm into the slider and
 * alert face, and unlocks after three seconds. LevelWin, GameWin and GameLose each lock the game
 * and show a panel. The cut methods then load the next scene or the game-over scene. Health and
 * the alarm flag are static, so they carry into the next level until ResetValues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinCondition : MonoBehaviour
{
    public GameObject blackWinPannel;
    public GameObject blackLosePannel;
    public GameObject whiteWinPannel;
    public GameObject alertFace;

    public Transform lifeBar;
  
    public AudioManagerScript ams;

    private GameObject gameTheme;

    public Difficulty gpm;

    public float distFromDoor = 6f;

    private bool isLocked;
    private bool isWon;
    private bool isLost;
    private bool showLife;

    public Slider hp;

    private static float health = 50.0f;

    private static bool isAlarm = false;

    public bool IsLocked()
    {
        return isLocked;
    }
    public bool IsWon()
    {
        return isWon;
    }

    // Start is called before the first frame update
    void Start()
    {
        isLocked = true;
        isWon = false;
        showLife = false;
        isLost = false;
        gameTheme = GameObject.Find("GameTheme");
        LevelStart();

    }

    void FixedUpdate()
    {
        if (isLost == true)
        {
            // After a loss, each physics step lowers the theme volume by 0.005 until the scene
            // changes.
            gameTheme.GetComponent<AudioSource>().volume -= 0.005f;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // The life bar slides down to y 450 while shown and up to 1000 while hidden, 5 units per
        // frame, so it can overshoot by under 5.
        if (showLife == true && lifeBar.position.y > 450)
        {
            lifeBar.Translate(Vector3.down * 5);
        }

        if (showLife == false && lifeBar.position.y < 1000)
        {
            lifeBar.Translate(Vector3.up * 5);
        }


    }

    public bool GetAlarm() {
        return isAlarm;
    }

    public void LevelStart()
    {
        hp.value = health;
        alertFace.SetActive(isAlarm);
        // Input stays locked for three seconds. DogCollision and DogMovement both check IsLocked.
        StartCoroutine(UnlockGame(3));
        showLife = true;
    }

    IEnumerator UnlockGame(int delay)
    {
        yield return new WaitForSeconds(delay);

        isLocked = false;


    }

    public void LevelWin()
    {
        isWon = true;
        isLocked = true;
        showLife = false;
        
        // The alarm flag mirrors whether the alert face is visible at the win, so the next level
        // starts with the same alert state.
        if (alertFace.activeSelf)
        {
            isAlarm = true;
        } else
        {
            isAlarm = false;
        }

        // The static field carries the slider's value into the next level's LevelStart.
        health = hp.value;
        blackWinPannel.SetActive(true);


    }

    public void LevelWinCut()
    {
        // Difficulty is raised before loading, so the next scene's scroll speed and GameWin check
        // read the new value.
        gpm.UpDiff();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void GameLose()
    {
        isLost = true;
        isLocked = true;
        // Score and difficulty reset here, but the static health and alarm keep their saved
        // values.
        gpm.Reset();
        blackLosePannel.SetActive(true);

    }

    public void GameLoseCut()
    {

        Destroy(GameObject.Find("GameTheme"));
        SceneManager.LoadScene("GameOber");

    }

    public void GameWin()
    {
        isLocked = true;
        isWon = true;
        showLife = false;
        // Clears the carried health and alarm so a new run starts at 50 with no alert. Score and
        // difficulty are not reset here.
        ResetValues();
        whiteWinPannel.SetActive(true);
    }
    public void ResetValues()
    {
        health = 50.0f;
        isAlarm = false;
    }
}
