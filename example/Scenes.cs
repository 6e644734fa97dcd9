/*
 * Builds each scene's objects in code, parents them and fills the scripts' public fields so the
 * scripts find one another, the way a saved Unity scene would. Register maps scene names to these
 * builders, and the engine calls one when that scene loads. While a build runs, the engine's
 * building flag holds back OnEnable; afterwards the engine enables the active root objects. Make,
 * Add and Many are the shared helpers. Game also reads timeLeft, set by the --time option, to
 * decide whether to add a countdown timer.
 */
using System;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu, Game and AdTest scenes from the real src/ classes, their inspector fields filled as
/// a Unity scene would: blank placeholder clips, textures and material, short placeholder strings.
/// </summary>
public static class Scenes
{
    /// <summary>The time left of a timed level, as M:SS (the --time option), or null.</summary>
    public static string timeLeft;

    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Game"] = Game;
        // AdTest holds nothing but the ads test suite, on one object.
        Engine.scenes["AdTest"] = () => Add<AdsTestSuite>("AdsTestSuite");
    }

    /// <summary>
    /// While a scene is being built, Engine.Enable returns at once, so SetActive(false) here only
    /// clears the flag. Nothing gets OnEnable until the finished scene's active roots are enabled.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // A null parent leaves the object a root, which the engine enables after the build if it
        // is active.
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Names are numbered from 1, so Many("enemy", 20, ...) makes enemy1 to enemy20, all under the
    /// same parent.
    /// </summary>
    static GameObject[] Many(string name, int count, GameObject parent, bool active = true) =>
        Enumerable.Range(1, count).Select(i => Make(name + i, parent, active)).ToArray();

    static GameObject Slider(string name, GameObject parent)
    {
        var slider = Add<Slider>(name, parent);
        // Every slider starts full, at 1, until a script or a slide command sets it.
        slider.value = 1;
        return slider.gameObject;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject MainCamera()
    {
        var camera = Make("MainCamera");
        // The tag lets FindGameObjectWithTag find the camera, as long as the camera is active.
        camera.tag = "MainCamera";
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static void Menu()
    {
        MainCamera();
        var click = Clip("click");
        Add<DisclaimerHandler>("DisclaimerHandler").disclaimer = Make("disclaimer", null, false);
        var mainMenu = Make("mainMenu");
        var settings = Make("settings", null, false);
        var levelScreen = Make("levelScreen", null, false);
        var loading = Make("loading", null, false);
        // The loading screen knows one level scene, Game.
        loading.AddComponent<LoadingHandler>().Levels = new[] { "Game" };

        var characterScreen = Make("characterScreen", null, false);
        characterScreen.AddComponent<AudioSource>();
        var selection = characterScreen.AddComponent<CharacterSelectionHandler>();
        var preview = Make("characterPreview", characterScreen);
        selection.characters = Many("character", 3, preview);
        selection.characterProperties = Many("properties", 3, preview);
        for (int i = 1; i <= 3; i++)
            Many("lock" + i + ".", 3, selection.characterProperties[i - 1]);
        selection.nextButton = Make("nextButton", preview);
        // coins is wired as the object holding the Text, not the Text itself.
        selection.coins = Add<Text>("coins", preview).gameObject;
        selection.lowCoins = Make("lowCoins", characterScreen, false);
        selection.levelScreen = levelScreen;
        selection.loadingScreen = loading;
        selection.mainMenu = mainMenu;
        selection.characterPreview = preview;
        selection.buttonSound = click;

        var menu = Add<MenuSceneHandler>("MenuSceneHandler");
        menu.gameObject.AddComponent<AudioSource>();
        menu.mainMenu = mainMenu;
        menu.exitScreen = Make("exitScreen", null, false);
        menu.levelScreen = levelScreen;
        menu.loading = loading;
        menu.settings = settings;
        menu.characterScreen = characterScreen;
        // Both sliders sit under the inactive settings screen, so they are not active in the
        // hierarchy until that screen is shown.
        menu.sensitivitySlider = Slider("sensitivitySlider", settings);
        menu.musicSlider = Slider("musicSlider", settings);
        menu.buttonSound = click;
        menu.controlGuide = Make("controlGuide", null, false);
        menu.characterPreview = preview;

        var video = Add<watchvideoimplementation>("watchVideo");
        video.coins = Add<Text>("videoCoins", video.gameObject);
        video.noad = Make("noad", video.gameObject, false);

        var music = Add<MusicHandler>("MusicHandler");
        music.gamemusic = Add<AudioSource>("menuMusic", music.gameObject);
        // The music handler gets its own two sliders, separate from the settings sliders handed to
        // MenuSceneHandler.
        music.Volumeslider = Slider("Volumeslider", music.gameObject).GetComponent<Slider>();
        music.musicslider = Slider("musicslider", music.gameObject).GetComponent<Slider>();
    }

    static void Game()
    {
        MainCamera().AddComponent<vThirdPersonCamera>();
        var player = Make("Player");
        player.tag = "Player";
        // Health starts at 100, so the hurt 100 command brings it to exactly 0.
        player.AddComponent<vThirdPersonController>().currentHealth = 100;
        player.AddComponent<vShooterManager>();
        // This is the collider the enter command passes as the one walking into a trigger.
        player.AddComponent<Collider>();
        var soldier = Add<ChangeCharacter>("soldier", player);
        soldier.soldiermaterial = new Material();
        // Two textures, indexed 0 and 1; their names are what a test reads back from the material.
        soldier.soldiertexture = new[] { new Texture { name = "soldier1" }, new Texture { name = "soldier2" } };
        // The blood splash starts hidden; the hurt command shows it.
        Add<Deactivateblood>("blood", null, false);

        var objectiveScreen = Make("objectiveScreen", null, false);
        var gamewin = Make("gamewin", null, false);
        var gameover = Make("gameover", null, false);
        var pauseMenu = Make("pauseMenu", null, false);
        var menu = Add<InGameMenuHandler>("InGameMenuHandler");
        menu.pauseMenu = pauseMenu;
        menu.sensitivity = Slider("sensitivity", pauseMenu);
        menu.music = Slider("music", pauseMenu);
        menu.objectiveScreen = objectiveScreen;
        menu.gamewin = gamewin;
        menu.gameover = gameover;
        menu.controlGuide = Make("controlGuide", null, false);

        var master = Add<LevelMasterHandler>("LevelMasterHandler");
        // Index 0 holds level 1's statement, so level 4 reads "Level 4: clear the area".
        master.objectiveStatements = Enumerable.Range(1, 10).Select(i => "Level " + i + ": clear the area").ToArray();
        master.levelWin = gamewin;
        master.objectiveScreen = objectiveScreen;
        master.objectiveStatement = Add<Text>("objectiveStatement", objectiveScreen);
        // Ten root objects, level1 to level10, all active when built.
        master.levels = Many("level", 10, null);

        // The enemy parent and all 20 enemies start inactive. Kill only acts on an enemy active in
        // the hierarchy, so none can die until the parent is shown.
        var enemy = Make("Enemy", null, false);
        var waves = enemy.AddComponent<RTenemy>();
        waves.enemies = Many("enemy", 20, enemy, false);
        foreach (var e in waves.enemies)
            e.AddComponent<EnemyDeathHandler>();

        var monk = Add<MonkProvideObjective>("Monk");
        monk.missionObjective = Make("missionObjective", null, false);
        monk.weaponpickup = Make("weaponpickup");
        // The Monk's Enemies array holds the parent object, not the single enemies.
        monk.Enemies = new[] { enemy };
        var talk = Add<PlayingText>("talk", monk.gameObject, false);
        Add<Animator>("monkModel", monk.gameObject);
        // The two speakers' lines pair up by index with the clips below: the first line of each
        // plays john1 and monk1.
        talk.johntext = new[] { "Who are you?", "I will." };
        talk.monktext = new[] { "A friend.", "Go now." };
        talk.johnsound = new[] { Clip("john1"), Clip("john2") };
        talk.alphasound = new[] { Clip("monk1"), Clip("monk2") };
        talk.letterPause = 0.05f;
        talk.myText = Add<Text>("dialogue", talk.gameObject);
        talk.johnimage = Make("johnimage", talk.gameObject, false);
        talk.alphaimage = Make("alphaimage", talk.gameObject, false);

        var arrow = Add<ArrowActivationhandler>("Arrow");
        arrow.arrow = Make("arrow", arrow.gameObject, false);
        arrow.gameOver = gameover;
        var looking = arrow.gameObject.AddComponent<Arrowlookingat>();
        looking.monk = monk.gameObject;
        looking.Enemy = enemy;

        // Applies only with the --time option: "2:00" gives 2 minutes and 0 seconds. A value
        // without a colon fails on time[1], and int.Parse uses the current culture.
        if (timeLeft != null)
        {
            var time = timeLeft.Split(':');
            StaticClass.timeleftmins = int.Parse(time[0]);
            StaticClass.timeleftsec = int.Parse(time[1]);
            var timer = Add<TimerHandler>("timer");
            // The Text sits on the timer object itself, so reading the timer label reads this
            // Text.
            timer.timer = timer.gameObject.AddComponent<Text>();
            timer.gameOver = gameover;
        }
    }
}
