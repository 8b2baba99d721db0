/*
 * Plays the game through the Host's text commands ("wait", "click", "drag", "key", "button") and
 * checks scene objects, BouBoul_Manager's lists and the lines the game prints. xUnit builds a new
 * GameTests for each test, so the constructor captures console output and resets shared static
 * state before every run. Helpers turn world positions into rounded screen pixels for those
 * commands. Scenario helpers build on each other: BuildYellowHouse first runs DeliverHammer, which
 * presses StartGame and raises the blue and yellow flags. Tests run one at a time because they
 * share Console, the Host and static fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example host as its README start does and plays one job with the mouse, keys and time.
public class GameTests
{
    /// <summary>
    /// Holds every printed line of one test; Count searches it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// BouBoul_Manager's statics outlive a test, and earlier tests leave isBaby false and flag
    /// true, so both are reset before the host starts.
    /// </summary>
    public GameTests()
    {
        // Redirected before Host.Start so the first "scene: Main_Menu" line is captured too, as
        // CursorShowsClicks expects.
        Console.SetOut(printed);
        BouBoul_Manager.isBaby = true;
        BouBoul_Manager.flag = false;
        Host.Start();
    }

    static void Run(params string[] lines)
    {
        // Each command finishes before the next one runs, so the order of lines is the order of
        // play.
        foreach (string line in lines) { Host.Run(line); }
    }

    /// <summary>
    /// Looked up on every use, so after Host.Start or a scene change it finds the manager that is
    /// current.
    /// </summary>
    static BouBoul_Manager Manager => UnityEngine.Object.FindObjectOfType<BouBoul_Manager>();
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// The child holding the BoxCollider is the part that carries Grab and, for units,
    /// Bouboul_Controller, so drags start from it rather than from the root.
    /// </summary>
    static Transform Body(string name) => GameObject.Find(name).GetComponentInChildren<BoxCollider>().transform;
    static string Screen(Vector3 world)
    {
        Vector3 pixel = Host.ToScreen(world);
        // Rounds to whole pixels for the command text, e.g. pixel (400.4, 299.6) gives "400 300".
        return $"{Math.Round(pixel.x)} {Math.Round(pixel.y)}";
    }
    /// <summary>
    /// Ignores height, e.g. (0,5,0) and (3,0,4) are 5 apart.
    /// </summary>
    static float Flat(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) <= within, $"{actual} is not near {expected}");
    /// <summary>
    /// Matches whole lines only, allowing a trailing \r; Regex.Escape makes "0.5" literal, so
    /// "sound: Jambe 0.5" does not count "sound: Jambe 0.55".
    /// </summary>
    int Count(string line) => Regex.Matches(printed.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

    // Drags the object; a unit only once no other unit or flag stands where it is, as a player would wait.
    // A flag stands taller than units, so it is reached at once.
    static void Drag(string name, Vector3 to)
    {
        Transform held = Body(name);
        // Only a unit waits, checked every 0.1 seconds, until no other Grab lies within 1.2 flat
        // units of it.
        while (held.GetComponent<Bouboul_Controller>() != null
            && UnityEngine.Object.FindObjectsOfType<Grab>().Any(g => g.transform != held && Flat(g.transform.position, held.position) < 1.2f))
        {
            Run("wait 0.1");
        }
        // The drag starts from where the body is after the wait, not where it was first found.
        Run($"drag {Screen(held.position)} {Screen(to)}");
    }

    // Raises the colour's flag with its baby, and sets the flag down in the village so that flags don't stack.
    static void Raise(string color, float x)
    {
        // Dropping a baby on SpawnFlag consumes it and creates its colour's flag.
        Drag(color + "_Bouboule_baby", At("SpawnFlag"));
        // Blue at x 0 and yellow at x 4 keep their flags 4 units apart.
        Drag(color + "_Flag(Clone)", new Vector3(x, 0, -6));
    }

    /// <summary>
    /// Targets the root's position, not the collider body.
    /// </summary>
    static void Click(string name) => Run("click " + Screen(At(name)));

    static void DeliverHammer()
    {
        Run("button StartGame");
        Raise("Blue", 0);
        Raise("Yellow", 4);
        // Fourteen clicks are two rounds of seven, the count at which the resources test sees
        // units spawn.
        for (int i = 0; i < 14; i++) { Click("Blue_Ressource"); }
        Run("wait 5");
        Drag("Blue_Flag(Clone)", At("Hammer"));
        // Gives the carriers time to bring the hammer to (12, 2.5, -10), where the hammer test
        // finds it.
        Run("wait 25");
    }

    static void BuildYellowHouse()
    {
        DeliverHammer();
        // A delivered hammer opens the build menu, where YellowSpawner picks the building.
        Click("Hammer");
        Run("button YellowSpawner", "wait 1");
        Click("BuildSlot");
        // Picking a slot only places the work in progress; the house itself needs builders.
        Assert.NotNull(GameObject.Find("Wip"));
        Assert.Null(GameObject.Find("Yellow_House"));
        Drag("Yellow_Flag(Clone)", At("BuildSlot"));
        // Fifteen seconds is enough for the yellow builders at the slot to finish.
        Run("wait 15");
        // Beside the flag, which stands taller than the slot.
        Run("click " + Screen(At("BuildSlot") + new Vector3(3, 0, 3)));
    }

    [Fact]
    public void AudioManagerPlaysTheClipAtTheVolumeGivenOrAtOne()
    {
        Run("wait 0.1");
        // When the volume is left out, the printed line shows 1.
        AudioManager.Instance.PlaySound(AudioManager.Instance.Jambe, 0.5f);
        AudioManager.Instance.PlaySound(AudioManager.Instance.Bras);
        Assert.Equal(1, Count("sound: Jambe 0.5"));
        Assert.Equal(1, Count("sound: Bras 1"));
    }

    [Fact]
    public void MenuStartsTheGameAndQuits()
    {
        Run("wiggle", "click 1", "button YellowSpawner");
        // An unknown word and a click without a y are both reported as unreadable.
        Assert.Equal(2, Count("cannot read: wiggle") + Count("cannot read: click 1"));
        Assert.Equal(1, Count("no button YellowSpawner is shown"));
        Run("button StartGame");
        Assert.Equal("Game_Scene", Player.scene);
        // Back on the menu, since StartGame left it.
        Host.Start();
        Run("button Quit");
        Assert.True(Player.quit);
        Assert.Equal(1, Count("quit"));
    }

    [Fact]
    public void EscapeReturnsToTheMainMenu()
    {
        Run("button StartGame", "key escape 0.1");
        Assert.Equal("Main_Menu", Player.scene);
    }

    [Fact]
    public void VillagersJoinTheirListAndWanderTheVillage()
    {
        Run("button StartGame", "wait 0.1");
        // Each colour starts with two units.
        Assert.All(new[] { Manager.redBouboulList, Manager.blueBouboulList, Manager.yellowBouboulList }, list => Assert.Equal(2, list.Count));
        Bouboul_Controller blue = Manager.blueBouboulList[0];
        // The static isBaby set in the constructor shows on the animator.
        Assert.True(blue.myAnimator.GetBool("isBaby"));
        Assert.False(blue.myAnimator.GetBool("isGrab") || blue.myAnimator.GetBool("carry"));

        // Walking along one axis is moving, and the sprite faces the way it walks.
        NavMeshAgent agent = blue.GetComponent<NavMeshAgent>();
        agent.SetDestination(blue.transform.position + new Vector3(3, 0, 0));
        Run("wait 0.04");
        Assert.True(blue.myAnimator.GetBool("isMoving"));
        // Scale x is 1 while walking toward +x and -1 toward -x.
        Assert.Equal(1f, blue.myAnimator.transform.localScale.x);
        agent.SetDestination(blue.transform.position + new Vector3(-3, 0, 0));
        Run("wait 0.04");
        Assert.Equal(-1f, blue.myAnimator.transform.localScale.x);

        // A unit reaches each village point before the next, which comes 5 to 10 seconds later.
        Bouboul_Controller red = Manager.redBouboulList[0];
        int starts = 0;
        // Starts true so a walk already under way is not counted as a start.
        bool moving = true;
        // 1100 frames of 0.02 s is 22 seconds; with stops of 5 to 10 seconds that allows 2 to 4
        // new starts.
        for (int frame = 0; frame < 1100; frame++)
        {
            Run("wait 0.02");
            starts += !moving && red.myAnimator.GetBool("isMoving") ? 1 : 0;
            moving = red.myAnimator.GetBool("isMoving");
            // Blue is left out because one blue unit was sent outside the square above.
            Assert.All(Manager.redBouboulList.Concat(Manager.yellowBouboulList), bou =>
                Assert.True(Math.Abs(bou.transform.position.x) <= 5 && Math.Abs(bou.transform.position.z) <= 5));
        }
        Assert.InRange(starts, 2, 4);
    }

    [Fact]
    public void ResourcesSpawnUnitsEverySeventhClickUntilSpent()
    {
        Run("button StartGame");
        for (int i = 0; i < 7; i++) { Click("Red_Ressource"); }
        // After seven clicks every list grows from 2 to 3.
        Assert.All(new[] { Manager.redBouboulList, Manager.blueBouboulList, Manager.yellowBouboulList }, list => Assert.Equal(3, list.Count));
        Assert.Equal(0.85f, GameObject.Find("Lake").transform.localScale.x, 3);
        for (int i = 0; i < 7; i++) { Click("Red_Ressource"); }
        // Fourteen clicks in all spend the yellow resource.
        Assert.Null(GameObject.Find("Yellow_Ressource"));
        for (int i = 0; i < 21; i++) { Click("Red_Ressource"); }
        // After 35 clicks the three lists end at 4, 5 and 6, while only Red_Ressource is still
        // found.
        Assert.Equal(4, Manager.yellowBouboulList.Count);
        Assert.Equal(5, Manager.redBouboulList.Count);
        Assert.Equal(6, Manager.blueBouboulList.Count);
        Assert.Null(GameObject.Find("Blue_Ressource"));
        Assert.NotNull(GameObject.Find("Red_Ressource"));
    }

    [Fact]
    public void NestSpawnsAPetEveryThirdClickUntilWornOut()
    {
        Run("button StartGame");
        for (int i = 0; i < 3; i++) { Click("Nid"); }
        // One pet exists at start, so three clicks add one, with one "Aie" sound.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Pet>().Length);
        Assert.Equal(1, Count("sound: Aie 0.5"));
        for (int i = 0; i < 3; i++) { Click("Nid"); }
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Pet>().Length);
        // Six clicks add a second pet and remove the nest.
        Assert.Null(GameObject.Find("Nid"));
    }

    [Fact]
    public void AHeldUnitFollowsTheGroundUnderTheCursor()
    {
        Run("button StartGame");
        Drag("Red_Bouboule_baby", new Vector3(-8, 0, 6));
        Transform body = Body("Red_Bouboule_baby");
        // The body lands half a unit above the ground point, within 0.2.
        Near(new Vector3(-8, 0.5f, 6), body.position, 0.2f);
        Assert.False(body.GetComponent<Grab>().isGrabbed);
        Assert.Equal(1, Count("cursor: take"));
        Assert.Equal(1, Count("sound: Main 1"));
    }

    [Fact]
    public void FlagsSendTheirColourOutOrBackToTheVillage()
    {
        Run("button StartGame");
        Raise("Red", 0);
        // Raising a flag alone plays no walking sound.
        Assert.Equal(0, Count("sound: Jambe 0.5"));
        Drag("Red_Flag(Clone)", new Vector3(10, 0, -10));
        Drag("Red_Flag(Clone)", new Vector3(-8, 0, 10));
        // Sending a unit out of the village clears isBaby.
        Assert.False(BouBoul_Manager.isBaby);
        Run("wait 8");
        // After 8 seconds the grown red unit is within 6 flat units of the flag.
        Assert.True(Flat(new Vector3(-8, 0, 10), Body("Red_Bouboule_prefab").position) < 6);
        Assert.Equal(1, Count("sound: Jambe 0.5"));
        Drag("Red_Flag(Clone)", new Vector3(3, 0, 3));
        Run("wait 12");
        // A flag set in the village brings the unit back within 7.1 of the centre.
        Assert.True(Flat(new Vector3(0, 0, 0), Body("Red_Bouboule_prefab").position) < 7.1f);
    }

    [Fact]
    public void AHeldUnitRaisesItsColoursFlagOnce()
    {
        Run("button StartGame");
        Drag("Red_Bouboule_baby", At("SpawnFlag"));
        Assert.Null(GameObject.Find("Red_Bouboule_baby"));
        Assert.NotNull(GameObject.Find("Red_Flag(Clone)"));
        Assert.True(BouBoul_Manager.flag);
        // A grown unit dropped on SpawnFlag stays, and no second flag appears.
        Drag("Red_Bouboule_prefab", At("SpawnFlag"));
        Assert.NotNull(GameObject.Find("Red_Bouboule_prefab"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Flag_Controller>());
        Assert.Equal(1, Count("sound: Bras 1"));
    }

    [Fact]
    public void CameraPansWithKeysAndEdgesOnceAFlagIsUp()
    {
        Run("button StartGame", "key d 0.2");
        Transform eye = Camera.main.transform;
        // Before a flag is up, keys do not move the camera.
        Assert.Equal(0f, eye.position.x);
        Drag("Red_Bouboule_baby", At("SpawnFlag"));
        Run("key d 0.2");
        // 0.2 seconds of d moves x by 10, so 50 units per second.
        Assert.Equal(10f, eye.position.x, 1);
        Run("key q 0.1", "key z 0.1");
        Assert.Equal(5f, eye.position.x, 1);
        Assert.Equal(5f, eye.position.z, 1);
        // A cursor at x 5 sits at the left edge, and 0.2 seconds pans past -4.
        Run("click 5 300", "wait 0.2");
        Assert.True(eye.position.x < -4);
        Run("click 400 300", "key d 3");
        // The cursor leaves the edge; 3 seconds of d would reach 150, but x stops at 20.
        Assert.Equal(20f, eye.position.x);
    }

    [Fact]
    public void RedUnitsKillAPetAndItLeavesTwoRedUnits()
    {
        Run("button StartGame");
        Raise("Red", 0);
        Drag("Red_Flag(Clone)", At("Poule"));
        Run("wait 20");
        Assert.Null(GameObject.Find("Poule"));
        Assert.Equal(3, Manager.redBouboulList.Count);
        // Five hits each print one fight sound and one pet sound.
        Assert.Equal(5, Count("sound: Combat 0.5"));
        Assert.Equal(5, Count("sound: Poule 0.1"));
        Assert.True(Manager.redBouboulList[0].myAnimator.GetBool("hit"));
    }

    [Fact]
    public void BlueUnitsCarryTheHammerThenTheGrotteHome()
    {
        DeliverHammer();
        // The hammer rests 2.5 above the ground at (12, 0, -10).
        Near(new Vector3(12, 2.5f, -10), At("Hammer"));
        // The three carriers play the pickup sound when they start carrying, not every frame of the trip.
        Assert.InRange(Count("sound: Prendre 0.1"), 3, 9);
        Assert.True(GameObject.Find("Hammer").GetComponent<Hammer>().usable);
        Run("wait 10");
        // Ten seconds later every blue unit is back within 7.1 of the centre.
        Assert.All(Manager.blueBouboulList, b => Assert.True(Flat(new Vector3(0, 0, 0), b.transform.position) < 7.1f));
        Drag("Blue_Flag(Clone)", At("Grotte"));
        ObjectToCarry grotte = GameObject.Find("Grotte").GetComponent<ObjectToCarry>();
        // Waits up to 1000 frames of 0.02 s, 20 seconds, for carrying to begin.
        for (int i = 0; i < 1000 && !grotte.carry; i++) { Run("wait 0.02"); }
        // A carried object rides 2 units above its first carrier.
        Near(grotte.carryList[0].transform.position + new Vector3(0, 2, 0), grotte.transform.position, 0.1f);
        Run("wait 20");
        // Bringing the grotte home ends the game.
        Assert.Equal("End_Game", Player.scene);
    }

    [Fact]
    public void TheDeliveredHammerTogglesTheBuildMenu()
    {
        Run("button StartGame");
        Click("Hammer");
        // An undelivered hammer opens no menu; Host.Start then restarts for the real check.
        Assert.Null(GameObject.Find("BuildMenu"));
        Host.Start();
        DeliverHammer();
        Click("Hammer");
        Assert.NotNull(GameObject.Find("BuildMenu"));
        Click("Hammer");
        Assert.Null(GameObject.Find("BuildMenu"));
        // A third click opens the menu again for the spawner buttons.
        Click("Hammer");
        BuildableSlots site = GameObject.Find("Hammer").GetComponent<Hammer>().buildable;
        Run("button BlueSpawner");
        Assert.NotNull(GameObject.Find("BuildSlot"));
        // Each button sets buildingRef: blue 1, red 0, yellow 2.
        Assert.Equal(1, site.buildingRef);
        Run("button RedSpawner");
        Assert.Equal(0, site.buildingRef);
        Run("button YellowSpawner");
        Assert.Equal(2, site.buildingRef);
    }

    [Fact]
    public void YellowBuildersFinishTheChosenBuilding()
    {
        BuildYellowHouse();
        Assert.Equal(2, Count("sound: Construct 0.5"));
        BuildableSlots site = UnityEngine.Object.FindObjectOfType<BuildableSlots>();
        // The three builders are counted on the slot and leave the yellow list.
        Assert.Equal(3, site.builders);
        Assert.Empty(Manager.yellowBouboulList);
        Assert.NotNull(GameObject.Find("Yellow_House"));
        Assert.Null(GameObject.Find("Wip"));
    }

    [Fact]
    public void AFinishedBuildingSpawnsUnitsUpToFifty()
    {
        BuildYellowHouse();
        int before = Manager.yellowBouboulList.Count;
        Run("wait 10.1");
        // A finished house adds one unit after 10 seconds.
        Assert.Equal(before + 1, Manager.yellowBouboulList.Count);
        // A unit sent into the finished building is no builder, and stays.
        Drag("Yellow_Flag(Clone)", At("BuildSlot"));
        Run("wait 8");
        // The builder count stays at 3 because the building is already finished.
        Assert.Equal(3, UnityEngine.Object.FindObjectOfType<BuildableSlots>().builders);
        Assert.True(Flat(At("BuildSlot"), Manager.yellowBouboulList[0].transform.position) < 6);
        Run("wait 600");
        // About 61 ten-second intervals pass in all, yet the list grows by only 50.
        Assert.Equal(before + 50, Manager.yellowBouboulList.Count);
    }

    [Fact]
    public void CursorShowsClicks()
    {
        Run("wait 0.1", "click 100 100");
        // Startup prints the scene and standard cursor; the press shows the click cursor and
        // sound, and the release restores the standard cursor.
        Assert.Matches("^scene: Main_Menu\r?\ncursor: standard\r?\ncursor: click\r?\nsound: Click 0.5\r?\ncursor: standard\r?\n$", printed.ToString());
    }

    [Fact]
    public void PreviewFollowsTheSurfaceAndTheAttachedObjectTheHammer()
    {
        Run("button StartGame");
        Run("click " + Screen(new Vector3(-5, 0, -8)));
        // The preview follows the ground point under a click.
        Near(new Vector3(-5, 0, -8), At("BuildPreview"));
        Click("Hammer");
        // Over the hammer the preview sits 2.5 units above it, while Hammer_Attach matches the
        // hammer's position.
        Near(At("Hammer") + new Vector3(0, 2.5f, 0), At("BuildPreview"));
        Near(At("Hammer"), At("Hammer_Attach"));
    }
}
