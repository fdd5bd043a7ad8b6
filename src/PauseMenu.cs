/*
 * Escape toggles a pause. Pause saves the running time scale, sets it to zero and shows the menu,
 * and Resume restores the saved scale and hides the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public bool isPaused;
    public GameObject gameManager;
    // The menu that is shown; this object stays active so that Update keeps reading Escape.
    public GameObject pauseMenuUI;
    public float timeScale = 1f;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
                Resume();
            else
                Pause();
        }
    }
    
    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = timeScale;
        isPaused = false;
    }

    public void Pause()
    {
        // Only a nonzero scale is saved, so pausing while time is already stopped keeps the
        // earlier value; Tutorial also writes timeScale to choose what Resume restores.
        if (Time.timeScale != 0)
        {
            timeScale = Time.timeScale;
        }
        Time.timeScale = 0f;
        pauseMenuUI.SetActive(true);
        isPaused = true;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
