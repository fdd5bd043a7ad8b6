/*
 * Drives a scientist's trip to the lab. While goingToLab is set, it keeps pointing the
 * PersonController at the lab door. On arrival it records the scientist in the lab's RunLog, tells
 * LabBuilding, then hides the body and disables movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scientist : PersonController
{
    public int upkeep = 10;
    private PersonController personController;
    public bool inLab;
    public bool goingToLab;
   
    // Start is called before the first frame update
    void Start()
    {
        personController = GetComponent<PersonController>();
        goingToLab = false;
    }


    // Update is called once per frame
    void Update()
    {
        
        // Speed is forced to 0.5 every frame because PersonController.Start leaves it at 0.
        personController.personSpeed = 0.5f;
        
        if (goingToLab == true)
        {
            personController.targetPos = Lab.GetComponent<LabBuilding>().doorPosition;
            if (personController.arrived)
            {
                // The inLab flag keeps the same scientist from being logged into RunLog twice.
                if (inLab == false)
                {
                    runLog = Lab.GetComponent<RunLog>();
                    runLog.LogText(gameObject);
                }
                inLab = true;
                goingToLab = false;
                Lab.GetComponent<LabBuilding>().PushScientist();
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                this.gameObject.transform.Find("Projector").gameObject.GetComponent<Projector>().enabled = false;
                personController.personSpeed = 0;
                // Both components are disabled so neither Update runs while the scientist is
                // inside.
                GetComponent<PersonController>().enabled = false;
                gameObject.GetComponent<Scientist>().enabled = false;

                if (personController.cube)
                {
                    personController.cube.SetActive(false);
                }    
            }
        }
    }
}
