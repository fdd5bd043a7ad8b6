using System.Collections;
using UnityEngine;

/// <summary>
/// Counts the scientists inside the lab and adds their science every second of game time.
/// </summary>
public class LabBuilding : MonoBehaviour
{
    public Vector3 doorPosition;
    public int labUpkeep;
    public int scientistWorth;
    public int nScientists;
    private GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        StartCoroutine(MakeScience());
    }

    IEnumerator MakeScience()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            gameManager.totalScience += nScientists * scientistWorth;
        }
    }

    // Drops each picked-up scientist at the door, on the way in.
    void OnMouseDown()
    {
        foreach (GameObject person in GameObject.FindGameObjectsWithTag("Person"))
        {
            PersonController personController = person.GetComponent<PersonController>();
            if (personController.selected && personController.isScientist)
            {
                personController.selected = false;
                person.transform.position = doorPosition;
                person.GetComponent<Scientist>().goingToLab = true;
            }
        }
    }

    public void PushScientist()
    {
        nScientists++;
    }

    /// <summary>
    /// Lets a scientist out again, undoing what Scientist.Update did when they went in.
    /// </summary>
    public void PopScientist(GameObject scientist)
    {
        nScientists--;
        PersonController personController = scientist.GetComponent<PersonController>();
        scientist.GetComponent<MeshRenderer>().enabled = true;
        scientist.transform.Find("Projector").gameObject.GetComponent<Projector>().enabled = true;
        if (personController.cube)
        {
            personController.cube.SetActive(true);
        }
        personController.enabled = true;
        scientist.GetComponent<Scientist>().enabled = true;
        scientist.GetComponent<Scientist>().inLab = false;
    }
}
