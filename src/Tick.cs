using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tick : MonoBehaviour
{
    public int seconds;
    public Text ButtonText;
    bool curing;

    // Update is called once per frame
    void Update()
    {
        if (curing == true)
        {
            // After the count ends the label keeps showing 0.
            ButtonText.text = "Curing:  " + seconds;
        }
    }

    public void cure()
    {
        // A second press while counting would start a second countdown on the same seconds.
        if (curing == true)
        {
            return;
        }
        curing = true;
        StartCoroutine(tickclock());
    }

    /// <summary>
    /// Counts down one second of game time per step, so it freezes while timeScale is 0; it stops
    /// at 0, and a non-positive start ends at once.
    /// </summary>
    IEnumerator tickclock()
    {
        while (seconds > 0)
        {
            yield return new WaitForSeconds(1);
            seconds -= 1;
        }
    }
}
