/*
 * Runs the money loop for a level. Each physics step it recomputes upkeep from scientists,
 * hospital and lab, writes it to GameManager, and adds the healthy population times personWorth
 * minus that upkeep to totalMoney. The four buy methods are upgrade buttons that spend money, and
 * science for the lab ones. Each adds one to personWorth or to the lab's scientistWorth and
 * destroys its text object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Economy : MonoBehaviour
{

    public GameObject gameManager;
    public GameObject lab;
    public GameObject hospital;

    public int personWorth;

    public int scientistsUpkeep;
  
    private int maintenance;

    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;

    void Start()
    {
        // This is only a starting value; GenerateMoney refreshes maintenance before every use.
        maintenance = gameManager.GetComponent<GameManager>().maintenance;
    }

    void FixedUpdate()
    {
        // Only the uninfected earn money, so the amount falls as infections spread.
        int population = gameManager.GetComponent<GameManager>().population.Length;
        int infected = gameManager.GetComponent<GameManager>().infected;

        if (population > 0)
        {
            // With no population nothing is added, and upkeep is not charged either.
            GenerateMoney (population - infected);
        }
    }



    public void GenerateMoney (int value)
        {
            updateMaintenance();
            // Example: 40 people with 10 infected, personWorth 2 and maintenance 25 give 30*2-25 =
            // 35 per step. The result can be negative, and profit keeps only this step's value,
            // which Events reads to trigger its money event.
            int added = value * personWorth - maintenance;

            gameManager.GetComponent<GameManager>().totalMoney += added;
            gameManager.GetComponent<GameManager>().profit = added;
        }

    public void updateMaintenance()
    {
        GameObject[] people = GameObject.FindGameObjectsWithTag("Person");
        int scientistMaintenance = 0;
        for (int i = 0; i < people.Length; i++)
        {
            // Layer 9 marks scientists here. Each one found adds the upkeep set on its Scientist
            // component.
            if(people[i].layer == 9)
            {
                scientistMaintenance += people[i].GetComponent<Scientist>().upkeep;
            }
        }
        int hospitalMaintenance = hospital.GetComponent<HospitalBuilding>().hospitalUpkeep;
        int labMaintenance = lab.GetComponent<LabBuilding>().labUpkeep;

        // The total is also written to GameManager so other code sees current upkeep.
        maintenance = scientistMaintenance + hospitalMaintenance + labMaintenance;
        gameManager.GetComponent<GameManager>().maintenance = maintenance;
    }

    //STATE REGION BUTTONS

    //person worth
    public void buyEfficiencyP1()
    {
        // The second personWorth tier costs 1000 instead of 300. Both add the same +1.
        if (gameManager.GetComponent<GameManager>().totalMoney >= 300)
        {
            personWorth++;
            gameManager.GetComponent<GameManager>().totalMoney -= 300;
            Destroy(text1);
        }
    }

    public void buyEfficiencyP2()
    {
        if (gameManager.GetComponent<GameManager>().totalMoney >= 1000)
        {
            personWorth++;
            gameManager.GetComponent<GameManager>().totalMoney -= 1000; 
            Destroy(text3);
        }
    }

    //science for lab 
    public void buyEfficiencyS1()
    {
        // Lab upgrades need both resources; nothing is spent unless both thresholds are met.
        if (gameManager.GetComponent<GameManager>().totalMoney >= 300 &&
            gameManager.GetComponent<GameManager>().totalScience >= 25)
        {
            lab.GetComponent<LabBuilding>().scientistWorth++;
            gameManager.GetComponent<GameManager>().totalMoney -= 300;
            gameManager.GetComponent<GameManager>().totalScience -= 25;
            Destroy(text2);
        }
    }

    public void buyEfficiencyS2()
    {
        if (gameManager.GetComponent<GameManager>().totalMoney >= 1000 &&
            gameManager.GetComponent<GameManager>().totalScience >= 50)
        {
            lab.GetComponent<LabBuilding>().scientistWorth++;
            gameManager.GetComponent<GameManager>().totalMoney -= 1000;
            gameManager.GetComponent<GameManager>().totalScience -= 50;
            Destroy(text4);
        }
    }

}
