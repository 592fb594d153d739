using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the game's scenes as the Unity player would, one command a line from standard input.
public static class Program
{
    const string Help = "commands: show | press PATH | type PATH TEXT | scroll PATH VALUE | click PATH [X Y] | click - X Y | hold KEY SECONDS | collide PATH PATH | exit PATH PATH | wait SECONDS | quit";

    /// <summary>
    /// The first argument names the starting scene; without one it is Menu.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "Menu");
        // One frame runs before the first prompt, so the loaded scene has run once before any
        // command.
        Host.Frame();
        Console.WriteLine(Help);
        string line;
        // Stops on quit or when standard input ends.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // Only the errors a mistyped command raises are caught and printed: missing words, bad
            // numbers, unknown key names, absent objects or controls. Any other exception ends the
            // program.
            try
            {
                Console.Write(Act(line.Trim()));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    // One command of the player; what it prints.
    public static string Act(string line)
    {
        // At most two parts, the command word and everything after it, so typed text keeps its
        // spaces.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "show":
                return Screen();
            case "press":
                Need<Button>(rest).onClick.Invoke();
                break;
            case "type":
                // Text after the path is kept whole; with none, the field is cleared.
                string[] typed = rest.Split(' ', 2);
                Need<InputField>(typed[0]).text = typed.Length > 1 ? typed[1] : "";
                break;
            case "scroll":
                string[] scrolled = rest.Split(' ');
                Need<Scrollbar>(scrolled[0]).value = float.Parse(scrolled[1], CultureInfo.InvariantCulture);
                break;
            case "click":
                string[] at = rest.Split(' ');
                // A dash clicks no object, so a screen point must follow it.
                GameObject target = at[0] == "-" ? null : Object(at[0]);
                // An explicit X Y wins over the object's position.
                Vector3 point = at.Length >= 3 ? new Vector3(Number(at[1]), Number(at[2]), 0) : target != null ? target.transform.position : throw new ArgumentException("click - needs a screen point: click - X Y");
                Host.Click(target, point);
                return "";
            case "hold":
                string[] held = rest.Split(' ');
                // Key names match without regard to case.
                KeyCode key = Enum.Parse<KeyCode>(held[0], true);
                // The key counts as held only while Run advances the given seconds.
                Host.keys.Add(key);
                Host.Run(Number(held[1]));
                Host.keys.Remove(key);
                return "";
            case "collide":
            case "exit":
                string[] pair = rest.Split(' ');
                if (words[0] == "collide") Host.Collide(Object(pair[0]), Object(pair[1]));
                else Host.TriggerExit(Object(pair[0]), Object(pair[1]));
                return "";
            case "wait":
                Host.Run(Number(rest));
                return "";
            case "quit":
                Host.quit = true;
                return "";
            default:
                return Help + "\n";
        }
        // Only press, type and scroll reach this extra frame; every other command returns before
        // it.
        Host.Frame();
        return "";
    }

    /// <summary>
    /// Invariant culture, so a dot is the decimal mark whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Object(string path)
    {
        GameObject found = Host.Find(path);
        // Inactive objects count as absent, as they do in Screen.
        if (found == null || !found.activeInHierarchy) throw new ArgumentException("no such object on the screen: " + path);
        return found;
    }

    static T Need<T>(string path) where T : Component
    {
        GameObject go = Object(path);
        if (!go.TryGetComponent(out T control)) throw new ArgumentException("no " + typeof(T).Name + " on: " + path);
        return control;
    }

    // The scene as the player sees it: each active object that shows a text, a picture or a control.
    public static string Screen()
    {
        var text = new System.Text.StringBuilder("-- " + Host.scene + " --\n");
        PrintAll(Host.Roots, "", text);
        return text.ToString();
    }

    static void Print(GameObject go, string path, System.Text.StringBuilder text)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy) return;
        string shown = string.Join(" ", new[]
        {
            Has<Button>(go) ? "[button]" : null,
            Has<Text>(go) ? Quote(go.GetComponent<Text>().text) : null,
            Has<TMP_Text>(go) ? Quote(go.GetComponent<TMP_Text>().text) : null,
            Has<TextMesh>(go) ? Quote(go.GetComponent<TextMesh>().text) : null,
            Has<InputField>(go) ? "[input " + Quote(go.GetComponent<InputField>().text) + "]" : null,
            Has<Scrollbar>(go) ? "[scrollbar " + go.GetComponent<Scrollbar>().value.ToString("0.00", CultureInfo.InvariantCulture) + "]" : null,
            Has<Image>(go) && go.GetComponent<Image>().sprite != null ? "<" + go.GetComponent<Image>().sprite.name + ">" : null,
            Has<SpriteRenderer>(go) && go.GetComponent<SpriteRenderer>().sprite != null ? "<" + go.GetComponent<SpriteRenderer>().sprite.name + ">" : null,
            Has<Collider>(go) || Has<Collider2D>(go) ? "@" + go.transform.position + " rot " + go.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture) : null,
            Has<Rigidbody2D>(go) ? "v" + go.GetComponent<Rigidbody2D>().velocity : null,
        }.Where(s => s != null));
        // An object is listed if it shows something, or if it is an empty leaf with no children
        // and no MonoBehaviour.
        if (shown.Length > 0 || go.transform.Cast<Transform>().Count() == 0 && !go.TryGetComponent(out MonoBehaviour _)) text.Append(path).Append("  ").Append(shown).Append('\n');
        // Children are walked even when the parent itself is not listed.
        PrintAll(go.transform.Cast<Transform>().Select(t => t.gameObject), path + "/", text);
    }

    static void PrintAll(System.Collections.Generic.IEnumerable<GameObject> objects, string prefix, System.Text.StringBuilder text)
    {
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        foreach (GameObject go in objects)
        {
            // Repeated sibling names get #2, #3 so each printed path is distinct: three children
            // named Card print as Card, Card#2, Card#3. Inactive siblings still count toward the
            // number.
            seen[go.name] = seen.TryGetValue(go.name, out int n) ? n + 1 : 1;
            Print(go, prefix + go.name + (seen[go.name] > 1 ? "#" + seen[go.name] : ""), text);
        }
    }

    static bool Has<T>(GameObject go) { return go.TryGetComponent(out T found); }

    /// <summary>
    /// Null prints as empty quotes and newlines are escaped, so every object stays on one line.
    /// </summary>
    static string Quote(string s) { return "\"" + (s ?? "").Replace("\n", "\\n") + "\""; }
}
