/*
 * Wraps the Text component on this object; OnClick reads the text back to find a scientist.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLogItem : MonoBehaviour
{
    public void SetText(string myText, Color myColor)
    {
        GetComponent<Text>().text = myText;
        GetComponent<Text>().color = myColor;
    }

    public string GetText()
    {
        return GetComponent<Text>().text;
    }
}
