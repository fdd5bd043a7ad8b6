using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the level that example/ builds and plays it through the host's commands.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Load("Level 1");
    }

    protected static void Load(string level)
    {
        Time.timeScale = 1;
        Host.Load(level);
        Host.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    protected static GameObject Find(string name)
    {
        return Host.Named(name).FirstOrDefault();
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static GameManager Manager
    {
        get { return Get<GameManager>("GameManager"); }
    }

    protected static HospitalBuilding Hospital
    {
        get { return Get<HospitalBuilding>("Hospital"); }
    }

    /// <summary>
    /// The texts of the log's entries that are still there.
    /// </summary>
    protected static string[] Entries(string log)
    {
        return Get<TextLogControl>(log).occupationText.Where(e => e).Select(e => e.GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// Plays frames until the named panel opens, for at most two seconds, and returns how many.
    /// </summary>
    protected static int PlayUntilOpen(string name)
    {
        int frames = 0;
        for (; frames < 100 && !Find(name).activeSelf; frames++)
            Host.Frame();
        Assert.True(Find(name).activeSelf, name + " did not open");
        return frames;
    }

    protected static void Drop(string building, params string[] people)
    {
        foreach (string person in people)
            Run("click " + person);
        Run("click " + building, "wait 0.1");
    }
}
