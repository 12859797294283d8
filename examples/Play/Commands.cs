/*
 * Runs one script line at a time against the loaded scene. Execute strips the comment, echoes the
 * line and splits it into words, keeping quoted words whole. It then passes the words to Run,
 * which picks a command by the first word and calls EngineHost, the cross-platform input manager,
 * or reflection on components. Obj turns a missing object into MissingObject, and every exception
 * from Run is caught and printed, so a bad line is reported instead of thrown. Numbers are parsed
 * with the invariant culture, and Member, Convert and Describe read and write component members by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The host's commands: each plays the part of the touch screen, keys, physics contacts or the
/// inspector, as the table in the README says.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Execute(string line)
    {
        // A # outside double quotes starts a comment.
        string text = Regex.Match(line, "^(\"[^\"]*\"?|[^\"#])*").Value.Trim();
        // Blank and comment-only lines are skipped without being echoed.
        if (text.Length == 0) return;
        EngineHost.Print("> " + line.Trim());
        // A quoted word loses its quotes and keeps its spaces, so `send Player Say "hi there"`
        // gives the words send, Player, Say and hi there.
        List<string> w = Regex.Matches(text, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        try
        {
            // A line with too few words makes the list indexer throw ArgumentOutOfRangeException,
            // which the general catch reports.
            Run(w);
        }
        catch (MissingObject e)
        {
            EngineHost.Print("no object " + e.Message);
        }
        catch (Exception e)
        {
            // Reflection wraps whatever the member threw, so the wrapper is removed to report the
            // real exception type and message.
            if (e is TargetInvocationException t) e = t.InnerException;
            EngineHost.Print("cannot do that: " + e.GetType().Name + ": " + e.Message);
        }
    }

    class MissingObject : Exception
    {
        public MissingObject(string path) : base(path) { }
    }

    /// <summary>
    /// A null from FindAny becomes MissingObject, which prints as "no object" followed by the path.
    /// </summary>
    static GameObject Obj(string path) => EngineHost.FindAny(path) ?? throw new MissingObject(path);

    static float F(string s) => float.Parse(s, Inv);

    static void Run(List<string> w)
    {
        switch (w[0])
        {
            case "load":
                // The scene's first frame runs its Start calls before a player can touch anything.
                EngineHost.LoadScene(int.Parse(w[1]));
                EngineHost.Frame();
                break;
            case "wait": EngineHost.Run(F(w[1])); break;
            // Any third word other than "down" releases the key.
            case "key": EngineHost.SetKey(w[1], w[2] == "down"); break;
            case "button":
                if (w[2] == "down") CrossPlatformInputManager.SetButtonDown(w[1]);
                else CrossPlatformInputManager.SetButtonUp(w[1]);
                break;
            // Every word after "touch" is parsed as a float and passed on as an array.
            case "touch": EngineHost.SetTouches(w.Skip(1).Select(F).ToArray()); break;
            case "tap": EngineHost.Tap(F(w[1]), F(w[2])); break;
            case "click":
                Button button = Obj(w[1]).GetComponent<Button>();
                string why = button == null ? "no button" : EngineHost.Click(button);
                if (why != null) EngineHost.Print("cannot click " + w[1] + ": " + why);
                break;
            // The optional fourth word is a float that defaults to 0.
            case "hit": EngineHost.BeginCollision(Obj(w[1]), Obj(w[2]), w.Count > 3 ? F(w[3]) : 0); break;
            case "leave": EngineHost.EndCollision(Obj(w[1]), Obj(w[2])); break;
            case "enter": EngineHost.BeginTrigger(Obj(w[1]), Obj(w[2])); break;
            case "exit": EngineHost.EndTrigger(Obj(w[1]), Obj(w[2])); break;
            case "wheel":
                // The third word picks the wheel collider by index, and "none" clears its ground
                // collider.
                WheelCollider wheel = Obj(w[1]).GetComponent<CarController>().m_WheelColliders[int.Parse(w[2])];
                EngineHost.SetWheelGround(wheel, w[3] == "none" ? null : Obj(w[3]).GetComponent<Collider>());
                break;
            case "place": Obj(w[1]).transform.position = Vec(w, 2); break;
            case "push": Obj(w[1]).GetComponent<Rigidbody>().velocity = Vec(w, 2); break;
            // An optional argument is typed by Arg; without one, SendMessage gets null.
            case "send": Obj(w[1]).SendMessage(w[2], w.Count > 3 ? Arg(w[3]) : null); break;
            case "set":
            case "get":
                GameObject go = Obj(w[1]);
                // Components match on their short or full type name, and the first match in
                // component order wins.
                Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == w[2] || x.GetType().FullName == w[2]);
                if (c == null) throw new ArgumentException("no component " + w[2] + " on " + w[1]);
                // For get, the value passed is null, which Member treats as a read.
                Member(c, w[3], w[0] == "set" ? w[4] : null);
                break;
            case "show": Show(w[1], Obj(w[1])); break;
            case "pref": EngineHost.Print(w[1] + " = " + Pref(w[1])); break;
            case "gui": EngineHost.Print("gui: " + string.Join(" | ", EngineHost.Labels)); break;
            default: EngineHost.Print("unknown command " + w[0]); break;
        }
    }

    static Vector3 Vec(List<string> w, int at) => new Vector3(F(w[at]), F(w[at + 1]), F(w[at + 2]));

    static object Arg(string s)
    {
        // The int test comes first so "3" becomes 3 rather than 3f. "3.5" becomes a float, "true"
        // a bool, and anything else stays a string.
        if (int.TryParse(s, NumberStyles.Integer, Inv, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, Inv, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return s;
    }

    static object Convert(string s, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, s);
        if (type == typeof(Vector3) || type == typeof(Color))
        {
            // Vectors and colours are written comma-separated without spaces, since spaces split
            // words. "1,0,0" becomes Vector3(1, 0, 0), and a colour given three values gets alpha
            // 1.
            float[] v = s.Split(',').Select(F).ToArray();
            return type == typeof(Color) ? new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1) : (object)new Vector3(v[0], v[1], v[2]);
        }
        return System.Convert.ChangeType(s, type, Inv);
    }

    static void Member(Component c, string name, string value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = null;
        PropertyInfo p = null;
        // Walks from the component's own type up through its base types, with one declared-only
        // lookup per level, so private members of base classes are found too. The walk stops at
        // the first level that holds a field or property of that name, and there a field wins over
        // a property.
        for (Type t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
        {
            f = t.GetField(name, all | BindingFlags.DeclaredOnly);
            p = f == null ? t.GetProperty(name, all | BindingFlags.DeclaredOnly) : null;
        }
        if (f == null && p == null) throw new ArgumentException("no member " + name + " on " + c.GetType().Name);
        Type type = f?.FieldType ?? p.PropertyType;
        if (value != null)
        {
            if (f != null) f.SetValue(c, Convert(value, type));
            else p.SetValue(c, Convert(value, type));
            return;
        }
        object v = f != null ? f.GetValue(c) : p.GetValue(c);
        EngineHost.Print(name + " = " + Describe(v));
    }

    static string Describe(object v)
    {
        // The second test uses Unity's overloaded ==, so a destroyed object also prints "null".
        if (v == null || v is UnityEngine.Object o && o == null) return "null";
        // Floats keep at most three decimals, so 1.23456 prints "1.235" and 2 prints "2".
        if (v is float f) return f.ToString("0.###", Inv);
        if (v is Material m) return m.name + " " + m.color;
        // Arrays print each element through Describe, for example "[1, 2]".
        if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Describe)) + "]";
        return System.Convert.ToString(v, Inv);
    }

    static string Pref(string key)
    {
        // The string value is tried first. A null from GetString moves on to the float, with NaN
        // marking that no float was read, and from there to the int.
        if (!PlayerPrefs.HasKey(key)) return "(none)";
        string s = PlayerPrefs.GetString(key, null);
        if (s != null) return s;
        float f = PlayerPrefs.GetFloat(key, float.NaN);
        return float.IsNaN(f) ? PlayerPrefs.GetInt(key).ToString(Inv) : f.ToString("0.###", Inv);
    }

    static void Show(string path, GameObject go)
    {
        string line = path + ": " + (go.activeInHierarchy ? "active" : "inactive");
        Text text = go.GetComponent<Text>();
        if (text != null) line += ", text \"" + text.text + "\"";
        Button button = go.GetComponent<Button>();
        // Shows true only when the button is both interactable and enabled; the result is
        // lowercased because a bool prints as "True".
        if (button != null) line += ", interactable " + (button.interactable && button.enabled).ToString().ToLowerInvariant();
        line += ", position " + go.transform.position;
        EngineHost.Print(line);
    }
}
