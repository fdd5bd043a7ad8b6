/*
 * Plays the example's level through the Play base class: each test starts from a fresh Level 1
 * (Level 3 in one test), sets a few GameManager or component fields directly, then drives the game
 * with Host commands such as press, click, key, scroll, drag and wait, or with single Host.Frame
 * calls. It then checks counters, positions, texts, colours and active flags. Objects are looked
 * up by name through Host.Named, so the tests rely on the names the level gives its objects. Game
 * state lives in statics such as GameObject.all and Time.timeScale, which is why Play turns off
 * parallel test runs and Load resets timeScale to 1 before each level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in JOBS.md, played from the example's level as a person would.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StartKeepsTheCountsCurrent()
    {
        Assert.Equal(10, Manager.population.Length);
        Assert.Equal(1, Manager.infected);
        Assert.Equal(2, Manager.scientists);
        Get<PersonController>("Person 4").infected = true;
        // One frame is enough for the manager's count to follow the person's flag, so infected
        // goes from 1 to 2 without any call on GameManager itself.
        Host.Frame();
        Assert.Equal(2, Manager.infected);
    }

    [Fact]
    public void ScientistsWalkAroundTheHousesToADestiny()
    {
        Transform scientist = Find("Scientist 1").transform;
        PersonController walker = Get<PersonController>("Scientist 1");
        Vector3 east = Find("Destiny East").transform.position;
        Vector3[] houses = { Find("House 1").transform.position, Find("House 2").transform.position };
        // Setting targetPos is all it takes to send the walker off; its arrived flag below tells
        // when it got there.
        walker.targetPos = east;
        // No route leads into a house, so this one has no path and must not take the walker's.
        Transform stuck = Find("Scientist 2").transform;
        Vector3 start = stuck.position;
        Get<PersonController>("Scientist 2").targetPos = houses[1];
        // The 4000 frames bound the walk, so a walker that never arrives fails the assertion on
        // arrived instead of hanging the test.
        for (int frame = 0; frame < 4000; frame++)
        {
            Host.Frame();
            // The straight way runs through the middle of both houses.
            Assert.DoesNotContain(houses, h => System.Math.Abs(scientist.position.x - h.x) < 1 && System.Math.Abs(scientist.position.z - h.z) < 1);
            if (walker.arrived)
                break;
        }
        // Arrived on the destiny's own cell, not one step short of it.
        Assert.True(walker.arrived);
        Assert.True((scientist.position - east).magnitude < 0.5f);
        Assert.Equal(start, stuck.position);
    }

    [Fact]
    public void InfectionFillsNearTheInfectedAndDrainsAway()
    {
        PersonController near = Get<PersonController>("Person 2");
        PersonController away = Get<PersonController>("Person 4");
        // Person 2 stands near the infected and Person 4 away from them, so one wait of a second
        // shows both the filling and the draining.
        near.infectious = 90;
        away.infectious = 15;
        Run("wait 1");
        Assert.True(near.infected);
        // Assert.Equal takes both values as Color, so the Color32 becomes (1, 0.251, 0.251, 1) by
        // dividing each byte by 255, and the infected person's cube must match that exactly.
        Assert.Equal(new Color32(255, 64, 64, 255), near.cube.GetComponent<Renderer>().material.color);
        Assert.False(away.infected);
        // Falling from 15 to between 9.8 and 10 means Person 4 drained by 5 to 5.2 points in the
        // second.
        Assert.InRange(away.infectious, 9.8f, 10);
    }

    [Fact]
    public void EachPhysicsStepAddsTheProfit()
    {
        int money = Manager.totalMoney;
        // The test expects one Host.Frame to add the profit exactly once to totalMoney.
        Host.Frame();
        // 9 healthy people worth 5, less 2 scientists' upkeep of 10 and the lab's and hospital's 2.
        Assert.Equal(9 * 5 - 24, Manager.profit);
        Assert.Equal(money + Manager.profit, Manager.totalMoney);
    }

    [Fact]
    public void UpgradesAreBoughtOnlyWithTheirPrice()
    {
        // With timeScale at 0, profit and science don't build up between presses, so the balances
        // checked below move only by what the purchases cost.
        Time.timeScale = 0;
        Manager.totalMoney = 299;
        Manager.totalScience = 100;
        // Both presses fail. S1 later costs 75 science at most, together with S2, so with 100
        // science its failure here can only come from the 299 money being too little; P1 likewise
        // costs more than 299.
        Run("press GameManager buyEfficiencyP1", "press GameManager buyEfficiencyS1");
        Manager.totalScience = 24;
        Manager.totalMoney = 2600;
        // P1 and P2 go through for 1300 together (2600 down to 1300). S1 then fails although 1300
        // covers its price, because 24 science is too little, and S2 is not bought either, since
        // scientistWorth stays at 1.
        Run("press GameManager buyEfficiencyP1", "press GameManager buyEfficiencyP2", "press GameManager buyEfficiencyS1", "press GameManager buyEfficiencyS2");
        // personWorth goes from the 5 used in the profit test to 7 after the two P upgrades.
        Assert.Equal(7, Get<Economy>("GameManager").personWorth);
        Assert.Equal(1, Get<LabBuilding>("Lab").scientistWorth);
        Assert.Equal(1300, Manager.totalMoney);
        Manager.totalScience = 75;
        // With 75 science both S upgrades go through and use up exactly the 1300 money and 75
        // science left, while scientistWorth goes from 1 to 3.
        Run("press GameManager buyEfficiencyS1", "press GameManager buyEfficiencyS2");
        Assert.Equal(3, Get<LabBuilding>("Lab").scientistWorth);
        Assert.Equal(0, Manager.totalMoney);
        Assert.Equal(0, Manager.totalScience);
        // After purchase, Host.Named finds no perk object for any of the four.
        Assert.Empty(new[] { "Perk P1", "Perk P2", "Perk S1", "Perk S2" }.SelectMany(Host.Named));
    }

    [Fact]
    public void ScientistDroppedOnTheLabMakesScience()
    {
        Drop("Lab", "Scientist 1");
        Assert.Equal(1, Get<LabBuilding>("Lab").nScientists);
        Assert.Equal(new[] { "Scientist 1" }, Entries("LabLog"));
        Run("wait 2");
        // One scientist at scientistWorth 1 gives 2 science after two seconds.
        Assert.Equal(2, Manager.totalScience);
    }

    [Fact]
    public void PressingTheLabLogEntryLetsTheScientistOut()
    {
        Drop("Lab", "Scientist 1");
        Run("press Scientist 1 OnMouseClick");
        Assert.Equal(0, Get<LabBuilding>("Lab").nScientists);
        Assert.Empty(Entries("LabLog"));
        // Right after release the scientist stands at the lab door. The position is kept so the
        // test can show that the scientist has walked off within a second and is visible again.
        Vector3 door = Find("Scientist 1").transform.position;
        Run("wait 1");
        Assert.True(Get<MeshRenderer>("Scientist 1").enabled);
        Assert.True(Get<PersonController>("Scientist 1").cube.activeSelf);
        Assert.NotEqual(door, Find("Scientist 1").transform.position);
    }

    [Fact]
    public void HospitalAdmitsTheInfectedAndDoctorsMakeHP()
    {
        Drop("Hospital", "Person 1");
        Assert.Equal(1, Hospital.nPatients);
        Assert.Equal(new[] { "Person 1" }, Entries("HospitalLog"));
        // Admission clears the infected flag at once, before any cure is bought.
        Assert.False(Get<PersonController>("Person 1").infected);
        Drop("Hospital", "Scientist 2");
        Assert.Equal(1, Hospital.nDoctors);
        Run("wait 2");
        // One patient and one doctor give 2 HP in two seconds.
        Assert.Equal(2, Manager.totalHP);
    }

    [Fact]
    public void CureBringsThePatientOutHealthyFiveSecondsLater()
    {
        Drop("Hospital", "Person 1", "Scientist 2");
        // Five HP are set, and the cure press spends all of them, leaving 0.
        Manager.totalHP = 5;
        Run("press Person 1 OnClick");
        Assert.Equal(0, Manager.totalHP);
        Assert.Equal(0, Hospital.nPatients);
        Assert.Empty(Entries("HospitalLog"));
        // Waits of 4.9 and then 0.2 seconds bracket the five seconds: at 4.9 the patient is not
        // yet at the hospital door, and at 5.1 it stands exactly on it.
        Run("wait 4.9");
        Assert.NotEqual(Hospital.doorPosition, Find("Person 1").transform.position);
        Run("wait 0.2");
        Assert.Equal(Hospital.doorPosition, Find("Person 1").transform.position);
        Assert.False(Get<PersonController>("Person 1").infected);
        Assert.Equal(Color.white, Get<PersonController>("Person 1").cube.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void CureButtonCountsDownEachSecond()
    {
        // Waiting 0.1 past three seconds makes sure the third one-second tick is counted before
        // the label is read. The expected text has two spaces after the colon.
        Run("open LabMenu", "press CureButton cure", "wait 3.1");
        Assert.Equal("Curing:  7", Get<Text>("CureButton").text);
    }

    [Fact]
    public void EventsFireFromSevenSecondsAndCloseOnAccept()
    {
        // In Level 3 the convention is never held, so the party is the first event.
        Load("Level 3");
        string[] canvases = { "money", "vaccine", "people", "convention", "party" };
        // At 6.9 seconds every event canvas is still closed; none may open before seven.
        Run("wait 6.9");
        Assert.DoesNotContain(canvases, c => Find("Events " + c + "EventCanvas").activeSelf);
        PlayUntilOpen("Events partyEventCanvas");
        // Person 1, infected from the start, and the fifth of the people that the party infects.
        Assert.Equal(1 + 10 / 5, Manager.population.Count(p => p.GetComponent<PersonController>().infectious == 120));
        Assert.All(Manager.population, p => Assert.True(p.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dance")));
        Run("press GameManager AcceptEvent");
        Assert.DoesNotContain(canvases, c => Find("Events " + c + "EventCanvas").activeSelf);

        // Zeroing personWorth and money makes the money after the event depend only on the steps
        // counted and the 300 it gives; for 10 steps that would be 300 - 240 = 60.
        Get<Economy>("GameManager").personWorth = 0;
        Manager.totalMoney = 0;
        // Each step loses the upkeep of 24 until the event gives 300.
        int steps = PlayUntilOpen("Events moneyEventCanvas");
        Assert.Equal(300 - 24 * steps, Manager.totalMoney);
        Run("press GameManager AcceptEvent");

        foreach (GameObject person in Manager.population.Where(p => p.layer != 9))
            person.GetComponent<PersonController>().infected = true;
        PlayUntilOpen("Events vaccineEventCanvas");
        Host.Frame();
        Assert.Equal(4, Manager.infected);
        Run("press GameManager AcceptEvent");

        Manager.totalMoney = 1000;
        Manager.cure = 100;
        PlayUntilOpen("Events peopleEventCanvas");
        Host.Frame();
        // After one more frame the people event has added 3 people, taking the population from 10
        // to 13.
        Assert.Equal(13, Manager.population.Length);

        Run("press GameManager ExtraScientists");
        // ExtraScientists adds two scientists (2 to 4), and the one named Scientist 20 appears at
        // the lab door.
        Assert.Equal(4, Manager.scientists);
        Assert.Equal(Find("Lab Door").transform.position, Find("Scientist 20").transform.position);
        Run("press GameManager ExtraSciencePoints");
        // The cure goes from the 100 set above to 200.
        Assert.Equal(200, Manager.cure);
    }

    [Fact]
    public void DancersStandStillUntilTheDanceEnds()
    {
        Transform scientist = Find("Scientist 1").transform;
        Get<Animator>("Scientist 1").Play("dance");
        Run("wait 0.1");
        Vector3 dancing = scientist.position;
        Run("wait 1.5");
        // The scientist holds still from 0.1 to 1.6 seconds and has moved by 3.1, so the dance
        // ends somewhere in between.
        Assert.Equal(dancing, scientist.position);
        Run("wait 1.5");
        Assert.NotEqual(dancing, scientist.position);
    }

    [Fact]
    public void TutorialMovesOnWithButtonsAndThresholds()
    {
        // Each tutorial step is reached either by a button (Next or Close) or by a threshold: 1
        // science opens the lab step, 5 science with HospitalMenu open opens the hospital steps,
        // and 5 HP opens the patient step.
        Run("press Tutorial Next");
        Assert.True(Find("Tutorial drag").activeSelf);
        Run("press Tutorial Close");
        Assert.False(Find("Tutorial drag").activeSelf);
        // One science point reaches the lab step's threshold, and the 0.1-second wait gives the
        // tutorial frames to notice it.
        Manager.totalScience = 1;
        Run("wait 0.1");
        Assert.True(Find("Tutorial lab").activeSelf);
        Run("open LabMenu", "press Tutorial Next", "press Tutorial Next", "press Tutorial Next");
        Assert.True(Find("Tutorial lab4").activeSelf);
        Run("press Tutorial Close");
        Manager.totalScience = 5;
        Run("wait 0.1", "open HospitalMenu", "press Tutorial Next", "press Tutorial Next", "press Tutorial Next");
        Assert.True(Find("Tutorial hospitalT4").activeSelf);
        Run("press Tutorial Close");
        Manager.totalHP = 5;
        Run("wait 0.1");
        Assert.True(Find("Tutorial patient").activeSelf);
        // The patient step also infects Patient 1, so there is someone to drop on the hospital.
        Assert.True(Get<PersonController>("Patient 1").infected);
        Run("press Tutorial Close");
        Drop("Hospital", "Patient 1");
        Assert.True(Find("Tutorial patient2").activeSelf);
        Run("press Tutorial Close");
        Drop("Hospital", "Scientist 2");
        // Curing the patient with a doctor on duty brings up the vaccine step and its button.
        Run("press Patient 1 OnClick", "wait 0.1");
        Assert.True(Find("Tutorial vaccine").activeSelf);
        Assert.True(Find("VaccineButton").activeSelf);
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndQuits()
    {
        Run("press PauseMenu Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenuUI").activeSelf);
        // With timeScale at 0, a one-second wait leaves timeSinceLevelLoad where it was.
        float time = Time.timeSinceLevelLoad;
        Run("wait 1");
        Assert.Equal(time, Time.timeSinceLevelLoad);
        // Escape toggles: this press resumes, and the next one pauses again.
        Run("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PauseMenuUI").activeSelf);
        // Escape pauses again after a resume.
        Run("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenuUI").activeSelf);
        Run("press PauseMenu Resume");
        Assert.Equal(1, Time.timeScale);
        Manager.totalMoney = 5000;
        // Restart reloads the level, so the 5000 set above falls back to the level's starting 100
        // and timeSinceLevelLoad to 0.
        Run("wait 1", "press PauseMenu Restart");
        Assert.Equal(0, Time.timeSinceLevelLoad);
        Assert.Equal(100, Manager.totalMoney);
        Run("press PauseMenu Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void CameraPansTurnsZoomsAndDrags()
    {
        Transform view = Find("Main Camera").transform;
        Vector3 start = view.position;
        Run("key LeftArrow");
        // LeftArrow pans 10 units along -x, and the last argument compares to 3 decimal places.
        Assert.Equal(start.x - 10, view.position.x, 3);
        Vector3 panned = view.position;
        // After A, the same LeftArrow pans 10 units along +z instead, so A has turned the view.
        Run("key A", "key LeftArrow");
        Assert.Equal(panned.z + 10, view.position.z, 3);
        Run("scroll -1");
        Assert.Equal(15, Get<Camera>("Main Camera").orthographicSize);
        Vector3 before = view.position;
        Run("drag 800 300");
        // A drag to 800, 300 moves the view 5 units along -x.
        Assert.Equal(before.x - 5, view.position.x, 3);
    }

    [Fact]
    public void RoadsTurnGreyAndBuildingsAndPeopleGetColours()
    {
        // Roads get exactly Color.grey, while houses get a colour other than white and two people
        // get colours different from each other.
        Assert.Equal(Color.grey, Get<Renderer>("Road").material.color);
        Assert.NotEqual(Color.white, Get<Renderer>("House 1").material.color);
        Assert.NotEqual(Get<Renderer>("Person 1").material.color, Get<Renderer>("Person 2").material.color);
    }

    [Fact]
    public void DestroyObjectMessageDestroysTheParent()
    {
        // DestroyObject sent to Banner Text takes down its parent Banner, and the child goes with
        // it, so neither name is found afterwards.
        Run("press Banner Text DestroyObject");
        Assert.Null(Find("Banner"));
        Assert.Null(Find("Banner Text"));
    }

    [Fact]
    public void KeyDSpawnsAClone()
    {
        // Key D clones Crate at the Spawner's position, and the copy carries Instantiate's (Clone)
        // suffix in its name.
        Run("key D");
        Assert.Equal(Find("Spawner").transform.position, Find("Crate(Clone)").transform.position);
    }
}
