using UnityEngine;

/// <summary>
/// Holds the game's totals and keeps the population, infected and scientist counts current each
/// frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject[] population = new GameObject[0];
    public int infected;
    public int scientists;

    public int totalMoney;
    public int profit;
    public int maintenance;
    public int totalScience;
    public int totalHP;
    public float cure;
    public float goal;

    void Update()
    {
        population = GameObject.FindGameObjectsWithTag("Person");
        infected = 0;
        scientists = 0;
        foreach (GameObject person in population)
        {
            if (person.GetComponent<PersonController>().infected)
            {
                infected++;
            }
            // Layer 9 is the scientist layer, as in Economy.
            if (person.layer == 9)
            {
                scientists++;
            }
        }
    }
}
