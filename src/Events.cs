/*
 * Fires one-off random events during a level. FixedUpdate polls each event's trigger check once
 * the level has run 7 seconds, the pause menu is not paused, and no event canvas is showing. A
 * triggered event applies its effect, shows its canvas, sets its flag and sets the PauseMenu
 * timeScale to 0. AcceptEvent, or one of the two convention choices, later hides the canvas and
 * sets timeScale back to 1. The convention choices either spawn two scientists or add cure points.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

public class Events : MonoBehaviour
{
    /// <summary>
    /// Each flag is only ever set to true in this class, so each event shows its canvas at most
    /// once while this component exists.
    /// </summary>
    bool moneyEvent = false;
    int moneyEventTimer;
    bool scienceBreakthroughEvent = false;
    int scienceBreakthroughTimer;
    bool vaccineEvent = false;
    int vaccineEventTimer;
    bool peopleEvent = false;
    bool conventionEvent = false;
    bool conventionEventLuck = false;
    bool partyEvent = false;

    public GameObject gameManager;
    public GameObject pauseMenu;

    public GameObject person;
    public GameObject scientist;
    public GameObject labDoor;
    public GameObject moneyEventCanvas;
    public GameObject scienceBreakthroughEventCanvas; 
    public GameObject vaccineEventCanvas;
    public GameObject peopleEventCanvas;
    public GameObject conventionEventCanvas;
    public GameObject partyEventCanvas;

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        // AnyEventActive is read once before the checks. Two events can therefore trigger in the
        // same step, but no checks run while a canvas is up.
        if (!pauseMenu.GetComponent<PauseMenu>().isPaused && !AnyEventActive() && Time.timeSinceLevelLoad >= 7.0f)
        {
            if (!moneyEvent)
            {
                CheckMoneyEvent();
            }
            if (!vaccineEvent)
            {
                CheckVaccineEvent();
            }
            if (!peopleEvent)
            {
                CheckPeopleEvent();
            }
            if (!conventionEvent)
            {
                CheckConventionEvent();
            }
           
            // The party event can only fire during the first 60 seconds of the level.
            if (Time.timeSinceLevelLoad <= 60f && !partyEvent)
            {
                CheckPartyEvent();
            }
            
        }
    }

    public bool AnyEventActive()
    {
        // This lists five canvases; scienceBreakthroughEventCanvas is not among them.
        return moneyEventCanvas.active || vaccineEventCanvas.active || peopleEventCanvas.active || conventionEventCanvas.active || partyEventCanvas.active;

    }

    /// <summary>
    /// The convention canvas is not hidden here; ExtraScientists and ExtraSciencePoints close it
    /// themselves.
    /// </summary>
    public void AcceptEvent()
    {
        moneyEventCanvas.SetActive(false);
        vaccineEventCanvas.SetActive(false);
        peopleEventCanvas.SetActive(false);
        partyEventCanvas.SetActive(false);
        pauseMenu.GetComponent<PauseMenu>().timeScale = 1;
    }


    void CheckMoneyEvent()
    {
        // Needs money under 30 and a last-step profit below -10. Then Random.Range(0,100) > 20
        // passes for 79 of 100 values on each step.
        if(gameManager.GetComponent<GameManager>().totalMoney < 30 && 
            gameManager.GetComponent<GameManager>().profit < -10 && Random.Range(0,100) > 20)
        {
            moneyEventCanvas.SetActive(true);
            gameManager.GetComponent<GameManager>().totalMoney += 300;
            moneyEvent = true;
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;


        }
    }

    void CheckVaccineEvent()
    {
        // Infected must exceed population / 1.6; with 80 people that is more than 50. The random
        // test then passes on 64 of 100 values.
        if (gameManager.GetComponent<GameManager>().infected > 
            (gameManager.GetComponent<GameManager>().population.Length) / 1.6 && 
            Random.Range(0,100) > 35)
        {

            // Cures infected people in population order and paints their cube white. It stops once
            // count reaches half of GameManager.infected; with 60 infected, it stops after 30
            // cures.
            int count = 0;
            foreach(GameObject person in gameManager.GetComponent<GameManager>().population)
            {
                if (person.GetComponent<PersonController>().infected)
                {
                    person.GetComponent<PersonController>().infected = false;
                    person.GetComponent<PersonController>().infectious = 0.0f;
                    person.GetComponent<PersonController>().cube.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
                    count ++;

                }

                if (count >= (gameManager.GetComponent<GameManager>().infected / 2) )
                {
                    vaccineEventCanvas.SetActive(true);
                    vaccineEvent = true;

                    pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
                    return;
                }
            }
            // If the loop ends before the threshold is reached, the people already cured stay
            // cured. The flag stays false, so the check can run again.
            return;
        }

        return;
    }

    void CheckPeopleEvent()
    {
        // Needs money above 750 and the cure/goal ratio at least 0.30. The random test then passes
        // on 30 of 100 values.
        if (gameManager.GetComponent<GameManager>().totalMoney > 750 &&
            (gameManager.GetComponent<GameManager>().cure / 
            gameManager.GetComponent<GameManager>().goal) >= 0.30 &&
            Random.Range(0, 100) >= 70)
        {

            GameObject[] destinies = GameObject.FindGameObjectsWithTag("Destiny");

            // Spawns a third of the current population. Random.Range with ints excludes the
            // maximum, so any destiny can be chosen.
            for (int i = 0; i < gameManager.GetComponent<GameManager>().population.Length / 3; i++)
            {
                int randomIndex = Random.Range(0, destinies.Length);
                // Clones one of the first six children of the person template (indices 0 to 5) at
                // a random destiny point. The clone is then enabled, because the template children
                // may be inactive.
                GameObject p = Instantiate(person.transform.GetChild(Random.Range(0,6)).gameObject, destinies[randomIndex].transform.position, Quaternion.identity);
                p.name = "new person" + i;
                p.GetComponent<PersonController>().enabled = true;
                p.SetActive(true);
            }
            peopleEvent = true;
            peopleEventCanvas.SetActive(true);
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
        }
    }

    void CheckConventionEvent()
    {
        if(SceneManager.GetActiveScene().name != "Level 3" && Random.Range(0, 100) >= 95)
        {
            conventionEvent = true;
            conventionEventCanvas.SetActive(true);
            pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
        }
    }

    void CheckPartyEvent()
    {
        // Passes on 20 of 100 values per step.
        if (Random.Range(0, 100) >= 80)
        {
            int count = 0;
            foreach(GameObject person in gameManager.GetComponent<GameManager>().population)
            {
                if(!person.GetComponent<PersonController>().infected && !person.GetComponent<PersonController>().isScientist)
                {
                    person.GetComponent<PersonController>().infected = true;
                    person.GetComponent<PersonController>().infectious = 120;
                    count++;
                }

                // Stops after infecting population/5 people, for example 10 of 50. With fewer than
                // 5 people the threshold is 0, so the event fires on the first person checked,
                // even if nobody was infected.
                if (count >= (gameManager.GetComponent<GameManager>().population.Length / 5))
                {
                    partyEventCanvas.SetActive(true);
                    partyEvent = true;
                    pauseMenu.GetComponent<PauseMenu>().timeScale = 0;
                    break;
                }
            }
        }
        // This runs on the same step the flag is set. After that, FixedUpdate skips this check
        // because partyEvent is true.
        if (partyEvent)
        {
            foreach(GameObject person in gameManager.GetComponent<GameManager>().population)
            {
                Debug.Log("HERE");
                Debug.Log(person.name);
                // Dance disables each person's PersonController while the "dance" state plays, so
                // people stop moving during the party.
                person.GetComponent<Animator>().Play("dance");
            }
        }
    }

    //Convention Engagement event options
    public void ExtraScientists()
    {
        for (int i = 0; i < 2; i++)
        {
            // Spawns two scientists from the first two children of the scientist template at the
            // lab door. Each is wired to the Lab and Hospital objects found by tag.
            GameObject person = Instantiate(scientist.transform.GetChild(Random.Range(0, 2)).gameObject, labDoor.transform.position, Quaternion.identity);
            person.GetComponent<Scientist>().Lab = GameObject.FindGameObjectWithTag("Lab");
            person.GetComponent<Scientist>().Hospital = GameObject.FindGameObjectWithTag("Hospital");
            // The two numbers are appended as text, not added. With scientists 3, nScientists 4
            // and i 1, the name becomes "Scientist 35".
            person.name = "Scientist " + gameManager.GetComponent<GameManager>().scientists + (person.GetComponent<Scientist>().Lab.GetComponent<LabBuilding>().nScientists + i);
            // Economy adds this upkeep to maintenance for scientists it finds on layer 9.
            person.GetComponent<Scientist>().upkeep = 5;
            person.GetComponent<PersonController>().enabled = true;
            person.GetComponent<Scientist>().enabled = true;
            person.GetComponent<Scientist>().personSpeed = 3.5f;
            person.SetActive(true);
        }
        conventionEventCanvas.SetActive(false);
        pauseMenu.GetComponent<PauseMenu>().timeScale = 1;
    }

    public void ExtraSciencePoints()
    {
        // Adds 100 directly to GameManager.cure, the value CheckPeopleEvent compares against goal.
        gameManager.GetComponent<GameManager>().cure += 100;
        conventionEventCanvas.SetActive(false);
        pauseMenu.GetComponent<PauseMenu>().timeScale = 1;
    }
}
