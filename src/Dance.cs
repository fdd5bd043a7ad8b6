using UnityEngine;

/// <summary>
/// Stops person movement while layer 0 of the Animator is in the "dance" state.
/// </summary>
public class Dance : MonoBehaviour
{
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("dance"))
        {
            // Runs every frame, so the controller is turned back on as soon as the dance state
            // ends.
            gameObject.GetComponent<PersonController>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<PersonController>().enabled = true;
        }
    }
}
