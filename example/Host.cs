// The host's loop: loads the menu, then reads commands, one a line, and runs frames. See README.md
// for the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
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
                default:
                    Tap(Find(words[0]), words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                    break;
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

    /// <summary>
    /// A button press: calls the method, or sets the property, on the object's scripts first, then
    /// on the object itself and its other components, as a Button's onClick may, with the argument
    /// read as the parameter's type.
    /// </summary>
    static void Tap(GameObject target, string name, string argument)
    {
        object[] receivers = target.GetComponents<MonoBehaviour>().Cast<object>()
            .Append(target).Concat(target.GetComponents<Component>()).ToArray();
        foreach (object receiver in receivers)
        {
            foreach (MethodInfo m in receiver.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == name))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length != (argument == null ? 0 : 1)) continue;
                object[] args = argument == null ? null : new[] { Parse(argument, p[0].ParameterType) };
                Invoke(() => m.Invoke(receiver, args));
                return;
            }
            PropertyInfo property = receiver.GetType().GetProperty(name);
            FieldInfo field = receiver.GetType().GetField(name);
            if (argument != null && property?.SetMethod != null)
            {
                property.SetValue(receiver, Parse(argument, property.PropertyType));
                return;
            }
            if (argument != null && field != null && receiver is Component && !(receiver is MonoBehaviour))
            {
                field.SetValue(receiver, Parse(argument, field.FieldType));
                return;
            }
        }
        throw new ArgumentException(target.name + " has no " + name + (argument == null ? "()" : "(argument)"));
    }

    static void Invoke(Action call)
    {
        try { call(); }
        catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
    }

    static object Parse(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type == typeof(int) || type == typeof(long)) return Convert.ChangeType(int.Parse(s), type);
        if (type == typeof(float)) return Number(s);
        if (type == typeof(bool)) return bool.Parse(s);
        GameObject g = Find(s);
        if (type == typeof(GameObject)) return g;
        return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(g, null);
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
    /// A contact that physics would report: a trigger when either collider is one, else a
    /// collision that begins and ends.
    /// </summary>
    static void Hit(GameObject a, GameObject b)
    {
        Collider2D ca = a.GetComponents<Collider2D>().FirstOrDefault(), cb = b.GetComponents<Collider2D>().FirstOrDefault();
        if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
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
