using UnityEngine;

/// <summary>
/// Tells whether the lab menu or the hospital menu is open.
/// </summary>
public class MenuSwitch : MonoBehaviour
{
    public bool AnyMenusActive()
    {
        // Only active objects are found by tag, so a closed menu is not found.
        return GameObject.FindGameObjectWithTag("LabMenu") != null || GameObject.FindGameObjectWithTag("HospitalMenu") != null;
    }
}
