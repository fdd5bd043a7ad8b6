/*
 * Walks the player through numbered tutorial panels tracked by tutorialNumber. The step advances
 * in three ways. Next handles button presses, some only while the lab or hospital menu is open.
 * Update moves on when game totals or hospital patient counts reach a threshold. Close hides every
 * panel and moves one step. Setting PauseMenu.timeScale to 0 or 1 chooses the speed Resume returns
 * to, so a panel shown from a pause keeps the game stopped until Close.
 */
using System;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    //Main things
    public GameObject gameManager;
    public GameObject hospital;
    public GameObject pauseMenu;
    public GameObject labMenu;
    public GameObject hospitalMenu;
    public GameObject perksMenu;
    public GameObject cure;
    public GameObject hire;
    public GameObject vaccineButton;
    public GameObject person;
    /// <summary>
    /// Current step, starting at 1; every branch checks for one exact value, so a step no branch
    /// matches waits for Close.
    /// </summary>
    int tutorialNumber;

    //all text objects:

    public GameObject welcome;
    public GameObject drag;
    public GameObject lab;
    public GameObject lab2;
    public GameObject lab3;
    public GameObject lab4;
    public GameObject hospitalT;
    public GameObject hospitalT2;
    public GameObject hospitalT3;
    public GameObject hospitalT4;
    public GameObject patient;
    public GameObject patient2;
    public GameObject vaccine;
    public GameObject vaccine2;
    public GameObject vaccine3;
    public GameObject vaccine4;
    void Start()
    {
        welcome.SetActive(true);
        tutorialNumber = 1;
        // Resuming from the pause menu now leaves time stopped until Close sets this back to 1.
        pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
    }

    void Update()
    {
        // This branch does not change the step, so it runs again every frame until Next, pressed
        // at step 3 with the lab menu open, moves it to 4.
        if (gameManager.GetComponent<GameManager>().totalScience >= 1 && tutorialNumber == 3)
        {
            lab.SetActive(true);
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
            Debug.Log(tutorialNumber);
        }

        if (gameManager.GetComponent<GameManager>().totalScience >= 5 && tutorialNumber == 7)
        {
            hospital.SetActive(true);
            hospitalT.SetActive(true);
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }

        if (gameManager.GetComponent<GameManager>().totalHP >= 5 && tutorialNumber == 12)
        {
            tutorialNumber += 1;
            // Integer Range excludes its top, so one of the first six children of person is cloned
            // at the origin; infectious 120 is above the 100 at which PersonController marks
            // someone infected.
            var pers = Instantiate( person.transform.GetChild(UnityEngine.Random.Range(0, 6)).gameObject, new Vector3(0, 0, 0), Quaternion.identity);
            pers.GetComponent<PersonController>().enabled = true;
            pers.SetActive(true);
            pers.GetComponent<PersonController>().infectious = 120;
            pers.GetComponent<PersonController>().infected = true;
            pers.name = "Patient 1";
            patient.SetActive(true);
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
            Debug.Log(tutorialNumber);
        }

        // Step 14 waits until the hospital holds at least one patient.
        if (hospital.GetComponent<HospitalBuilding>().nPatients >= 1 && tutorialNumber == 14)
        {
            tutorialNumber += 1;
            patient2.SetActive(true);
            Debug.Log(tutorialNumber);
        }

        // Step 16 then waits until the hospital is empty again before showing the vaccine panel.
        if (hospital.GetComponent<HospitalBuilding>().nPatients == 0 && tutorialNumber == 16)
        {
            tutorialNumber += 1;
            vaccineButton.SetActive(true);
            vaccine.SetActive(true);
        }
        

    }

    /// <summary>
    /// Each branch swaps one panel for the next and advances one step; at steps 3 and 8 to 10 this
    /// needs the matching menu to be active, and at unlisted steps Next does nothing.
    /// </summary>
    public void Next()
    {
        if (tutorialNumber == 1)
        {
            welcome.SetActive(false);
            drag.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 3 && labMenu.activeSelf == true)
        {
            lab.SetActive(false);
            lab2.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 4)
        {
            lab2.SetActive(false);
            lab3.SetActive(true);
            cure.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);

        }
        else if (tutorialNumber == 5)
        {
            lab3.SetActive(false);
            lab4.SetActive(true);
            hire.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 8 && hospitalMenu.activeSelf == true)
        {
            hospitalT.SetActive(false);
            hospitalT2.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 9 && hospitalMenu.activeSelf == true)
        {
            hospitalT2.SetActive(false);
            hospitalT3.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 10 && hospitalMenu.activeSelf == true)
        {
            hospitalT3.SetActive(false);
            hospitalT4.SetActive(true);
            tutorialNumber += 1;
            Debug.Log(tutorialNumber);
        }
        else if (tutorialNumber == 17)
        {
            
            vaccine.SetActive(false);
            vaccine2.SetActive(true);
            tutorialNumber += 1;
        }
        else if (tutorialNumber == 18)
        {
            vaccine2.SetActive(false);
            vaccine3.SetActive(true);
            tutorialNumber += 1;
        }
        else if (tutorialNumber == 19)
        {
            vaccine3.SetActive(false);
            vaccine4.SetActive(true);
            // Sets totalScience to 1000 outright, replacing whatever had been earned.
            gameManager.GetComponent<GameManager>().totalScience = 1000; 
            tutorialNumber += 1;
        }
    }

    /// <summary>
    /// Hides all sixteen panels whatever the step, adds one to the step and sets the restore speed
    /// back to 1. Closing after steps 2, 6, 11, 13 and 15 is what reaches the next condition
    /// checked in Update.
    /// </summary>
    public void Close()
    {
        welcome.SetActive(false);
        drag.SetActive(false);
        lab.SetActive(false);
        lab2.SetActive(false);
        lab3.SetActive(false);
        lab4.SetActive(false);
        hospitalT.SetActive(false);
        hospitalT2.SetActive(false);
        hospitalT3.SetActive(false);
        hospitalT4.SetActive(false);
        patient.SetActive(false);
        patient2.SetActive(false);
        vaccine.SetActive(false);
        vaccine2.SetActive(false);
        vaccine3.SetActive(false);
        vaccine4.SetActive(false);
        
        tutorialNumber +=1;
        pauseMenu.GetComponent<PauseMenu>().timeScale = 1;
        Debug.Log(tutorialNumber);
    }
}
