// The host's part of Unity for the game's scripts: builds in code the scene that Unity would load
// (Scene.cs), runs frames in real time, and turns typed commands into the clicks, animation ends
// and calls that Unity would deliver. One command a line on standard input; README.md lists them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using I2.Loc;
using MEC;
using Slash.Unity.DataBind.Core.Data;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// Instance members of any access, so Call and Set can reach private fields, properties and
    /// methods as the scene file and Unity do.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Seconds from a view's animation start to the call of its end handler, used by PlayAnimation.
    /// </summary>
    const float AnimationTime = 0.5f;
    const float GiftFallTime = 5f;
    /// <summary>
    /// The DataBind contexts by name: Call looks a name up here before the scene, Show prints them
    /// and Quit deactivates them.
    /// </summary>
    public static readonly Dictionary<string, Context> Contexts = new Dictionary<string, Context>();

    static void Main()
    {
        // Invariant culture, so a typed 0.5 parses the same in Wait and Call on any machine and
        // printed numbers keep a dot.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A null separator splits on any whitespace and empty entries are dropped, so a blank
            // line gives no words and is skipped.
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
                // Each command except show is followed by one frame; show only prints, so it runs
                // none.
                if (words[0] != "show") Host.Frame();
            }
            catch (Exception e)
            {
                // Errors keep the loop going; a method run through reflection reports its own
                // exception as the InnerException.
                Console.WriteLine("! " + (e.InnerException ?? e).Message);
            }
        }
        Console.WriteLine("> quit");
        Quit();
    }

    /// <summary>At quit: OnApplicationQuit to the scene, Deactivate to each context.</summary>
    public static void Quit()
    {
        Host.Quit();
        foreach (var context in Contexts.Values) context.Deactivate();
    }

    public static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1]));
                break;
            case "click":
            case "press":
            case "release":
                // press sends only pointer down, release only pointer up, and click sends down,
                // up, then click; the object must have each handler that is used.
                var go = Find(words[1]);
                var data = new PointerEventData();
                if (words[0] != "release") go.GetComponent<IPointerDownHandler>().OnPointerDown(data);
                if (words[0] != "press") go.GetComponent<IPointerUpHandler>().OnPointerUp(data);
                if (words[0] == "click") go.GetComponent<IPointerClickHandler>().OnPointerClick(data);
                break;
            case "call":
                Call(words);
                break;
            case "language":
                LocalizationManager.CurrentLanguage = words[1];
                break;
            case "show":
                Show(words.Length > 1 ? Find(words[1]) : null);
                break;
            default:
                Console.WriteLine("! unknown command " + words[0]);
                break;
        }
    }

    /// <summary>Runs frames for that long, at the pace of real time as Unity would.</summary>
    static void Wait(float seconds)
    {
        var clock = Stopwatch.StartNew();
        // Game time grows by Time.deltaTime and is tested before each frame: with a step of 0.25,
        // wait 1 runs frames at 0, 0.25, 0.5 and 0.75.
        for (var time = 0f; time < seconds; time += Time.deltaTime)
        {
            Host.Frame();
            // Game time reached minus real time passed, in milliseconds: at time 0.5 with 480 ms
            // elapsed it sleeps 20 ms, and when behind it runs on without sleeping.
            var ahead = (int)(time * 1000f) - (int)clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>
    /// Every transform followed by its descendants, depth first, each parent before its children.
    /// </summary>
    static IEnumerable<Transform> All(IEnumerable<Transform> transforms)
    {
        return transforms.SelectMany(t => new[] { t }.Concat(All(t)));
    }

    /// <summary>An object by its path from a root (Canvas/HUD/Toggle), else the first of that name.</summary>
    public static GameObject Find(string path)
    {
        // At most two parts: Canvas/HUD/Toggle gives the root name Canvas, and Transform.Find gets
        // the rest, HUD/Toggle.
        var parts = path.Split(new[] { '/' }, 2);
        var found = Host.Roots.FirstOrDefault(r => r.gameObject.name == parts[0]);
        if (found != null && parts.Length > 1) found = found.Find(parts[1]);
        // Fallback: the whole string as one name over all objects in depth-first order, so Toggle
        // alone finds the first object called Toggle.
        if (found == null) found = All(Host.Roots.ToList()).FirstOrDefault(t => t.gameObject.name == path);
        if (found == null) throw new ArgumentException("no object " + path);
        return found.gameObject;
    }

    static Component[] ComponentsOf(GameObject go)
    {
        // Inactive children are included, then the list is cut to the object's own components.
        return go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go).ToArray();
    }

    /// <summary>What a UnityEvent, a DataBind command or an animation event would call.</summary>
    static void Call(string[] words)
    {
        // All names but the last lead from the target through properties or fields, and the last
        // is the method: x.y.Open reads x, then y, then calls Open.
        var path = words[2].Split('.');
        // A context name takes precedence over an object of the same name; for an object, every
        // component is tried in turn.
        var targets = Contexts.ContainsKey(words[1]) ? new object[] { Contexts[words[1]] } : ComponentsOf(Find(words[1]));
        foreach (var target in targets)
        {
            var obj = target;
            foreach (var name in path.Take(path.Length - 1))
            {
                var property = obj == null ? null : obj.GetType().GetProperty(name, Members);
                var field = obj == null ? null : obj.GetType().GetField(name, Members);
                // A property is preferred over a field of the same name; a missing member or a
                // null value leaves null, and that target is skipped.
                obj = property != null ? property.GetValue(obj) : field != null ? field.GetValue(obj) : null;
            }
            // The method must take as many parameters as there are words after the first three:
            // call Shop Open Inbox looks for an Open with one parameter.
            var method = obj == null ? null : obj.GetType().GetMethods(Members)
                .FirstOrDefault(m => m.Name == path.Last() && m.GetParameters().Length == words.Length - 3);
            if (method == null) continue;
            // Enum parameters are parsed by member name and others are converted from text; a word
            // that does not convert throws, and Main prints it.
            var args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
                ? Enum.Parse(p.ParameterType, words[i + 3])
                : Convert.ChangeType(words[i + 3], p.ParameterType)).ToArray();
            var result = method.Invoke(obj, args);
            // Only the first target with a matching method is called; a result other than void is
            // printed after =.
            if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
            return;
        }
        throw new ArgumentException("nothing to call: " + words[1] + " " + words[2]);
    }

    /// <summary>
    /// Each Property&lt;T&gt; field gives an entry named by capitalizing the first letter and
    /// dropping the last eight characters: isVisibleProperty gives IsVisible.
    /// </summary>
    static IEnumerable<KeyValuePair<string, object>> Properties(object context)
    {
        return context.GetType().GetFields(Members)
            .Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Property<>))
            .Select(f => new KeyValuePair<string, object>(char.ToUpper(f.Name[0]) + f.Name.Substring(1, f.Name.Length - 9), f.GetValue(context)));
    }

    static object ValueOf(object property)
    {
        // The value is read by reflection, since the property's type argument is not known here.
        return property.GetType().GetProperty("Value").GetValue(property);
    }

    static string Text(object value)
    {
        var collection = value as IEnumerable;
        // Strings are enumerable but print as text, null prints null, and any other collection
        // prints its size, e.g. [3 items].
        if (value is string || collection == null) return value == null ? "null" : value.ToString();
        return "[" + collection.Cast<object>().Count() + " items]";
    }

    /// <summary>Prints each change of the context's properties, as its views would show it.</summary>
    static void Watch(object context, string label)
    {
        foreach (var pair in Properties(context))
        {
            var name = pair.Key;
            var property = pair.Value;
            // On every change, print the new value under label.Name, then start any animation the
            // views would play.
            property.GetType().GetEvent("ValueChanged").AddEventHandler(property, (Action)(() =>
            {
                Console.WriteLine(label + "." + name + " = " + Text(ValueOf(property)));
                PlayAnimation(context, name);
            }));
            // Present items are watched under label.Name[index]; an added item is labeled with the
            // new count minus one, as if appended at the end.
            var collection = ValueOf(property) as IEnumerable;
            if (collection == null || ValueOf(property) is string) continue;
            var index = 0;
            foreach (var item in collection) Watch(item, label + "." + name + "[" + index++ + "]");
            collection.GetType().GetEvent("ItemAdded").AddEventHandler(collection, (Action<object>)(item =>
            {
                var itemLabel = label + "." + name + "[" + (collection.Cast<object>().Count() - 1) + "]";
                Console.WriteLine(itemLabel + " = " + Describe(item));
                Watch(item, itemLabel);
            }));
        }
    }

    static string Describe(object context)
    {
        // Public instance fields with their values, then the Property<T> entries through Text, all
        // inside braces.
        var fields = context.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " " + f.GetValue(context));
        return "{ " + string.Join(", ", fields.Concat(Properties(context).Select(p => p.Key + " " + Text(ValueOf(p.Value))))) + " }";
    }

    static void After(float seconds, Action action)
    {
        // Runs on MEC's Timing, so the action fires in a later frame once the seconds have passed,
        // for example during wait.
        Timing.RunCoroutine(AfterRoutine(seconds, action));
    }

    static IEnumerator<float> AfterRoutine(float seconds, Action action)
    {
        yield return Timing.WaitForSeconds(seconds);
        action();
    }

    static void Show(GameObject only)
    {
        // With an object, only its subtree is printed and the contexts are left out.
        foreach (var root in only != null ? new[] { only.transform } : Host.Roots.ToArray()) Show(root, 0);
        if (only != null) return;
        foreach (var context in Contexts)
        {
            Console.WriteLine(context.Key + " " + Describe(context.Value));
            // Under each context, the items of each collection property, indented by two spaces.
            foreach (var collection in Properties(context.Value).Select(p => ValueOf(p.Value)).OfType<IEnumerable>().Where(c => !(c is string)))
                foreach (var item in collection) Console.WriteLine("  " + Describe(item));
        }
    }

    static void Show(Transform transform, int depth)
    {
        var go = transform.gameObject;
        var parts = new List<string> { go.name };
        // Only what differs from a default is printed: inactive, a position away from the origin,
        // a scale other than one.
        if (!go.activeSelf) parts.Add("(inactive)");
        if (!transform.position.Equals(default(Vector3))) parts.Add("at " + transform.position + " rotation " + transform.eulerAngles);
        if (!transform.localScale.Equals(Vector3.one)) parts.Add("scale " + transform.localScale);
        foreach (var component in ComponentsOf(go))
        {
            if (component is TextMeshProUGUI) parts.Add("text \"" + ((TextMeshProUGUI)component).text + "\"");
            if (component is Image) parts.Add("sprite " + ((Image)component).sprite + " fill " + ((Image)component).fillAmount);
            if (component is CanvasGroup) parts.Add("alpha " + ((CanvasGroup)component).alpha);
            if (component is Animator) parts.Add("triggers [" + string.Join(", ", ((Animator)component).Triggers) + "]");
        }
        Console.WriteLine(new string(' ', depth * 2) + string.Join(" ", parts));
        foreach (var child in transform) Show(child, depth + 1);
    }
}
