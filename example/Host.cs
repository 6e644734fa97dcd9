/*
 * Runs the game from a text console. Command-line options pick the platform, the first scene and
 * an optional level timer. After that, each line read from standard input is carried out as one
 * command and followed by one engine frame. Built-in words act on the player, the enemies, sliders
 * and the rewarded video directly; any other first word is read as "Component.Method" and called
 * by reflection on the first matching behaviour. A failing command prints its error and reading
 * goes on; the loop ends at end of input, on "quit", or once the game sets Engine.quit.
 */
using System;
using System.Globalization;
using System.Linq;
using Heyzap;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts a scene, runs frames at 30 a second and carries out the typed commands,
/// one a line, each followed by one frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every frame advances a thirtieth of a second, so a wait of 0.2 seconds runs Math.Round(0.2 /
    /// (1/30)) = 6 frames.
    /// </summary>
    const float FrameTime = 1 / 30f;

    public static void Main(string[] args)
    {
        string scene = "Menu";
        for (int i = 0; i < args.Length; i++)
        {
            // The --scene and --time options take the following argument, and ++i steps the loop
            // past it; an unknown option is ignored.
            if (args[i] == "--android") Application.platform = RuntimePlatform.Android;
            else if (args[i] == "--scene") scene = args[++i];
            else if (args[i] == "--time") Scenes.timeLeft = args[++i];
        }
        // Start queues the scene and runs one frame, which builds it, so the first command already
        // finds its objects.
        Start(scene);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                if (!Execute(line)) return;
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside an invoked method in a
                // TargetInvocationException, so the inner message is the useful one.
                Console.WriteLine("cannot do that: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    /// <summary>Carries out one command; false once the program is to stop.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one separator, and a blank line is skipped with no echo and no
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        Console.WriteLine("> " + line);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // Rounds to whole frames, so wait 1.9 runs 57 frames and wait 0.01 runs none. It
                // stops as soon as a frame sets Engine.quit, and unlike the other commands it adds
                // no extra frame afterwards.
                for (int n = (int)Math.Round(Number(arg) / FrameTime); n > 0 && !Engine.quit; n--)
                    Engine.Frame(FrameTime);
                return !Engine.quit;
            case "slide":
                Find(arg).GetComponent<Slider>().value = Number(words[2]);
                break;
            case "enter":
                Engine.Trigger(Find(arg), Find("Player").GetComponent<Collider>());
                break;
            case "kill":
                Kill();
                break;
            case "hurt":
                // Only lowers the stored health and shows the blood object; anything that reacts
                // to low health does so in the frame that follows.
                Find("Player").GetComponent<vThirdPersonController>().currentHealth -= Number(arg);
                Find("blood").SetActive(true);
                break;
            case "video":
                // "video end" counts as watched to the end; any other argument, or none, counts as
                // closed early.
                HZIncentivizedAd.End(arg == "end");
                break;
            case "show":
                Show();
                break;
            default:
                Press(words[0], arg);
                break;
        }
        Engine.Frame(FrameTime);
        return !Engine.quit;
    }

    /// <summary>
    /// First throws when no object has the name, which Main reports as "cannot do that"; with
    /// duplicate names the earliest created object wins.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.First(g => g.name == name);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>A button wired to a public method of the scene's component: "Component.Method".</summary>
    static void Press(string button, string arg)
    {
        var names = button.Split('.');
        var component = Engine.Behaviours().First(b => b.GetType().Name == names[0]);
        var method = component.GetType().GetMethod(names[1]);
        var parameters = method.GetParameters();
        // Only the first parameter gets a value. An int parameter is parsed from the argument, any
        // other gets the raw string, and null is passed when there are no parameters. For example,
        // "MenuSceneHandler.OnLevelButton 4" calls OnLevelButton(4).
        object value = parameters.Length == 0 ? null : parameters[0].ParameterType == typeof(int) ? int.Parse(arg) : arg;
        method.Invoke(component, parameters.Length == 0 ? null : new[] { value });
    }

    /// <summary>The enemy AI's part: the first active enemy dies, its death event fires and its body goes.</summary>
    static void Kill()
    {
        // Inactive enemies are skipped, so successive kills work through whichever enemies are
        // currently shown.
        var enemy = Engine.Behaviours().OfType<EnemyDeathHandler>().FirstOrDefault(e => e.gameObject.activeInHierarchy);
        if (enemy == null)
        {
            Console.WriteLine("no enemy is active");
            return;
        }
        enemy.OnDeath();
        enemy.gameObject.SetActive(false);
    }

    static void Show()
    {
        var shown = Engine.objects.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("scene " + Engine.scene + ", active: " + string.Join(", ", shown.Select(g => g.name)));
        foreach (var g in shown)
        {
            if (g.GetComponent<Text>() != null) Console.WriteLine("label " + g.name + ": " + g.GetComponent<Text>().text);
            if (g.GetComponent<Slider>() != null) Console.WriteLine("slider " + g.name + ": " + g.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
        }
        Console.WriteLine("cash " + PlayerPrefs.GetInt("CurrentCash") + "; prefs: " +
            string.Join(", ", PlayerPrefs.values.Where(p => p.Key != "CurrentCash").Select(p => p.Key + "=" + p.Value)));
    }
}
