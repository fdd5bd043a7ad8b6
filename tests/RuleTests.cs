/*
 * xUnit checks of game rules, run against a live scene through the Play base class. Each test
 * finds objects by name with Get or Find, places characters with Drop, scripts input and time with
 * Run, and then asserts on component fields or on static counters of Hospital and Manager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where a fault would hide.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void PathGoesAroundAHouseOnWalkableSteps()
    {
        PathFinding finder = Get<PathFinding>("A*");
        // Both points lie on the row z = -4.5, so the check below that some node leaves this row
        // means the path has to detour.
        Vector3 west = new Vector3(-6.5f, 0, -4.5f), east = new Vector3(6.5f, 0, -4.5f);
        finder.FindPath(west, east);
        List<Node> path = finder.grid.path;
        Assert.Same(finder.grid.NodeFromWorldPoint(east), path.Last());
        Assert.All(path, n => Assert.True(n.walkable));
        Assert.Contains(path, n => n.worldPos.z != -4.5f);
        // The walk starts from the node under the start point, so every step, including the first,
        // must be a grid neighbour and the path can't jump.
        Node previous = finder.grid.NodeFromWorldPoint(west);
        foreach (Node node in path)
        {
            Assert.Contains(node, finder.grid.GetNeighbours(previous));
            previous = node;
        }
    }

    [Fact]
    public void ZoomStaysWithinOneToFiftyAndTheMouseWaitsForMenus()
    {
        Camera camera = Get<Camera>("Main Camera");
        // Six outward scrolls must stop at the upper limit of 50, and eight inward ones must stop
        // at 1.
        for (int i = 0; i < 6; i++)
            Run("scroll -1");
        Assert.Equal(50, camera.orthographicSize);
        Run("scroll 1");
        Assert.Equal(30, camera.orthographicSize);
        for (int i = 0; i < 8; i++)
            Run("scroll 1");
        Assert.Equal(1, camera.orthographicSize);
        Vector3 position = camera.transform.position;
        // While either menu is open, scrolling and dragging must change neither the zoom nor the
        // camera position. The scroll after the menus close shows that input works again.
        Run("open LabMenu", "scroll -1", "close LabMenu", "open HospitalMenu", "drag 800 300", "close HospitalMenu");
        Assert.Equal(1, camera.orthographicSize);
        Assert.Equal(position, camera.transform.position);
        Run("scroll -1");
        Assert.Equal(2, camera.orthographicSize);
    }

    [Fact]
    public void HospitalTurnsAwayPatientsWhenFullAndTakesThreeDoctors()
    {
        // With room for one patient and Person 1 dropped first, Person 4 is turned away and stays
        // infected.
        Hospital.capacity = 1;
        Get<PersonController>("Person 4").infected = true;
        Drop("Hospital", "Person 1", "Person 4");
        Assert.Equal(1, Hospital.nPatients);
        Assert.False(Get<PersonController>("Person 4").goingToHospital);
        Assert.True(Get<PersonController>("Person 4").infected);
        Run("press GameManager ExtraScientists");
        Drop("Hospital", "Scientist 1", "Scientist 2", "Scientist 20", "Scientist 21");
        Assert.Equal(3, Hospital.nDoctors);
        // Four scientists are dropped but only three become doctors, so at least one must stay
        // enabled and outside the hospital.
        Assert.Contains(new[] { "Scientist 1", "Scientist 2", "Scientist 20", "Scientist 21" }, s => Get<PersonController>(s).enabled && !Get<PersonController>(s).inHospital);
    }

    [Fact]
    public void CureChargesNothingWithoutADoctorOrEnoughHP()
    {
        // There is no doctor yet, so clicking the patient must charge no HP and discharge no one.
        Drop("Hospital", "Person 1");
        Manager.totalHP = 5;
        Run("press Person 1 OnClick");
        Assert.Equal(5, Manager.totalHP);
        Assert.Equal(1, Hospital.nPatients);
        Drop("Hospital", "Scientist 2");
        Manager.totalHP = 4;
        Run("press Person 1 OnClick");
        Assert.Equal(4, Manager.totalHP);
        // After the second click, with a doctor present but only 4 HP, the log still holds a
        // single entry for Person 1.
        Assert.Equal(new[] { "Person 1" }, Entries("HospitalLog"));
    }

    [Theory]
    [InlineData("Level 1", true)]
    [InlineData("Level 3", false)]
    public void ConventionIsNeverHeldInLevel3(string level, bool held)
    {
        Load(level);
        Run("wait 9", "press GameManager AcceptEvent", "wait 5");
        Assert.Equal(held, Find("Events conventionEventCanvas").activeSelf);
    }

    [Fact]
    public void PartySkipsScientists()
    {
        Load("Level 3");
        Run("press GameManager ExtraScientists");
        for (int i = 1; i <= 7; i++)
            Get<PersonController>("Person " + i).infected = true;
        // Persons 1 to 7 are infected, so after the wait Person 8 must be infected as well. No
        // population member on layer 9 may have an infectious value of 120.
        Run("wait 9");
        Assert.True(Get<PersonController>("Person 8").infected);
        Assert.DoesNotContain(Manager.population, p => p.layer == 9 && p.GetComponent<PersonController>().infectious == 120);
    }
}
