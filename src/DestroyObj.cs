/*
 * Destroys this object's parent and its children, including this object.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour
{
    void DestroyObject()
    {
        if (gameObject.transform.parent.gameObject != null)
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
