// The host's commands: each typed line becomes what a player's tap, key press or the physics
// would send, and the engine stand-in runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns one typed line into calls on the loaded objects. Run is the only entry point, and every
/// other method serves one of its commands, so any failure along the way comes back to the caller
/// as a line of text instead of an exception.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Appended to the argument error from Args and to the unknown-command reply, so it should list
    /// the same commands as the switch in Run.
    /// </summary>
    public const string Help = "commands: scene NAME | tap OBJECT METHOD [ARG] | press OBJECT | touch OBJECT OTHER | key KEY | "
        + "turn OBJECT DEGREES | wait SECONDS | set CLASS.MEMBER VALUE | show | prefs";

    /// <summary>Runs one command line and returns what it did.</summary>
    public static string Run(string line)
    {
        // Splitting with a count of 2 keeps everything after the command word as one string, which
        // each command then splits again through Args; for example, "tap Menupage Open now" gives
        // "tap" and "Menupage Open now".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line, or one made only of spaces, runs nothing and returns an empty reply.
        if (words.Length == 0) return "";
        var rest = words.Length > 1 ? words[1] : "";
        try
        {
            // Each case parses its own arguments inside the try, so a bad argument is reported
            // below with the command's name rather than thrown.
            switch (words[0])
            {
                case "scene": Host.LoadScene(Args(rest, 1)[0]); return "scene " + Host.SceneName;
                case "tap": return Tap(Args(rest, 2, 3));
                case "press": return Press(Find(Args(rest, 1)[0]));
                case "touch": var pair = Args(rest, 2); return Touch(Find(pair[0]), Find(pair[1]));
                // Case is ignored in the key name, and one Host.Frame call follows the press
                // before the reply.
                case "key": Host.PressKey(Enum.Parse<KeyCode>(Args(rest, 1)[0], true)); Host.Frame(); return "key " + rest + " pressed";
                case "turn": var turn = Args(rest, 2); return Turn(Find(turn[0]), Number(turn[1]));
                case "wait": Host.Wait(Number(Args(rest, 1)[0])); return $"time {Time.time:F2} s";
                case "set": var set = Args(rest, 2, 2); return Set(set[0], set[1]);
                case "show": return Show();
                // Every stored preference, sorted by key, one "key = value" per line; an empty
                // store gives an empty reply.
                case "prefs": return string.Join("\n", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => $"{p.Key} = {p.Value}"));
                default: return $"unknown command '{words[0]}'; {Help}";
            }
        }
        catch (Exception e)
        {
            // Methods called through reflection by tap wrap their exceptions in
            // TargetInvocationException; unwrapping it reports the script's own exception type and
            // message.
            if (e is TargetInvocationException) e = e.InnerException;
            // For example, "tap X Open" with no object X gives "tap: ArgumentException: no object
            // X".
            return $"{words[0]}: {e.GetType().Name}: {e.Message}";
        }
    }

    /// <summary>Splits the arguments; the last of at most max takes the rest of the line.</summary>
    static string[] Args(string rest, int min, int max = 0)
    {
        // The piece count is the larger of min and max, so when max is 0 exactly min pieces are
        // cut. The last piece keeps the remaining words with their spaces: tap's Args(rest, 2, 3)
        // on "Obj Method some text" gives "Obj", "Method" and "some text".
        var args = rest.Split(' ', Math.Max(min, max), StringSplitOptions.RemoveEmptyEntries);
        // Too many pieces cannot happen, because Split caps the count; only too few is an error.
        if (args.Length < min) throw new ArgumentException($"needs {min} argument(s); {Help}");
        return args;
    }

    /// <summary>
    /// The invariant culture makes a point the decimal separator on every machine, so "0.5" reads
    /// the same everywhere.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The loaded object at that path ("Parent/Child" or a name), active ones first; a copy's
    /// "(Clone)" may be left out.</summary>
    public static GameObject Find(string path)
    {
        // The last name is matched against the object itself and each earlier name against the
        // next parent up. "Menupage/Title" finds a Title whose parent is Menupage; the parents
        // above Menupage are not checked, so a path need not start at a root.
        var names = path.Split('/');
        // Sorting on activeInHierarchy puts active objects first. The sort is stable, so among
        // equals the order of Host.Objects decides which one is returned.
        return Host.Objects.Where(o => Matches(o.transform, names, names.Length - 1)).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault()
            ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// The recursion stops at the first name. A path longer than the object's chain of parents
    /// fails when t becomes null.
    /// </summary>
    static bool Matches(Transform t, string[] names, int i) =>
        t != null && (t.name == names[i] || t.name == names[i] + "(Clone)") && (i == 0 || Matches(t.parent, names, i - 1));

    /// <summary>
    /// Scripts are tried in component order, and the first one with a fitting public method is the
    /// one called.
    /// </summary>
    static string Tap(string[] args)
    {
        var target = Find(args[0]);
        // Args caps the pieces at three, so this is 0 or 1.
        int given = args.Length - 2;
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            // Inherited public instance methods are found as well. With one argument, the method
            // must take exactly one parameter. With none, it must take no parameters or only
            // optional ones. Among overloads that fit, the first one reflection returns is used.
            var method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == args[1] && (m.GetParameters().Length == given || given == 0 && m.GetParameters().All(p => p.IsOptional)));
            if (method == null) continue;
            // With no argument, every parameter gets Type.Missing so that Invoke uses its default
            // value; otherwise the text is converted to the single parameter's type.
            var values = method.GetParameters().Select(p => given > 0 ? Convert(args[2], p.ParameterType) : Type.Missing).ToArray();
            var result = method.Invoke(method.IsStatic ? null : script, values);
            // A returned IEnumerator is started as a coroutine on the same script; any other
            // result is dropped.
            if (result is IEnumerator routine) script.StartCoroutine(routine);
            return $"{target.name}: {script.GetType().Name}.{method.Name}({(given > 0 ? args[2] : "")})";
        }
        throw new ArgumentException($"no public method {args[1]} with {given} argument(s) on {target.name}");
    }

    /// <summary>
    /// The checks run in order: an object path, then the first component of the wanted type on the
    /// object at that path (First throws if there is none), then an enum name with case ignored,
    /// and finally ChangeType, which turns "3" into an int or "true" into a bool.
    /// </summary>
    static object Convert(string text, Type type)
    {
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponents<Component>().First(type.IsInstanceOfType);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static string Press(GameObject target)
    {
        var handlers = target.GetComponents<IPointerDownHandler>();
        // Each handler gets its own new PointerEventData; with no handlers, nothing is called and
        // the reply says 0 handler(s).
        foreach (var handler in handlers) handler.OnPointerDown(new PointerEventData());
        return $"{target.name}: pointer down, {handlers.Length} handler(s)";
    }

    /// <summary>A trigger contact, sent as the engine sends it: to the scripts of each collider's
    /// object, and of the body that the collider belongs to.</summary>
    static string Touch(GameObject a, GameObject b)
    {
        // The 2D pair is used only when both objects have a Collider2D; otherwise 3D colliders are
        // looked up. One 2D and one 3D collider leaves one side empty and fails below.
        bool flat = a.GetComponent<Collider2D>() && b.GetComponent<Collider2D>();
        Component first = flat ? a.GetComponent<Collider2D>() : a.GetComponent<Collider>();
        Component second = flat ? b.GetComponent<Collider2D>() : b.GetComponent<Collider>();
        if (!first || !second) throw new ArgumentException($"{a.name} and {b.name} have no colliders of one kind");
        string message = flat ? "OnTriggerEnter2D" : "OnTriggerEnter";
        // Each side is told about the other side's collider, so both objects' scripts hear of the
        // contact.
        Send(a, message, second, flat);
        Send(b, message, first, flat);
        return $"{message}: {a.name} and {b.name}";
    }

    /// <summary>
    /// The collider's own object always gets the message. The walk up then stops at the nearest
    /// object holding a body of the same kind; if that is an ancestor, it gets the message too, and
    /// the same object is never sent it twice. With no body above, only the target is told.
    /// </summary>
    static void Send(GameObject target, string message, Component other, bool flat)
    {
        target.SendMessage(message, other);
        for (var t = target.transform; t != null; t = t.parent)
            if (flat ? t.GetComponent<Rigidbody2D>() : t.GetComponent<Rigidbody>())
            {
                if (t.gameObject != target) t.gameObject.SendMessage(message, other);
                return;
            }
    }

    static string Turn(GameObject target, float degrees)
    {
        // The turn is cut into Host.FramesPerSecond equal steps about z, each followed by a frame.
        // At 30 frames per second, 90 degrees gives 3 degrees per step. Multiplying the step on
        // the left applies it after the current rotation.
        for (int i = 0; i < Host.FramesPerSecond; i++)
        {
            target.transform.rotation = Quaternion.Euler(0, 0, degrees / Host.FramesPerSecond) * target.transform.rotation;
            Host.Frame();
        }
        return $"{target.name} turned {degrees} degrees; time {Time.time:F2} s";
    }

    static string Set(string member, string value)
    {
        if (member == "Screen.width" || member == "Screen.height")
        {
            int size = int.Parse(value);
            // Only the named dimension changes, and the other keeps its current value.
            Screen.SetResolution(member == "Screen.width" ? size : Screen.width, member == "Screen.height" ? size : Screen.height, true);
            return $"screen {Screen.width} x {Screen.height}";
        }
        // The text before the last dot names the class and the rest names the field. No dot, or a
        // leading dot, leaves type null and ends in the exception below. The class is looked up in
        // the assembly that holds Menupage by its full name.
        int dot = member.LastIndexOf('.');
        var type = dot > 0 ? typeof(Menupage).Assembly.GetType(member.Substring(0, dot)) : null;
        // Only public static fields are found; a property of that name gives the same error.
        var field = type?.GetField(member.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static)
            ?? throw new ArgumentException("no static field " + member);
        // The value goes through Convert, so object, component and enum fields can be set as well
        // as numbers. The reply reads the field back.
        field.SetValue(null, Convert(value, field.FieldType));
        return $"{member} = {field.GetValue(null)}";
    }

    /// <summary>The screen as text: each active object, with what it shows.</summary>
    static string Show()
    {
        var text = new StringBuilder($"scene {Host.SceneName}, time {Time.time:F2} s\n");
        // Only root objects that are active themselves are listed, and an inactive root hides its
        // whole tree.
        foreach (var root in Host.Objects.Where(o => o.transform.parent == null && o.activeSelf)) Describe(root, 0, text);
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// Writes one line per object, indented two spaces per level, with its notes in a fixed order
    /// and nothing after the name when there are none.
    /// </summary>
    static void Describe(GameObject target, int depth, StringBuilder text)
    {
        var parts = new List<string>();
        foreach (var t in target.GetComponents<Text>()) parts.Add($"\"{t.text}\"");
        foreach (var image in target.GetComponents<Image>())
        {
            // An override sprite is the one on screen, so it is reported in place of the base
            // sprite.
            var sprite = image.overrideSprite ? image.overrideSprite : image.sprite;
            if (sprite) parts.Add("image " + sprite.name);
            if (image.color.a < 1) parts.Add("alpha " + image.color.a);
        }
        foreach (var sound in target.GetComponents<AudioSource>().Where(s => s.isPlaying))
            parts.Add($"playing {(sound.clip ? sound.clip.name : "")}{(sound.mute ? " (muted)" : "")}");
        foreach (var animator in target.GetComponents<Animator>().Where(a => a.lastTrigger != null)) parts.Add("trigger " + animator.lastTrigger);
        foreach (var renderer in target.GetComponents<Renderer>().Where(r => r.material.mainTexture)) parts.Add("texture " + renderer.material.mainTexture.name);
        foreach (var bar in target.GetComponents<Scrollbar>()) parts.Add("value " + bar.value);
        // "locked" is added once when any Button or ScrollRect on the object is disabled.
        if (target.GetComponents<Button>().Any(b => !b.enabled) || target.GetComponents<ScrollRect>().Any(s => !s.enabled)) parts.Add("locked");
        foreach (var effect in target.GetComponents<ParticleSystem>().Where(p => p.isPlaying)) parts.Add("effect playing");
        foreach (var body in target.GetComponents<Rigidbody2D>().Where(b => b.velocity.magnitude > 0)) parts.Add("velocity " + body.velocity);
        // Uses Vector3 equality with its tolerance, so a scale within 1e-5 of one is not reported.
        if (target.transform.localScale != Vector3.one) parts.Add("scale " + target.transform.localScale);
        text.Append(new string(' ', 2 * depth)).Append(target.name).AppendLine(parts.Count > 0 ? ": " + string.Join(", ", parts) : "");
        // Children come in transform order, and an inactive child is skipped with its whole
        // subtree.
        foreach (Transform child in target.transform)
            if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, text);
    }
}
