/*
 * Runs a round: it shows the whole seconds since the scene started as the score, pauses and
 * resumes on Escape, and ends the game once the player's collision sets the static dead flag.
 * Start resets dead and Time.timeScale because a static field and the global time scale both
 * survive a reload through loadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject pauseImage;
    public GameObject endImage;
    public Text score;
    public static bool dead = false;

    private int time;

    void Start()
    {
        pauseImage.SetActive(false);
        endImage.SetActive(false);
        dead = false;
        time = (int)Time.time;
        Time.timeScale = 1;
    }

    private void Update() 
    {
        updateScore();

        // endGame repeats every frame while dead, but the high score is only written when it is
        // beaten.
        if (dead)
        {
            endGame();
        }

        // Pausing is blocked after death so the toggle cannot set timeScale back to 1.
        if (Input.GetKeyDown(KeyCode.Escape) && !dead)
        {
            togglePause();
        }
    }

    /// <summary>
    /// Enemies that reach this object's trigger are destroyed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            Destroy(other.gameObject);
        }
    }

    void updateScore()
    {
        // Time.time is scaled, so the score stops counting while paused or after death.
        score.text = ((int)Time.time - time).ToString();
    }

    public void togglePause()
    {
        Time.timeScale = 1 - Time.timeScale; // Поменяли местами 0 и 1

        if (GameObject.FindGameObjectWithTag("Player"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().enabled = !GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().enabled;
        }
        pauseImage.SetActive(!pauseImage.activeSelf);
    }

    public void endGame()
    {   
        Time.timeScale = 0;
        endImage.SetActive(true);   
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().enabled = false;
        if ((int)Time.time - time > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", (int)Time.time - time);
        }
    }

    public void loadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
