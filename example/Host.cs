// The host's loop: loads the menu, then reads commands, one a line, and runs frames. See README.md
// for the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Starts from an empty world: PlayerPrefs from the file (none keeps them in memory), then the menu.</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        SceneManager.LoadSceneAsync(StaticVar.mode[0]);
        Engine.Frame();
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Do(line.Trim());
        }
    }

    /// <summary>Runs one command; false when it was not understood or named nothing.</summary>
    public static bool Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    return true;
                case "drag":
                    Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
                    return true;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "hit":
                    Hit(Find(words[1]), Find(words[2]));
                    break;
                case "show":
                    Show(Find(words[1]).transform, "");
                    return true;
                case "tap":
                    Tap(words[1]);
                    break;
                case "type":
                    InputField field = Showing(words[1]).GetComponents<InputField>().FirstOrDefault();
                    if (field == null) throw new ArgumentException(words[1] + " has no input field");
                    field.text = string.Join(" ", words.Skip(2));
                    break;
                default:
                    throw new ArgumentException("no such command");
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("? " + line + ": " + e.Message);
            return false;
        }
        Engine.Frame();
        return true;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An object's name, active ones first, then /i/j child indices.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject g = GameObject.Find(parts[0]) ?? Engine.Objects().FirstOrDefault(o => o.name == parts[0]);
        if (g == null) throw new ArgumentException("no object named " + parts[0]);
        foreach (string index in parts.Skip(1))
        {
            int i = int.Parse(index);
            if (i >= g.transform.childCount) throw new ArgumentException(path + " has no child " + i);
            g = g.transform.GetChild(i).gameObject;
        }
        return g;
    }

    static GameObject Showing(string path)
    {
        GameObject g = Find(path);
        if (!g.activeInHierarchy) throw new ArgumentException(path + " is not showing");
        return g;
    }

    /// <summary>
    /// A press of the button on a showing object: it does what the scene wired it to. An exception
    /// its handler throws is a script's, logged as Unity does.
    /// </summary>
    static void Tap(string path)
    {
        GameObject g = Showing(path);
        Button button = g.GetComponents<Button>().FirstOrDefault();
        if (button == null) throw new ArgumentException(path + " has no button");
        try { button.onClick(g); }
        catch (Exception e) { Engine.LogException(e); }
    }

    /// <summary>A finger pressed at from, moved and lifted at to, over a dozen frames.</summary>
    static void Drag(Vector2 from, Vector2 to)
    {
        Input.SetMouse(from, true, false);
        Engine.Frame();
        for (int i = 1; i < 10; i++)
        {
            Input.SetMouse(from + (to - from) * (i / 10f), false, false);
            Engine.Frame();
        }
        Input.SetMouse(to, false, true);
        Engine.Frame();
    }

    /// <summary>
    /// A contact that physics would report between two enabled colliders: a trigger when either
    /// is one, else a collision that begins and ends.
    /// </summary>
    static void Hit(GameObject a, GameObject b)
    {
        Collider2D ca = Collider(a), cb = Collider(b);
        if (ca.isTrigger || cb.isTrigger)
        {
            a.SendMessage("OnTriggerEnter2D", cb);
            b.SendMessage("OnTriggerEnter2D", ca);
            return;
        }
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        a.SendMessage("OnCollisionExit2D", new Collision2D(b));
        b.SendMessage("OnCollisionExit2D", new Collision2D(a));
    }

    static Collider2D Collider(GameObject g)
    {
        Collider2D c = g.GetComponents<Collider2D>().FirstOrDefault(k => k.enabled);
        if (c == null || !g.activeInHierarchy) throw new ArgumentException(g.name + " has no enabled collider");
        return c;
    }

    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        string line = indent + g.name + (g.activeSelf ? "" : " (inactive)");
        foreach (Text text in g.GetComponents<Text>()) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        foreach (InputField input in g.GetComponents<InputField>()) line += " [" + input.text + "]";
        foreach (Image image in g.GetComponents<Image>()) if (image.sprite != null) line += " <" + image.sprite.name + ">";
        if (g.GetComponents<Collider2D>().Length > 0) line += " at " + (Vector2)t.position;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
