// The host's part: loads the level and plays it from typed commands, one a line, printing a
// status line after each (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The static constructor runs before Load, so Level.Build is already subscribed to sceneLoaded
// when the scene loads.
Host.Load("Level 1");
string line;
// The loop stops when Application.Quit raises quitting, or at the end of input.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string output = Host.Run(line);
    if (output != "")
        Console.WriteLine(output);
    // A status line follows every command, including empty or unknown ones.
    Console.WriteLine(Host.Status());
}

public static class Host
{
    public static bool quit;

    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) => Level.Build();
        Application.quitting += () => quit = true;
    }

    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Turns one command into the input a player would give, and returns what it shows.
    /// </summary>
    public static string Run(string line)
    {
        // An empty line gives no words, so FirstOrDefault is null, no case matches, and Run
        // returns "".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Each frame is 0.02 s, so "wait 1" runs 50 frames. When timeScale is 0, game time
                // does not advance during them.
                for (int i = 0; i < Math.Round(float.Parse(name) / 0.02f); i++)
                    Frame();
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(name);
                // The key is down for exactly one frame. Its release shows as up in the next
                // frame.
                Input.SetKey(key, true);
                Frame();
                Input.SetKey(key, false);
                break;
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", float.Parse(name));
                Frame();
                Input.SetAxis("Mouse ScrollWheel", 0);
                break;
            case "drag":
                // Middle mouse goes down at the screen centre, (400, 300) at the default size.
                // Next frame it moves to the two given coordinates, and it is released in a third
                // frame.
                Input.mousePosition = new Vector3(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2, 0);
                Input.SetKey(KeyCode.Mouse2, true);
                Frame();
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                Frame();
                Input.SetKey(KeyCode.Mouse2, false);
                Frame();
                break;
            case "click":
                // The click goes to the first active object with that name, inside the frame,
                // after Start.
                Frame(() => Named(name).FirstOrDefault(g => g.activeInHierarchy)?.SendMessage("OnMouseDown"));
                break;
            case "press":
                // The last word is the message. "press CureButton OnClick" sends OnClick to
                // objects named CureButton and to objects whose Text reads CureButton.
                name = string.Join(" ", words.Skip(1).SkipLast(1));
                Frame(() =>
                {
                    // Targets are collected into a list before any message is sent.
                    foreach (GameObject target in Named(name).Concat(GameObject.FindObjectsOfType<Text>().Where(t => t.text == name).Select(t => t.gameObject)).ToList())
                        target.BroadcastMessage(words.Last());
                });
                break;
            case "open":
            case "close":
                // Named also finds inactive objects, so a closed panel can be opened by name.
                Frame(() => Named(name).FirstOrDefault()?.SetActive(words[0] == "open"));
                break;
            case "look":
                return string.Join("\n", new[] { "Person", "Building", "Road", "Lab", "Hospital" }.SelectMany(GameObject.FindGameObjectsWithTag).Select(Describe));
        }
        return "";
    }

    /// <summary>
    /// Plays one frame; a click or a button press happens in it, after Start, as in Unity.
    /// </summary>
    public static void Frame(Action inputEvents = null)
    {
        EngineLoop.Frame(0.02f, inputEvents);
    }

    /// <summary>
    /// Every object of that name, open or closed.
    /// </summary>
    public static GameObject[] Named(string name)
    {
        // Passing true includes inactive objects.
        return GameObject.FindObjectsOfType<GameObject>(true).Where(g => g.name == name).ToArray();
    }

    static string Describe(GameObject g)
    {
        PersonController person = g.GetComponent<PersonController>();
        string text = $"{g.name} {g.transform.position} {g.GetComponent<Renderer>()?.material.color}";
        return person == null ? text : text + $" body {person.cube.GetComponent<Renderer>().material.color} infected {person.infected}";
    }

    public static string Status()
    {
        GameManager gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        HospitalBuilding hospital = GameObject.FindGameObjectWithTag("Hospital").GetComponent<HospitalBuilding>();
        // Only the canvas's direct children are checked, by activeSelf.
        Transform canvas = Named("Canvas")[0].transform;
        Camera camera = Camera.main;
        string open = string.Join(", ", Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));
        return $"time {Time.timeSinceLevelLoad:F2} money {gameManager.totalMoney} profit {gameManager.profit} science {gameManager.totalScience} HP {gameManager.totalHP} cure {gameManager.cure}/{gameManager.goal}"
            + $" people {gameManager.population.Length} infected {gameManager.infected} lab {GameObject.FindGameObjectWithTag("Lab").GetComponent<LabBuilding>().nScientists} patients {hospital.nPatients} doctors {hospital.nDoctors}"
            + $" timeScale {Time.timeScale} camera {camera.transform.position} size {camera.orthographicSize} open [{open}]";
    }
}
