using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a person along the A* path between buildings, builds up infection near infected people,
/// and handles entering the hospital.
/// </summary>
public class PersonController : MonoBehaviour
{
    public Vector3[] dest;
    public Vector3 targetPos;
    bool moving;
    public int nBuildings;
    private Quaternion personRotation;
    private Vector3 lookAtTarget;
    public float personSpeed;
    private float rotationSpeed;
    public bool arrived;
    public bool goingToHospital;
    public bool inHospital;
    public float inHospitalTime;
    public RunLog runLog;
    public GameObject Lab;
    public GameObject Hospital;
    bool collisionDetectorRight;
    bool collisionDetectorLeft;
    private GameObject AStarObject;
    private PathFinding pathFinder;
    private GameObject gameManager;
    private GameObject[] pop;
    private List<Node> path;
    private Grid     grid;
    
    public bool selected;
    public GameObject marker;
    public bool infected;
    private Vector2 initialMousePos;
    private bool inRadiusOfInfection;
    public float infectious;

    //scientist check
    public bool isScientist;
    public GameObject cube;
    // Start is called before the first frame update
    void Start()
    {
        // Speed starts at 0, so a plain person never moves until something else raises
        // personSpeed; Scientist sets it to 0.5 every frame.
        personSpeed = 0.0f;
        rotationSpeed = 8.0f;
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Destiny"); //an array of objects in the destiny tag
        nBuildings = buildings.Length; //getting the number of destinations/objects in the destiny tag
        dest = new Vector3[nBuildings]; //an array of the positions of the objects in the destiny tag
        Lab = GameObject.FindGameObjectWithTag("Lab");
        Hospital = GameObject.FindGameObjectWithTag("Hospital");
        runLog = Lab.GetComponent<RunLog>();
        for (int i = 0; i < nBuildings; i++)
            dest[i] = buildings[i].transform.position; //position of the object at the index i of the array of objects at the destiny tag
        moving = false;
        arrived = false;
        goingToHospital = false;
        inHospitalTime = 0f;
        inHospital = false;
        // Needs at least one object tagged "Destiny", or Random.Range(0, 0) returns 0 and indexing
        // dest throws.
        targetPos = dest[UnityEngine.Random.Range(0, nBuildings)];
        //gets object with tag of A*
        AStarObject = GameObject.FindGameObjectWithTag("A*");
        pathFinder = AStarObject.GetComponent<PathFinding>();
        grid = AStarObject.GetComponent<Grid>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        pop = gameManager.GetComponent<GameManager>().population;
        //check if this person is infected, if they are makes them infected
        if (infected)
        {
            // Any value above the 100 threshold in Update marks the person as infected on the
            // first frame.
            infectious = 120;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        //updated population
        pop = gameManager.GetComponent<GameManager>().population;
        
        inRadiusOfInfection = false;
        // The path is recomputed every frame because both the person and the target move.
        // The grid is shared, so a search that finds no route must not leave another person's path.
        grid.path = null;
        pathFinder.FindPath(transform.position, targetPos);
        grid = pathFinder.grid;
        path = grid.path;
        // An empty path means the person is standing on the target node, so they count as arrived
        // and a new random building is picked.
        if (path != null && path.Count == 0)
        {
            arrived = true;
            moving = false;
            targetPos = dest[UnityEngine.Random.Range(0, nBuildings)];
            pathFinder.target = targetPos;
        }
        else if (path != null)
        {
            arrived = false;
            // The path leaves out the node the person is on, so the next step is path[0].
            Move(path[0].worldPos);
        }

        // Infection is a meter: above 100 the person becomes infected, and in this code nothing
        // but the hospital branches clears it.
        if (infectious > 100)
        {
            infected = true;
            //changes color of the boi
            cube.GetComponent<Renderer>().material.color = new Color32(255, 64, 64, 255);
        }
        // Each infected neighbour in range adds 0.3 per frame, so two neighbours fill the meter
        // twice as fast; the rate depends on frame rate, not time.
        foreach (var person in pop)
        {
            if (person != this.gameObject && !infected)
            {
                if (inRadius(person) && person.GetComponent<PersonController>().infected == true)
                    { 
                        inRadiusOfInfection = true;
                        infectious += 0.3f;
                    }
            }
        }
        // Outside any infection radius the meter drains by 0.15 per frame, but never below 10; for
        // example it goes from 50 to 10 in about 267 frames.
        if (inRadiusOfInfection == false && infected == false && infectious > 10)
        {
            infectious -= 0.15f;
        }
        if (goingToHospital && arrived)
        {
            if (infected || isScientist)
            {
                // Only uninfected scientists can become doctors, and the hospital is limited to 3
                // of them.
                if (isScientist && !infected && Hospital.GetComponent<HospitalBuilding>().nDoctors < 3)
                {
                    Debug.Log("are you adding more doctors you dick? ");
                    Hospital.GetComponent<HospitalBuilding>().addDoctor(this.gameObject);
                    infectious = 0;
                    infected = false;
                    targetPos = Hospital.GetComponent<HospitalBuilding>().doorPosition;
                    this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                    this.gameObject.transform.Find("Projector").gameObject.GetComponent<Projector>().enabled = false;
                    personSpeed = 0;
                    // With the component disabled, Update stops; the person is hidden and moved
                    // far away rather than destroyed, so LeftHospital can bring them back.
                    this.enabled = false;
                    cube.SetActive(false);
                    goingToHospital = false;
                    inHospital = true;
                    GetComponent<PersonController>().enabled = false;
                    GetComponent<Scientist>().enabled = false;
                    // Parked at (100,100,100), well away from the play area, so proximity checks
                    // do not reach them.
                    this.gameObject.transform.position = new Vector3(100, 100, 100);
                    return;
                }
                if (infected && Hospital.GetComponent<HospitalBuilding>().nPatients < Hospital.GetComponent<HospitalBuilding>().capacity)
                {
                    Hospital.GetComponent<HospitalBuilding>().addPatient(this.gameObject);
                    Hospital.GetComponent<HospitalBuilding>().logControl.LogText(this.gameObject.name, Color.black);
                    infectious = 0;
                    infected = false;
                    targetPos = Hospital.GetComponent<HospitalBuilding>().doorPosition;
                    this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                    this.gameObject.transform.Find("Projector").gameObject.GetComponent<Projector>().enabled = false;
                    personSpeed = 0;
                    this.enabled = false;
                    cube.SetActive(false);
                    inHospital = true;
                    goingToHospital = false;
                    GetComponent<PersonController>().enabled = false;
                    this.gameObject.transform.position = new Vector3(100, 100, 100);
                    return;
                }
                // If there is no room for a patient or a doctor the trip is cancelled.
                if ((infected && Hospital.GetComponent<HospitalBuilding>().nPatients >= Hospital.GetComponent<HospitalBuilding>().capacity) || (isScientist && Hospital.GetComponent<HospitalBuilding>().nDoctors >= 3))
                {
                    goingToHospital = false;
                }
            }
        }
    }

    // Clicking a person picks them up; clicking the lab or the hospital then drops them there.
    void OnMouseDown()
    {
        selected = true;
    }

    /// <summary>
    /// Coroutine: the patient comes back through LeftHospital after 5 seconds of game time, so a
    /// timeScale of 0 delays it.
    /// </summary>
    public IEnumerator GetCure()
    {
        
        yield return new WaitForSeconds(5);
        LeftHospital();
    }
    
    public void LeftHospital()
    {
        this.gameObject.transform.position = Hospital.GetComponent<HospitalBuilding>().doorPosition;
        goingToHospital = false;
        targetPos = dest[UnityEngine.Random.Range(0, nBuildings)];
        this.gameObject.GetComponent<MeshRenderer>().enabled = true;
        this.gameObject.transform.Find("Projector").gameObject.GetComponent<Projector>().enabled = true;
        if (isScientist)
        {
            // Plain people return to speed 0, which matches their starting state in Start.
            personSpeed = 0.5f;
        }
        else
        {
            personSpeed = 0;
        }
        this.enabled = true;
        inHospital = false;
        cube.SetActive(true);
        cube.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
    }
    
    /// <summary>
    /// Square test on x and z only, with a half-width of 1; height is ignored and the edges are
    /// exclusive.
    /// </summary>
    bool inRadius(GameObject infectedPerson)
    {
   
        return this.gameObject.transform.position.x < infectedPerson.transform.position.x + 1 && this.gameObject.transform.position.x > infectedPerson.transform.position.x - 1 
                                                                                              && this.gameObject.transform.position.z < infectedPerson.transform.position.z + 1 && this.gameObject.transform.position.z > infectedPerson.transform.position.z - 1;

    }
    
    private void SetPersonRotation(Vector3 lookAtTarget)
    {
        personRotation = Quaternion.LookRotation(lookAtTarget);
        transform.rotation = Quaternion.Slerp(transform.rotation, personRotation, rotationSpeed * Time.deltaTime);
    }

    void Move(Vector3 pos)
    {
        moving = true;
        SetPersonRotation(new Vector3(pos.x - transform.position.x, 0.0f, pos.z - transform.position.z));
        transform.position = Vector3.MoveTowards(transform.position, pos, personSpeed * Time.deltaTime);
    }
}
