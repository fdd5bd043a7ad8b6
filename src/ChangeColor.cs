/*
 * Tints this object's material once at start by tag: roads grey, buildings and people a random HSV
 * colour. Reading rend.material gives each object its own material copy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeColor : MonoBehaviour
{
    private Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
        if (gameObject.tag == "Road")
            rend.material.SetColor("_Color", Color.grey);
        else if (gameObject.tag == "Building")
            rend.material.SetColor("_Color", Random.ColorHSV());
        else if (gameObject.tag == "Person")
            rend.material.SetColor("_Color", Random.ColorHSV());
    }

    void Update()
    {
        
    }
}
