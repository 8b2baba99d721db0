// The example's three scenes, built in code as the Unity scenes would hold them, each component with the values
// its inspector would hold. Textures and sound clips are blank placeholders named after their fields.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;

public static class Scenes
{
    /// <summary>
    /// Box puts a collider on one of these layers; masks are 1 &lt;&lt; layer, so UnitsLayer 9
    /// gives 512 and GroundLayer 8 gives 256, the bit a raycast tests against each collider's
    /// layer.
    /// </summary>
    const int GroundLayer = 8, UnitsLayer = 9, RessourcesLayer = 10, HammerLayer = 11, BuildZoneLayer = 12;
    /// <summary>
    /// The order fixes each colour's index: red 0, blue 1, yellow 2, which picks prefabs[i] and
    /// houses[i] and the x offset 3 * i - 3, that is -3, 0 and 3.
    /// </summary>
    static readonly string[] colors = { "red", "blue", "yellow" };

    public static void Register()
    {
        // Player.Load clears every object before calling one of these, so each builds a whole
        // scene; only Main_Menu adds the sound and cursor holder, while End_Game gets just the
        // menu.
        Player.scenes["Main_Menu"] = () => { Menu(); Sounds(new GameObject("Sounds")); };
        Player.scenes["Game_Scene"] = Game;
        Player.scenes["End_Game"] = Menu;
    }

    static void Menu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        // These names are what "button NAME" looks up, and each button calls the Menu method
        // handed in.
        Button(menu.transform, "StartGame", menu.StartGame);
        Button(menu.transform, "Quit", menu.Quit);
    }

    static void Game()
    {
        // The ground's box is 1 unit tall and centred 0.5 below its object, so its top lies at y
        // 0, where units stand.
        Box(Place("Ground", new Vector3(0, 0, 0)), new Vector3(200, 1, 200), GroundLayer, -0.5f);
        GameObject eye = Place("Main Camera", new Vector3(0, 20, 0));
        eye.tag = "MainCamera";
        // The camera looks straight down from y 20; the MainCamera tag is what Camera.main looks
        // for, and orthographicSize 20 lets the 600-pixel screen height span 40 world units.
        eye.transform.forward = new Vector3(0, -1, 0);
        Add<Camera>(eye, "orthographicSize", 20f);
        Add<CameraController>(eye, "panLimit", new Vector2(20, 20));

        GameObject manager = new GameObject("BouBoul_Manager");
        manager.AddComponent<BouBoul_Manager>();
        // The cursor skin comes first, so that a unit's take cursor replaces the click cursor.
        Sounds(manager);
        // Add takes name and value pairs; the mask is cast so that a LayerMask is boxed, since
        // reflection does not apply the implicit int conversion and a plain int would not set a
        // LayerMask field.
        Add<UnitManager>(manager, "rayLength", 100f, "units", (LayerMask)(1 << UnitsLayer), "take", Texture("take"));

        // Per colour: the prefab asset that spawners and pets copy, the live unit that NaturalRessources copies,
        // and one more baby.
        GameObject[] prefabs = new GameObject[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            // The unit with no suffix, at the origin, becomes a prefab asset and is never updated,
            // found or hit; the live "_prefab" unit stands at z 2 and the baby at z -1.
            prefabs[i] = Unit(colors[i], "", new Vector3(0, 0, 0));
            Player.Prefab(prefabs[i]);
            Unit(colors[i], "_prefab", new Vector3(3 * i - 3, 0, 2));
            Unit(colors[i], "_baby", new Vector3(3 * i - 3, 0, -1));
        }

        LayerMask ressources = 1 << RessourcesLayer;
        // Each resource box is 3 by 1 by 3 lifted 0.5, so it sits on the ground from y 0 to 1; the
        // field named after the colour is set true, and the mask holds only the resource layer,
        // 1024.
        Add<NaturalRessources>(Box(Place("Red_Ressource", new Vector3(-20, 0, 16)), new Vector3(3, 1, 3), RessourcesLayer, 0.5f),
            "red", true, "ressources", ressources);
        GameObject blue = Box(Place("Blue_Ressource", new Vector3(-15, 0, 16)), new Vector3(3, 1, 3), RessourcesLayer, 0.5f);
        // Lake and Lemon are children at the resource's own position, handed to the fields of the
        // same name.
        Add<NaturalRessources>(blue, "blue", true, "ressources", ressources, "Lake", Place("Lake", blue.transform.position, blue.transform));
        GameObject yellow = Box(Place("Yellow_Ressource", new Vector3(-10, 0, 16)), new Vector3(3, 1, 3), RessourcesLayer, 0.5f);
        Add<NaturalRessources>(yellow, "yellow", true, "ressources", ressources, "Lemon", Place("Lemon", yellow.transform.position, yellow.transform));

        // The pet built from the red prefab asset becomes an asset itself, for the nest to copy;
        // the second pet, at (-20, 0, -4), lives in the scene from the start.
        GameObject pet = Pet(prefabs[0], new Vector3(0, 0, 0));
        Player.Prefab(pet);
        // The nest's box is 3 tall and lifted 1.5, so it spans y 0 to 3; clicNumber, durability
        // and the mask go to NaturalInstance as given.
        Add<NaturalInstance>(Box(Place("Nid", new Vector3(-22, 0, -16)), new Vector3(2, 3, 2), RessourcesLayer, 1.5f),
            "prefab", pet, "clicNumber", 3, "durability", 2, "ressources", ressources);
        Pet(prefabs[0], new Vector3(-20, 0, -4));

        // SpawnFlag's 2-unit box is lifted 1, on layer 0; Flag builds each colour's flag as a
        // prefab asset for the fields redflagG, blueflagG and yellowflagG.
        Add<SpawnFlag>(Box(Place("SpawnFlag", new Vector3(-10, 0, -12)), new Vector3(6, 2, 4), 0, 1),
            "redflagG", Flag("red"), "blueflagG", Flag("blue"), "yellowflagG", Flag("yellow"));

        // The build slot, hidden until a colour is chosen in the hammer's menu: one house a colour, each a spawner.
        GameObject slot = Box(Place("BuildSlot", new Vector3(0, 0, -14)), new Vector3(10, 2, 10), BuildZoneLayer, 1);
        GameObject[] houses = new GameObject[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            // Each house is a child of the slot at its position, named e.g. "Red_House"; its
            // Spawner gets the field named after the colour set true and the prefab asset in the
            // field named e.g. "redBouboule".
            houses[i] = Place(Capital(colors[i]) + "_House", slot.transform.position, slot.transform);
            Add<Spawner>(houses[i], colors[i], true, colors[i] + "Bouboule", prefabs[i]);
            houses[i].SetActive(false);
        }
        GameObject wip = Place("Wip", slot.transform.position, slot.transform);
        wip.SetActive(false);
        BuildableSlots site = Add<BuildableSlots>(slot, "buildzone", (LayerMask)(1 << BuildZoneLayer),
            "unbuilt", Place("Unbuilt", slot.transform.position, slot.transform), "wip", wip, "buildables", houses);
        // A GameObject is live only while its parents are, so hiding the slot also hides Unbuilt,
        // Wip and every house, whatever their own active state.
        slot.SetActive(false);

        GameObject buildMenu = new GameObject("BuildMenu");
        // The hammer's 5-tall box is centred on its object at y 2.5, so it spans y 0 to 5; layer
        // 11 gives the mask 2048.
        GameObject hammer = Box(Place("Hammer", new Vector3(20, 2.5f, 4)), new Vector3(10, 5, 10), HammerLayer);
        Hammer tool = Add<Hammer>(hammer, "buildable", site, "hammer", (LayerMask)(1 << HammerLayer), "menu", buildMenu, "slots", new[] { slot });
        // The same object carries Hammer and ObjectToCarry, and hammerC points ObjectToCarry at
        // this Hammer.
        Add<ObjectToCarry>(hammer, "villageCoord", new Vector3(12, 2.5f, -10), "hammerC", tool);
        // These buttons sit under BuildMenu, which is set inactive below, so "button RedSpawner"
        // finds nothing until something activates the menu.
        Button(buildMenu.transform, "RedSpawner", tool.RedSpawner);
        Button(buildMenu.transform, "BlueSpawner", tool.BlueSpawner);
        Button(buildMenu.transform, "YellowSpawner", tool.YellowSpawner);
        buildMenu.SetActive(false);

        Add<ObjectToCarry>(Box(Place("Grotte", new Vector3(20, 2.5f, 17)), new Vector3(10, 5, 10), 0), "villageCoord", new Vector3(4, 2.5f, 8));
        new GameObject("BuildPreview").AddComponent<BuildingUI>();
        Add<Script_Attach>(new GameObject("Hammer_Attach"), "target", hammer);
    }

    // A unit: an empty root, a child with the tagged collider and the unit's scripts, and a grandchild with the
    // Animator that shows its sprite.
    static GameObject Unit(string color, string suffix, Vector3 position)
    {
        GameObject root = Place(Capital(color) + "_Bouboule" + suffix, position);
        // The body is lifted 0.5 so that its 1-unit box spans y 0 to 1; the collider, tag and
        // scripts live on this child, not on the named root that "show" prints.
        GameObject body = Box(Place(Capital(color) + "_Body", position + new Vector3(0, 0.5f, 0), root.transform), new Vector3(1, 1, 1), UnitsLayer);
        body.tag = "Bouboul";
        Animator sprite = Place("Sprite", body.transform.position, body.transform).AddComponent<Animator>();
        // myAnimator points at the grandchild's Animator, so the values the controller sets land
        // there.
        Add<Bouboul_Controller>(body, "color", color, "myAnimator", sprite);
        body.AddComponent<NavMeshAgent>();
        Add<Grab>(body, "mask", (LayerMask)(1 << GroundLayer));
        // Only red units get Red_Attack and only blue ones Carry; yellow units get neither.
        if (color == "red") { body.AddComponent<Red_Attack>(); }
        if (color == "blue") { body.AddComponent<Carry>(); }
        return root;
    }

    static GameObject Flag(string color)
    {
        GameObject flag = Box(Place(Capital(color) + "_Flag", new Vector3(0, 1.5f, -3)), new Vector3(1, 3, 1), UnitsLayer);
        // The inner Add runs first, so the Flag_Controller exists before Grab's myController is
        // set to it.
        Add<Grab>(flag, "mask", (LayerMask)(1 << GroundLayer), "myController", Add<Flag_Controller>(flag, "color", color));
        Player.Prefab(flag);
        return flag;
    }

    /// <summary>
    /// The pet's collider is 10 by 1 by 10 on layer 0, lifted 0.5 to stand on the ground.
    /// </summary>
    static GameObject Pet(GameObject redBouboule, Vector3 position) =>
        Add<Pet>(Box(Place("Poule", position), new Vector3(10, 1, 10), 0, 0.5f), "redBouboule", redBouboule).gameObject;

    static void Sounds(GameObject holder)
    {
        Add<CursorSkin>(holder, "standard", Texture("standard"), "click", Texture("click"));
        holder.AddComponent<AudioSource>();
        AudioManager audio = holder.AddComponent<AudioManager>();
        // Every public AudioClip field of AudioManager gets a one-sample clip named after the
        // field, so each PlaySound prints that field's name.
        foreach (FieldInfo clip in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(audio, AudioClip.Create(clip.Name, 1, 1, 44100, false));
        }
    }

    /// <summary>
    /// The button is a child placed at its parent's position, so GameObject.Find reaches it by name
    /// only while the parent is live.
    /// </summary>
    static void Button(Transform parent, string name, Action onClick) =>
        Place(name, parent.position, parent).AddComponent<Button>().onClick = onClick;

    static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// "red" gives "Red", the form used in object names.
    /// </summary>
    static string Capital(string color) => char.ToUpperInvariant(color[0]) + color.Substring(1);

    static GameObject Place(string name, Vector3 position, Transform parent = null)
    {
        var placed = new GameObject(name);
        placed.transform.parent = parent;
        placed.transform.position = position;
        return placed;
    }

    // A box collider around the object, or lifted by centerY so that the object stands on the ground.
    static GameObject Box(GameObject holder, Vector3 size, int layer, float centerY = 0)
    {
        holder.layer = layer;
        BoxCollider box = holder.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, centerY, 0);
        return holder;
    }

    // Adds the component and sets its fields by name, private serialized ones too, as the inspector does.
    static T Add<T>(GameObject holder, params object[] fields) where T : Component, new()
    {
        T component = holder.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Fields are looked up on T itself, private ones included; an unknown name makes
            // GetField return null and SetValue throw, as does a value of the wrong type.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
