using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Admits patients and doctors; each doctor adds 1 HP every second of game time.
/// </summary>
public class HospitalBuilding : MonoBehaviour
{
    public Vector3 doorPosition;
    public int capacity;
    public int hospitalUpkeep;
    public TextLogControl logControl;
    public List<GameObject> patients = new List<GameObject>();
    public List<GameObject> doctors = new List<GameObject>();
    private GameManager gameManager;

    public int nPatients
    {
        get { return patients.Count; }
    }

    public int nDoctors
    {
        get { return doctors.Count; }
    }

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        StartCoroutine(MakeHP());
    }

    IEnumerator MakeHP()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            gameManager.totalHP += nDoctors;
        }
    }

    // Drops each picked-up person at the door, on the way in.
    void OnMouseDown()
    {
        foreach (GameObject person in GameObject.FindGameObjectsWithTag("Person"))
        {
            PersonController personController = person.GetComponent<PersonController>();
            if (personController.selected)
            {
                personController.selected = false;
                person.transform.position = doorPosition;
                personController.targetPos = doorPosition;
                personController.goingToHospital = true;
            }
        }
    }

    public void addPatient(GameObject patient)
    {
        patients.Add(patient);
    }

    public void addDoctor(GameObject doctor)
    {
        doctors.Add(doctor);
    }

    /// <summary>
    /// The first patient leaves the list and comes out at the door after GetCure's wait.
    /// </summary>
    public void PopPatient()
    {
        GameObject patient = patients[0];
        patients.RemoveAt(0);
        StartCoroutine(patient.GetComponent<PersonController>().GetCure());
    }
}
