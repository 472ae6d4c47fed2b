// The host: plays Unity's part. Builds scene 0, then reads one command a line from standard input
// (see README) and runs the engine stand-in's frames, contacts and button clicks.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main registers the scenes and loads scene 0 before reading any input, so the first command
/// already sees a built scene.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // Only an argument exactly equal to "release" counts; any other argument is ignored, and
        // the flag reaches scene 0's builder.
        Scenes.Register(args.Contains("release"));
        SceneManager.LoadNow(0);
        string line;
        // ReadLine returns null at end of input, which is the only way the loop ends.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            // The command is echoed with a "> " prefix so each block of output can be matched to
            // the line that caused it.
            Console.WriteLine("> " + line.Trim());
            // A bad line, such as a missing argument, a failed parse or an unknown object name
            // from Find, is printed with a "? " prefix and the loop goes on to the next line.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }

    /// <summary>An object of the scene by name, active or not (active ones first).</summary>
    public static GameObject Find(string name) =>
        Engine.SceneObjects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault()
        ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Runs n engine frames one after another; zero or a negative count runs none.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    public static void Run(string line)
    {
        // Empty entries are removed, so runs of spaces between words are harmless; w[0] is the
        // command and the words after it are its arguments.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsed with the invariant culture, so "1.5" means one and a half whatever the machine's
        // locale is.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            // Takes a build index or a scene name: "scene 2" loads index 2, while "scene Maps"
            // fails the integer parse and is looked up by name.
            case "scene": SceneManager.LoadNow(int.TryParse(w[1], out var i) ? i : SceneManager.IndexOf(w[1])); break;
            case "frames": Frames(int.Parse(w[1])); break;
            // Only sets the pointer position (z is 0); no frame runs until a "frames" or "key"
            // command.
            case "mouse": Input.mousePosition = new Vector3(F(1), F(2), 0); break;
            case "press": Input.SetMouseButton(true); break;
            case "release": Input.SetMouseButton(false); break;
            // The key name is matched case-insensitively ("space" finds KeyCode.Space), and one
            // frame runs at once so scripts can see the press.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
            // Form: click <object> <method> [args...]; every word after the method name is passed
            // as an argument.
            case "click": Click(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
            // The contact commands name two objects and pass the matching message name with both
            // of them to Engine.Contact.
            case "enter": Engine.Contact("OnTriggerEnter", Find(w[1]), Find(w[2])); break;
            case "stay": Engine.Contact("OnTriggerStay", Find(w[1]), Find(w[2])); break;
            case "exit": Engine.Contact("OnTriggerExit", Find(w[1]), Find(w[2])); break;
            case "collide": Engine.Contact("OnCollisionEnter", Find(w[1]), Find(w[2])); break;
            case "touch": Engine.Contact("OnCollisionStay", Find(w[1]), Find(w[2])); break;
            // With no name, the whole scene is printed along with its header line.
            case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
            // Prints every stored preference as key=value pairs separated by spaces.
            case "prefs": Console.WriteLine(string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value))); break;
            default: Console.WriteLine("? unknown command " + w[0]); break;
        }
    }

    /// <summary>What a UI button wired to that public method does; a value it returns is printed.</summary>
    public static void Click(GameObject target, string method, params string[] args)
    {
        // Components are tried in order, and the first one with a public instance method of that
        // name and argument count wins; no later component is called.
        foreach (var component in target.GetComponents<Component>())
        {
            // Only the name and the argument count are matched, so among overloads with equal
            // counts the first one GetMethods returns is taken.
            var m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // String parameters get the word as it is, and others go through Convert.ChangeType:
            // "3" becomes 3 for an int, "0.5" becomes 0.5 for a float; a failed conversion throws
            // and Main prints it.
            var values = m.GetParameters().Select((p, i) => p.ParameterType == typeof(string) ? args[i] : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var result = Engine.Send(component, method, values);
            // Void methods print nothing, and any other result is printed after "= ".
            if (m.ReturnType != typeof(void)) Console.WriteLine("= " + result);
            return;
        }
        // Reached only when no component had a matching method.
        Console.WriteLine("? " + target.name + " has no public " + method + " with " + args.Length + " argument(s)");
    }

    /// <summary>
    /// A null root prints the scene header, then each object without a parent as the top of its own
    /// tree.
    /// </summary>
    public static void Show(GameObject root)
    {
        if (root == null)
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + " \"" + SceneManager.GetActiveScene().name + "\" fog=" + RenderSettings.fog + " fogColor=" + RenderSettings.fogColor);
            // ToList takes a snapshot of the root objects before printing starts.
            foreach (var go in Engine.SceneObjects.Where(g => g.transform.parent == null).ToList()) Show(go, 0);
        }
        else Show(root, 0);
    }

    /// <summary>
    /// Indents two spaces per level; " [off]" follows the object's own active flag, not its
    /// parents'.
    /// </summary>
    static void Show(GameObject go, int depth)
    {
        var t = go.transform;
        // Transform is left out of the parts because position, scale and rotation are already
        // printed in the line's head.
        var parts = go.GetComponents<Component>().Where(c => c is not Transform).Select(Describe);
        // A label drawn through GUI for this object is shown as one more part.
        if (GUI.labels.TryGetValue(go, out var label)) parts = parts.Append("label \"" + label + "\"");
        // Rotation is printed only when the local Euler angles are not all zero, which keeps
        // unrotated objects short.
        Console.WriteLine(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " [off]") + " #" + go.tag + " L" + go.layer
            + " pos" + t.position + " scale" + t.localScale + (t.localEulerAngles.magnitude > 0 ? " rot" + t.localEulerAngles : "")
            + " | " + string.Join("; ", parts));
        // Children are printed depth-first, in child order, one level deeper.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, depth + 1);
    }

    /// <summary>
    /// Prints "none" for a missing asset reference.
    /// </summary>
    static string Name(UnityEngine.Object o) => o == null ? "none" : o.name;

    /// <summary>
    /// Cases are tried from the top, so any type that matches an earlier case never reaches a later
    /// one; Behaviour and the discard stay last as catch-alls. Image fill uses "0.###", so 0.33333
    /// prints as "0.333".
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text x => "Text \"" + x.text + "\"" + (x.enabled ? "" : " (off)"),
        Image x => "Image sprite=" + Name(x.sprite) + " fill=" + x.fillAmount.ToString("0.###") + (x.enabled ? "" : " (off)") + (x.color.Equals(Color.white) ? "" : " color=" + x.color),
        TMPro.TextMeshPro x => "TextMeshPro \"" + x.text + "\"",
        Slider x => "Slider " + x.value,
        Renderer x => x.GetType().Name + " material=" + Name(x.material) + (x.material != null && !x.material.GetColor("_ColorMain").Equals(default(Color)) ? " _ColorMain=" + x.material.GetColor("_ColorMain") : "")
            + (x.enabled ? "" : " (off)") + (x.shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.Off ? " no shadows" : ""),
        MeshFilter x => "MeshFilter mesh=" + Name(x.sharedMesh),
        Animator x => "Animator trigger=" + (x.lastTrigger ?? "none") + (x.enabled ? "" : " (off)"),
        Animation x => "Animation plays=" + x.plays,
        AudioSource x => "AudioSource plays=" + x.plays,
        ParticleSystem x => "ParticleSystem " + (x.isPlaying ? "playing" : "stopped") + (x.loop ? "" : " no loop") + (x.startColor.Equals(Color.white) ? "" : " color=" + x.startColor),
        Camera x => "Camera fov=" + x.fieldOfView,
        Rigidbody x => "Rigidbody" + (x.isKinematic ? " kinematic" : "") + " v" + x.velocity + " mass=" + x.mass,
        Behaviour x => x.GetType().Name + (x.enabled ? "" : " (off)"),
        _ => c.GetType().Name,
    };
}
