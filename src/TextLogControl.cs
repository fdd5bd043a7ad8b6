/*
 * Adds a line to an on-screen log by cloning a hidden template text object, setting its text and
 * colour, and placing it under the template's parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextLogControl : MonoBehaviour
{
    [SerializeField] private GameObject textTemplate;
    public List<GameObject> occupationText;

    public void Start()
    {
        occupationText = new List<GameObject>();
    }
    public void LogText(string newTextString, Color newColor)
    {
       GameObject newText = GameObject.Instantiate(textTemplate);
       newText.SetActive(true);
       newText.GetComponent<TextLogItem>().SetText(newTextString, newColor);
       
       // Passing false keeps the clone's local layout values instead of its world position, as UI
       // elements expect.
       newText.transform.SetParent(textTemplate.transform.parent, false);
       occupationText.Add(newText);

    }
}
