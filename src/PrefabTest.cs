/*
 * Each press of the D key spawns an unrotated copy of the prefab at this object's position.
 */
using UnityEngine;

public class PrefabTest : MonoBehaviour
{
    public GameObject prefab;
    private GameObject prefabClone;

    void Update()
    {
        if (Input.GetKeyDown("d"))
        {
            prefabClone = Instantiate(prefab, transform.position, Quaternion.identity);
        }
    }
}
