// The start: plays the engine's host part. It builds each scene in code, loads MainMenu, reads
// one command a line and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Returned in place of a screen for an unknown command word or a wait argument that does not
    /// parse.
    /// </summary>
    const string Help = "commands: click NAME, hold NAME, release NAME, wait SECONDS, look";

    public static void Main()
    {
        Scenes.Register();
        EngineHost.Start(GameConstants.SCENE_MAIN_MENU);
        Console.WriteLine(Help);
        Console.Write(Screen(false));
        string line;
        // Stops at end of input or once Application.Quit clears EngineHost.running.
        while (EngineHost.running && (line = Console.ReadLine()) != null)
        {
            Console.Write(Do(line));
        }
    }

    /// <summary>Carries out one command and returns the screen after it.</summary>
    public static string Do(string command)
    {
        // "click Play" splits into "click" and "Play"; a bare "look" leaves the name empty.
        string[] words = command.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        int adsBefore = Advertisement.showCount;
        // Only on-screen UI objects match, so the buttons of the parked pause panel cannot be
        // clicked; when two objects share a name, the first one found wins.
        GameObject control = Object.FindObjectsOfType<RectTransform>().Select(t => t.gameObject)
            .FirstOrDefault(g => g.name == name && OnScreen(g.transform));
        switch (words[0])
        {
            case "click":
                if (control?.GetComponent<Button>() == null)
                {
                    return "no button " + name + " here\n";
                }
                // SceneManager.LoadScene only marks a load for the end of a frame, so a scene load
                // asked for by the listeners happens in the frame run right after them.
                control.GetComponent<Button>().onClick.Invoke();
                EngineHost.Frame();
                break;
            case "hold":
            case "release":
                if (control == null || !Scenes.held.TryGetValue(control, out var actions))
                {
                    return "no control " + name + " here\n";
                }
                (words[0] == "hold" ? actions.press : actions.release)();
                EngineHost.Frame();
                break;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return Help + "\n";
                }
                // At 0.02 s a frame, "wait 1" runs 50 frames, while "wait 0.01" rounds 0.5 to even
                // and runs none; the loop also stops if the game quits.
                for (int frame = (int)Math.Round(seconds / 0.02f); frame > 0 && EngineHost.running; frame--)
                {
                    EngineHost.Frame();
                }
                break;
            case "look":
                break;
            default:
                return Help + "\n";
        }
        string ads = Advertisement.showCount > adsBefore ? "  ad shown\n" : "";
        return Screen(words[0] == "look") + ads;
    }

    /// <summary>The scene's name, the texts on screen and, when asked, the objects in the camera's view.</summary>
    public static string Screen(bool withObjects)
    {
        if (!EngineHost.running)
        {
            return "== quit\n";
        }
        var screen = new StringBuilder("== " + EngineHost.sceneName + "\n");
        // A label inside a button is listed under the button's name, as in "  Play (button):
        // Play".
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => OnScreen(t.transform)))
        {
            Transform parent = text.transform.parent;
            bool onButton = parent?.GetComponent<Button>() != null;
            screen.AppendFormat("  {0}{1}: {2}\n", onButton ? parent.gameObject.name : text.gameObject.name, onButton ? " (button)" : "", text.text);
        }
        // Hold controls carry no text, so they are listed by name alone.
        foreach (GameObject control in Object.FindObjectsOfType<Image>().Select(i => i.gameObject).Where(Scenes.held.ContainsKey))
        {
            screen.AppendFormat("  {0} (hold)\n", control.name);
        }
        Camera camera = Camera.main;
        if (withObjects && camera != null)
        {
            Vector3 view = camera.transform.position;
            // For the gameplay camera, size 10 and aspect 1.6 give half extents of 16 by 10.
            float halfWidth = camera.orthographicSize * camera.aspect, halfHeight = camera.orthographicSize;
            screen.AppendFormat("  view: x {0:F1} to {1:F1}, y {2:F1} to {3:F1}\n", view.x - halfWidth, view.x + halfWidth, view.y - halfHeight, view.y + halfHeight);
            foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>())
            {
                Bounds bounds = sprite.bounds;
                // On each axis, twice the distance between centres must be under the sum of the
                // two sizes: the floor at y -10, height 2, against a view at y 0 gives 20 < 22, so
                // it is listed.
                if (Math.Abs(bounds.center.x - view.x) * 2 < bounds.size.x + halfWidth * 2 && Math.Abs(bounds.center.y - view.y) * 2 < bounds.size.y + halfHeight * 2)
                {
                    Rigidbody2D body = sprite.GetComponent<Rigidbody2D>();
                    screen.AppendFormat("  {0} [{1}] at {2}, {3:F1} x {4:F1}{5}\n", sprite.gameObject.name, sprite.tag, (Vector2)bounds.center, bounds.size.x, bounds.size.y,
                        body == null ? "" : string.Format(", angle {0:F1}, velocity {1}", body.rotation, body.velocity));
                }
            }
        }
        return screen.ToString();
    }

    /// <summary>
    /// A UI object more than 1000 from the origin on either axis counts as off screen; the pause
    /// panel sits at y -10000, so it and its children are hidden.
    /// </summary>
    static bool OnScreen(Transform ui) => Math.Abs(ui.position.x) < 1000 && Math.Abs(ui.position.y) < 1000;
}
