/*
 * Handles a click on a log entry: the entry's text is matched against scientist names in the
 * building's RunLog. A match on layer 9 is taken out of that list and handed back to the lab
 * through PopScientist, and any match removes the entry's parent object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OnClick : MonoBehaviour
{
    public TextLogItem textLogItem;
    public RunLog runLog;
    public TextLogControl textControl;
    public GameObject Building;

    // Start is called before the first frame update
    void Start()
    {
        runLog = Building.GetComponent<RunLog>();
    }

    public void OnMouseClick()
    {
        string scientistText = textLogItem.GetText();
        // ToList iterates a copy, so removing from scientistsInLab inside the loop does not break
        // the enumeration.
        foreach(var sci in runLog.scientistsInLab.ToList())
        {
            if (sci.name == scientistText)
            {
                if (sci.layer == 9)
                {
                    runLog.scientistsInLab.Remove(sci);
                    runLog.Lab.GetComponent<LabBuilding>().PopScientist(sci);
                    Destroy(transform.parent.gameObject);
                }
                else
                {
                    Destroy(transform.parent.gameObject);
                }
            }
            
            
        }
    }
}
