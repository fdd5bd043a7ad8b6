/*
 * Keeps the list of scientists placed in the lab and writes each name to the UI log as it is
 * added.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunLog : MonoBehaviour
{
    [SerializeField] private string myText = "Scientist #";
    [SerializeField] private Color myColor = Color.black;
    [SerializeField] public TextLogControl logControl;
    
    public GameObject Lab;
    public GameObject Hospital;
    /// <summary>
    /// OnClick removes entries from this list by matching names.
    /// </summary>
    public List<GameObject> scientistsInLab;


    void Start()
    {
        scientistsInLab = new List<GameObject>();
    }
    public void LogText(GameObject scientist)
    {
        scientistsInLab.Add(scientist);
        logControl.LogText(scientist.name, myColor);
    }
}
