/*
 * A button handler that spends cost HP to discharge one patient from the hospital. It only does so
 * when that hospital has at least one patient and one doctor. Afterward it destroys the button's
 * parent object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cure : MonoBehaviour
{

    public GameObject hospital;
    public GameManager gameManager;
    public int cost;

    public void OnClick()
    {
        if (gameManager.totalHP >= cost)
        {
            int patients = hospital.GetComponent<HospitalBuilding>().patients.Count;
            int doctors = hospital.GetComponent<HospitalBuilding>().doctors.Count;

            if (patients > 0 && doctors > 0)
            {
                gameManager.totalHP -= cost;
                hospital.GetComponent<HospitalBuilding>().PopPatient();
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
