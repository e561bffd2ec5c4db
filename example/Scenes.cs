// The host's scenes: builds each scene's objects in code, as the engine's scene files would, with
// the data that the scripts expect. Art is blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Register gives Host a builder for each scene name and a factory for each bike resource. The
/// builders create GameObjects directly, wire the fields the scripts read, and leave the remaining
/// public object fields to Fill, which makes placeholders for them.
/// </summary>
public static class Scenes
{
    /// <summary>The theme of each challenge slot; the race scene stands under each IngameMain theme,
    /// and under IngameMain itself, the scene to load before a challenge is picked.</summary>
    public static readonly int[] Themes = { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3 };
    /// <summary>
    /// Sets the count of bike resources, Bike_1 to Bike_20, and the length of every per-bike array
    /// built below.
    /// </summary>
    public const int Bikes = 20;

    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        // Themes holds 1, 2 and 3, so IngameMain1 to IngameMain3 are all built by Race, as is
        // plain IngameMain.
        foreach (int theme in Themes.Distinct()) Host.AddScene("IngameMain" + theme, Race);
        Host.AddScene("IngameMain", Race);
        Host.AddScene("Editor", Editor);
        for (int n = 1; n <= Bikes; n++)
        {
            // The for loop variable is shared by all the lambdas. Without this copy, every factory
            // would see the value after the loop ends, 21.
            int number = n;
            Host.AddResource("Bike_" + number, () => Bike(number));
        }
    }

    static void Menu()
    {
        // Each of these is made only while its static reference is unset, so loading the menu
        // again does not make a second one.
        if (!AdManager.instance) Make("AdManager").AddComponent<AdManager>().gameObject.AddComponent<DontDestroy>();
        if (!SoundManager.obj) Sounds();
        var loadingSet = Make("Loadingset");

        // The background, the fade and the music are shared by the pages, so they stand apart.
        var menu = Make("Menupage").AddComponent<Menupage>();
        menu.Bgimage = Make("Background").AddComponent<Image>();
        menu.Bganim = menu.Bgimage.gameObject.AddComponent<Animator>();
        menu.Fadeobj = Make("Fadeobj");
        menu.Fadeobj.AddComponent<Disableit>().Timevalue = 1;
        menu.Fadeobj.SetActive(false);
        var music = Make("Menumusic");
        // Three sources hang under one Menumusic object, each holding a blank clip named after it.
        menu.AudiosourceMenu = Source("Menumusic", music.transform);
        menu.Selectionaudiosource = Source("Selectionmusic", music.transform);
        menu.Butttonsound = Source("Buttonsound", music.transform);
        menu.Loadingset = loadingSet;
        menu.Colorvalue = Color.white;
        // Fill skips fields that are already set, so the assignments above must come before it;
        // only the fields still empty get placeholders.
        Fill(menu);
        Make("Challengesbutton", menu.transform).AddComponent<Buttoneffect>();
        Make("Settingsbutton", menu.transform).AddComponent<Buttonanim>().delayvalue = 0.5f;
        var title = Make("Title", menu.transform).AddComponent<adjustToScreen>();
        title.ShouldScale = true;
        title.transform.position = new Vector3(4, 3, 0);
        Unlockbutton("Noads", menu.transform, Checkunlockbutton.Buttonstats.Noads);

        var levels = Make("Missionselectionpage").AddComponent<Missionselectionpage>();
        levels.Levelscontainer = Make("Levelscontainer", levels.transform);
        // There are 15 locks and 15 unlocks, one of each for each of the Themes.Length challenge
        // slots.
        levels.Totallocks = Many("Lock", 15, levels.Levelscontainer.transform).ToList();
        levels.Totalunlocks = Many("Unlock", 15, levels.Levelscontainer.transform).ToList();
        levels.Thememnumber = Themes;
        levels.Colorvalue = Color.white;
        levels.Unlockallchallenges = Unlockbutton("Unlockallchallenges", levels.transform, Checkunlockbutton.Buttonstats.unlockallchallenges);
        Fill(levels);

        var bikes = Make("Upgradepage").AddComponent<Upgradepage>();
        bikes.Loadingset = loadingSet;
        bikes.Colorvalue = Color.white;
        // Bike n costs (n - 1) × 5000, so the first is free and the twentieth costs 95000.
        bikes.Bikescosts = Enumerable.Range(0, Bikes).Select(i => i * 5000).ToArray();
        bikes.AllHelmets = Assets<Texture>("Helmet", Bikes);
        bikes.AllTops = Assets<Texture>("Top", Bikes);
        bikes.AllBottoms = Assets<Texture>("Bottom", Bikes);
        bikes.Allbikenames = Enumerable.Range(1, Bikes).Select(i => "Bike " + i).ToArray();
        // The stats rise linearly. The first bike gets power 100, damage 20 and 10 bullets; the
        // twentieth, with i = 19, gets 860, 115 and 86.
        bikes.UpgradeWeapons = Enumerable.Range(0, Bikes).Select(i => new Upgradepage.Weapons { Powervalue = 100 + 40 * i, Damage = 20 + 5 * i, Bullets = 10 + 4 * i }).ToArray();
        bikes.Bikeanim = Make("Bikeanim", bikes.transform);
        bikes.Allguns = Many("Model", Bikes, bikes.Bikeanim.transform).ToList();
        bikes.Unlockallbutton = Unlockbutton("Unlockallbutton", bikes.transform, Checkunlockbutton.Buttonstats.Unlockall);
        Unlockbutton("Unlockallbikes", bikes.transform, Checkunlockbutton.Buttonstats.unlockallbikes);
        Fill(bikes);
        // Playbutton exists only because Fill made it, so this line must stay after Fill.
        bikes.Playbutton.AddComponent<Buttoneffect>();

        Fill(Make("Storepage").AddComponent<Storepage>());
        Fill(Make("Settingspage").AddComponent<Settingspage>());
        Loading(false);
    }

    static void Sounds()
    {
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.MUSICSOURCE = new[] { "Music1", "Music2" }.Select(n => Make(n, sound.transform).AddComponent<AudioSource>()).ToArray();
        sound.bg_music_clip = Assets<AudioClip>("Music", 4);
        sound.source1clips = Assets<AudioClip>("Sound1_", 2);
        sound.source2clips = Assets<AudioClip>("Sound2_", 8);
        sound.source3clips = Assets<AudioClip>("Sound3_", 1);
        sound.source4clips = Assets<AudioClip>("Engine", 1);
        sound.source5clips = Assets<AudioClip>("Ground", 1);
        Fill(sound);
        sound.gameObject.AddComponent<DontDestroy>();
    }

    static void Race()
    {
        var game = Make("GameController").AddComponent<GameController>();
        game.lvlCompleteScriptRef = Make("LevelComplete", game.transform).AddComponent<LevelComplte_BikeMaster>();
        game._levelfailpage = Make("LevelFail", game.transform).AddComponent<LevelFail_BikeMaster>();
        game._resumepage = Make("ResumePage", game.transform).AddComponent<ResumePage>();
        game.Levelcompletetexts = Many("Completetext", 4, game.lvlCompleteScriptRef.transform).Select(g => g.AddComponent<Text>()).ToArray();
        game.Levelfailtexts = Many("Failtext", 4, game._levelfailpage.transform).Select(g => g.AddComponent<Text>()).ToArray();
        Fill(game);
        // pauseScriptRef is one of the fields Fill made, so this must follow Fill. All four pages
        // start hidden until something activates them, as Open does on the complete and fail
        // pages.
        foreach (Component page in new Component[] { game.lvlCompleteScriptRef, game._levelfailpage, game._resumepage, game.pauseScriptRef })
            page.gameObject.SetActive(false);

        var race = Make("BikeUpgrade").AddComponent<BikeUpgrade>();
        // One spawn point per challenge slot, at x = 1 to 15 and y = 1.
        race.Bikepositions = Many("SpawnPoint", Themes.Length, race.transform);
        for (int i = 0; i < race.Bikepositions.Length; i++) race.Bikepositions[i].transform.position = new Vector3(i + 1, 1, 0);
        race.helmets = Assets<Texture>("Helmet", Bikes);
        race.jackets = Assets<Texture>("Top", Bikes);
        race.pants = Assets<Texture>("Bottom", Bikes);
        Fill(race);
        Make("Camera").AddComponent<Camfollow>();
        Loading(true);

        var effects = Make("GameEffectsControler").AddComponent<GameEffectsControler>();
        effects.particleSystems = Many("Celebration", 1, effects.transform);
        effects.EndParticleEffects = Many("EndEffect", 3, effects.transform);
        foreach (var effect in effects.particleSystems.Concat(effects.EndParticleEffects)) effect.AddComponent<ParticleSystem>();
        Fill(effects);

        // The triggers lie along x: the star at 50, save points at 100 and 200, the bomb at 150
        // and the finish at 500. Finish gets a tag but no BikeTrigger.
        Trigger("SavePoint1", new Vector3(100, 0, 0)).AddComponent<BikeTrigger>();
        Trigger("SavePoint2", new Vector3(200, 0, 0)).AddComponent<BikeTrigger>();
        var star = Make("Star1");
        star.transform.position = new Vector3(50, 3, 0);
        // The star trigger is a child of Star1 at the same spot, and only it is given the isStar
        // type.
        Trigger("StarTrigger", new Vector3(50, 3, 0), null, star.transform).AddComponent<BikeTrigger>().Type = BikeTrigger.triggerType.isStar;
        Trigger("Bomb", new Vector3(150, 0, 0), "Bomb").AddComponent<BikeTrigger>();
        Trigger("Finish", new Vector3(500, 0, 0), "Finish");
        foreach (var view in new[] { "Longview", "Normalview" })
        {
            var trigger = Make(view);
            trigger.tag = view;
            trigger.AddComponent<Collider>();
        }
        // One dynamic object is made for each value of Typeofobject.
        foreach (CheckDyanmicobjects.Typeofobject type in Enum.GetValues(typeof(CheckDyanmicobjects.Typeofobject)))
            DynamicObject(type);
        // The opponent exists only if Menupage.IsMultiplayer is already set when the scene is
        // built.
        if (Menupage.IsMultiplayer) Opponent();

        var result = Make("MultiPlayerFinish").AddComponent<MultiPlayerFinish>();
        result.Player = Make("Player", Make("PlayerFrame", result.transform).transform).AddComponent<Image>();
        result.Opponent = Make("Opponent", Make("OpponentFrame", result.transform).transform).AddComponent<Image>();
        result.Prize = Make("Prize", result.transform);
        result.Prize.AddComponent<Text>();
        result.Prize.SetActive(false);
        result.AllPics = Assets<Sprite>("Picture", 4);
        Fill(result);

        var coins = Make("CoinsStatus");
        coins.AddComponent<Text>();
        coins.AddComponent<CoinsStatus>();
        Make("capture").AddComponent<capture>();
        var photos = Make("showphotos").AddComponent<showphotos>();
        photos.Image = new[] { Make("Photo", photos.transform).AddComponent<Image>() };
        Make("MironoCustomEvent").AddComponent<MironoCustomEvent>();
        var theme = Make("Theme");
        theme.SetActive(false);
        Make("Enabletheme").AddComponent<Enabletheme>().Objecttoenable = theme;

        // The result page wakes with the scene, so that MultiPlayerFinish.Instance is set, then
        // stays hidden, its frames at their size, until the race ends.
        Host.Wake();
        result.gameObject.SetActive(false);
        result.Player.transform.parent.localScale = result.Opponent.transform.parent.localScale = Vector3.one;
    }

    static void DynamicObject(CheckDyanmicobjects.Typeofobject type)
    {
        // Each object is named after its type value and tagged Dynamictriggers.
        var trigger = Make(type.ToString());
        trigger.tag = "Dynamictriggers";
        trigger.AddComponent<Collider>();
        trigger.AddComponent<Renderer>();
        trigger.AddComponent<AudioSource>();
        var dynamic = trigger.AddComponent<CheckDyanmicobjects>();
        dynamic._Currentobjecttype = type;
        dynamic.Barellobjs = Many("Barell", 2, trigger.transform).Select(g => g.AddComponent<Rigidbody>()).ToArray();
        dynamic.Allfireobjs = Many("Fire", 2, trigger.transform);
        Fill(dynamic);
        // Sphereobj and Bodyobj come from Fill, so this must follow it. These bodies and the
        // barrels all start kinematic.
        dynamic.Sphereobj.isKinematic = dynamic.Bodyobj.isKinematic = true;
        foreach (var barell in dynamic.Barellobjs) barell.isKinematic = true;
        // The fire objects and both enable targets start hidden.
        foreach (var hidden in dynamic.Allfireobjs.Append(dynamic.Objectotbeenable).Append(dynamic.Enableobj)) hidden.SetActive(false);
    }

    static void Opponent()
    {
        var opponent = Make("OpponentBike").AddComponent<RBikeOpponent>();
        opponent.gameObject.AddComponent<Rigidbody2D>();
        var body = Make("BikeCollisionBody", opponent.transform);
        body.tag = "Opponent";
        body.AddComponent<Collider2D>();
    }

    /// <summary>
    /// Returns the bike's GameObject as the resource for Bike_n.
    /// </summary>
    static Object Bike(int number)
    {
        var bike = Make("Bike_" + number).AddComponent<RBike>();
        bike.gameObject.AddComponent<Rigidbody2D>();
        var body = Make("BikeCollisionBody", bike.transform);
        body.AddComponent<Collider2D>();
        // With both collider kinds on the body, touch pairs it through the 2D one when the other
        // object has a Collider2D, and through the 3D one otherwise.
        body.AddComponent<Collider>();
        body.AddComponent<Checktrigger>();
        foreach (var wheel in new[] { "coll_front_wheel", "coll_rear_wheel" }) Make(wheel, bike.transform).AddComponent<Collider2D>();
        Make("Rider", bike.transform).AddComponent<Rigidbody>();
        Fill(bike);
        return bike.gameObject;
    }

    static void Editor()
    {
        var guide = Make("Tutorialhelp").AddComponent<Tutorialhelp>();
        guide.Objlistpar = Make("Objlistpar", guide.transform);
        // Three InventoryObj entries and one ThemeObj, each given a Button.
        foreach (var name in new[] { "InventoryObj", "InventoryObj", "InventoryObj", "ThemeObj" })
            Make(name, guide.Objlistpar.transform).AddComponent<Button>();
        guide.Inventorylist = Make("Inventorylist", guide.transform);
        guide.Inventorylist.AddComponent<ScrollRect>();
        // The holder shows and hides the picture and the arrow with it.
        guide.HelpHolder = Make("HelpHolder", guide.transform);
        guide.Help_images = Make("Help_images", guide.HelpHolder.transform);
        guide.Arrow = Make("Arrow", guide.HelpHolder.transform);
        guide.Help_images.AddComponent<Image>();
        guide.Help_images.AddComponent<TutSprite>().tutImages = Assets<Sprite>("Help", 7);
        Fill(guide);
        // These buttons are fields Fill just made, so the Button components can only be added
        // after it.
        foreach (var button in new[] { guide.Inventorybtn, guide.Snapbtn, guide.Themebtn, guide.Endpointbtn, guide.Testlevelbtn, guide.Startpointbtn })
            button.AddComponent<Button>();
        guide.okBtn.SetActive(false);
        Loading(false);
    }

    static void Loading(bool shown)
    {
        // Each call makes a new loading object. LoadingScreen is made by Fill and is shown or
        // hidden as the scene needs.
        Fill(Make("loading").AddComponent<loading>()).LoadingScreen.SetActive(shown);
    }

    static GameObject Unlockbutton(string name, Transform parent, Checkunlockbutton.Buttonstats status)
    {
        var button = Make(name, parent);
        button.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = status;
        return button;
    }

    static GameObject Trigger(string name, Vector3 position, string tag = null, Transform parent = null)
    {
        var trigger = Make(name, parent);
        trigger.transform.position = position;
        // A null tag keeps the object's default tag.
        trigger.tag = tag ?? trigger.tag;
        trigger.AddComponent<Collider2D>();
        return trigger;
    }

    static AudioSource Source(string clip, Transform parent)
    {
        var source = Make(clip, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var made = new GameObject(name);
        // A null parent leaves the object at the root.
        made.transform.parent = parent;
        return made;
    }

    /// <summary>
    /// Names are numbered from 1: Many("Lock", 15, p) makes Lock1 to Lock15 under p.
    /// </summary>
    static GameObject[] Many(string prefix, int count, Transform parent) =>
        Enumerable.Range(1, count).Select(i => Make(prefix + i, parent)).ToArray();

    /// <summary>
    /// Blank assets named the same way, such as Helmet1 to Helmet20, made through the parameterless
    /// constructor.
    /// </summary>
    static T[] Assets<T>(string prefix, int count) where T : Object, new() =>
        Enumerable.Range(1, count).Select(i => new T { name = prefix + i }).ToArray();

    /// <summary>Gives each unassigned object field of the script its own object, named after the
    /// field: a child holding that component, filled the same way, or a blank asset. The engine's
    /// own components are left as they are.</summary>
    static T Fill<T>(T script, int depth = 0) where T : Component
    {
        // Any type declared in a namespace, such as the engine's own components, is returned
        // untouched; only scripts outside every namespace are filled.
        if (script.GetType().Namespace != null) return script;
        // Only public instance fields are filled; private ones stay as they are.
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = field.FieldType;
            // Fields whose type is not a UnityEngine.Object are skipped, and so are arrays of such
            // objects and fields already set.
            if (!typeof(Object).IsAssignableFrom(type) || field.GetValue(script) != null) continue;
            object value;
            if (type == typeof(GameObject)) value = Make(field.Name, script.transform);
            else if (type == typeof(Transform)) value = Make(field.Name, script.transform).transform;
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var part = Make(field.Name, script.transform).AddComponent(type);
                // The depth limit stops the recursion: the top script's component fields are
                // filled at depth 1 and theirs at depth 2, and parts made at depth 2 are not
                // filled again. This also ends the loop for a script with a field of its own type.
                value = depth < 2 ? Fill(part, depth + 1) : part;
            }
            else value = Activator.CreateInstance(type);
            // Made assets are named after the field; GameObjects and components already carry that
            // name through Make.
            if (value is Object asset && !(value is Component) && !(value is GameObject)) asset.name = field.Name;
            field.SetValue(script, value);
        }
        return script;
    }
}
