// The host's typed commands: wait, click, tap, call, menu, add, set, drag, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs typed commands against the live scene and writes every reply, error and dump to the writer
/// it is given. Each command finds its targets by name through Live and turns its text arguments
/// into typed values through Value.
/// </summary>
public class Commands
{
    private readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    // Runs one command line; false once the game has quit.
    public bool Run(string line)
    {
        List<string> words = Split(line);
        // Blank lines and lines starting with # return at once, so they do not call
        // Engine.NextFrame or Engine.DestroyDue.
        if (words.Count == 0 || words[0].StartsWith("#")) return true;
        Engine.NextFrame();
        try
        {
            // A command given too few words throws ArgumentOutOfRangeException, which the catch
            // below reports as an error.
            switch (words[0])
            {
                case "wait": Engine.Step(Number(words[1])); break;
                case "click": Click(words[1]); break;
                case "tap": Tap(Live(words[1]), words.Count > 2 ? Number(words[2]) : 0f); break;
                case "call": Call(words[1], words[2], words.Skip(3).ToList()); break;
                case "menu": Menu(Live(words[1]), words[2]); break;
                // The type is looked up in this order: a game class, then UnityEngine.<name> in
                // the assembly that holds Component, then GameType, which throws "no class" when
                // nothing matches.
                case "add": Add(FindType(words[1]) ?? typeof(Component).Assembly.GetType("UnityEngine." + words[1]) ?? GameType(words[1]), Live(words[2]).gameObject); break;
                case "set": Set(words[1], words[2]); break;
                case "drag": Drag(words[1], new Vector2(Number(words[2]), Number(words[3]))); break;
                case "show": Show(words.Count > 1 ? Live(words[1]).gameObject : null); break;
                // Returning false here ends the host's read loop, and the finally block still runs
                // DestroyDue first.
                case "quit": Engine.Quit(); output.WriteLine("bye"); return false;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Methods invoked through reflection wrap their exceptions in
            // TargetInvocationException, so the inner message is printed instead. A failed command
            // still returns true, so the loop goes on.
            output.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
        }
        finally
        {
            // Runs after every command, including failed commands and quit.
            Engine.DestroyDue();
        }
        return true;
    }

    private static float Number(string word)
    {
        // Parsing uses the invariant culture, so "1.5" always means one and a half whatever the
        // locale. Bad text throws FormatException, which Run reports.
        return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Splits a line on whitespace, where double quotes group a word that holds spaces. There are
    /// no escapes. For example, set A.b "two words" gives set, A.b and two words.
    /// </summary>
    public static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        int i = 0;
        while (i < line.Length)
        {
            if (char.IsWhiteSpace(line[i])) { i++; continue; }
            int end;
            if (line[i] == '"')
            {
                end = line.IndexOf('"', i + 1);
                // A quote that is never closed runs to the end of the line.
                if (end < 0) end = line.Length;
                words.Add(line.Substring(i + 1, end - i - 1));
                // Moving past the closing quote means any text right after it starts a new word:
                // "a"b gives a and b. An empty pair "" gives an empty word.
                i = end + 1;
                continue;
            }
            end = i;
            while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
            words.Add(line.Substring(i, end - i));
            i = end;
        }
        return words;
    }

    // The game's class of that name, or null.
    private static Type FindType(string name)
    {
        // Matches either the short name or the full name. If two types share a short name, the
        // first in GetTypes order wins.
        return typeof(GameStartUpManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name);
    }

    public static Type GameType(string name)
    {
        Type type = FindType(name);
        if (type == null) throw new ArgumentException("no class " + name);
        return type;
    }

    // A live component: the first of a class, the game's component on the live object of that name (e.g. FloorBox3),
    // an object of that name inside another (MissionList2DUI/0), or else any object of that name (LevelUpGemBox); with hidden,
    // a hidden one where no live one is.
    public static Component Live(string name, bool hidden = false)
    {
        // LastIndexOf makes A/B/C resolve A/B recursively and then look for C below it. A slash at
        // index 0 is not treated as a path.
        int slash = name.LastIndexOf('/');
        if (slash > 0)
        {
            // GetComponentsInChildren also returns the parent's own Transform. The hidden flag
            // decides whether inactive descendants are searched.
            Transform found = Named(Live(name.Substring(0, slash), hidden).GetComponentsInChildren<Transform>(hidden), name.Substring(slash + 1));
            if (found == null) throw new ArgumentException("no live " + name);
            return found;
        }
        Type type = FindType(name);
        // A class name gives an active object of that type, because FindObjectOfType skips
        // inactive objects. Otherwise it takes the first active game script whose object has that
        // name.
        Component live = type != null ? UnityEngine.Object.FindObjectOfType(type) as Component
            : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.name == name && b.gameObject.activeInHierarchy && b.GetType().Assembly == typeof(GameStartUpManager).Assembly);
        // This search under Engine.Roots, inactive objects included, runs only when hidden is set.
        if (live == null && hidden) live = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true))
            .FirstOrDefault(b => type != null ? type.IsInstanceOfType(b) : b.name == name && b.GetType().Assembly == typeof(GameStartUpManager).Assembly);
        // The last fallback gives back a plain Transform rather than a game script, so callers get
        // the Transform's type.
        if (live == null) live = Named(Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(hidden)), name);
        if (live == null) throw new ArgumentException("no live " + name);
        return live;
    }

    // The object of that name among these, a live one first.
    private static Transform Named(IEnumerable<Transform> transforms, string name)
    {
        // OrderBy is stable and false sorts before true, so active objects come first and keep
        // their order among themselves.
        return transforms.OrderBy(t => !t.gameObject.activeInHierarchy).FirstOrDefault(t => t.name == name);
    }

    private void Click(string path)
    {
        int dot = path.IndexOf('.');
        // The path is split at its first dot. Because hidden is true, a button under an inactive
        // object is still found and is then reported as not pressable.
        Component live = Live(dot < 0 ? path : path.Substring(0, dot), true);
        Button button = live.GetComponents<Button>().FirstOrDefault();
        if (dot >= 0)
        {
            // With a field given, the field's value replaces the object's own Button. If the field
            // holds some other component, the Button on that component's object is used.
            FieldInfo info = Field(live, path, dot);
            button = info.GetValue(live) as Button;
            if (button == null && info.GetValue(live) is Component other) button = other.GetComponent<Button>();
        }
        if (button == null) throw new ArgumentException(path + " holds no Button");
        // A button that is inactive, not interactable or disabled gives a message instead of an
        // error.
        if (!button.gameObject.activeInHierarchy || !button.interactable || !button.enabled)
        {
            output.WriteLine(path + " is not pressable");
            return;
        }
        // Calls the onClick listeners directly, with no pointer events.
        button.onClick.Invoke();
    }

    private void Tap(Component live, float hold)
    {
        // A GameObjClick is handled only through CallClick, and none of the pointer handlers run.
        if (live is GameObjClick click)
        {
            click.CallClick();
            return;
        }
        // The same event data, built with no event system, is passed to down, up and click.
        PointerEventData data = new PointerEventData(null);
        MonoBehaviour[] behaviours = live.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            // OnMouseDown is looked up by reflection, private methods included. When it exists,
            // that script's IPointerDownHandler is not called.
            MethodInfo mouse = behaviour.GetType().GetMethod("OnMouseDown", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (mouse != null) mouse.Invoke(behaviour, null);
            else if (behaviour is IPointerDownHandler down) down.OnPointerDown(data);
        }
        // A touch: down on each script, held once for those seconds of the player loop, then up and the click.
        if (hold > 0f) Engine.Step(hold);
        // Up and click go to the scripts gathered before the hold, so a script added during the
        // hold gets neither.
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (behaviour is IPointerUpHandler up) up.OnPointerUp(data);
            if (behaviour is IPointerClickHandler handler) handler.OnPointerClick(data);
        }
    }

    private void Call(string name, string method, List<string> args)
    {
        // A class name leaves named null and takes the type from GameType. Any other name uses the
        // runtime type of the live object.
        Component named = FindType(name) != null ? null : Live(name);
        Type type = named != null ? named.GetType() : GameType(name);
        // The first overload that takes the arguments; a number goes to a number before an enum.
        MethodInfo info = null;
        object[] values = null;
        // An overload qualifies when it has at least as many parameters as there are arguments and
        // no more required parameters than arguments. Fewer enum parameters sort first, because
        // Enum.Parse would also accept "3".
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
            .Where(m => m.Name == method && m.GetParameters().Length >= args.Count && m.GetParameters().Count(p => !p.IsOptional) <= args.Count)
            .OrderBy(m => m.GetParameters().Count(p => p.ParameterType.IsEnum)))
        {
            try
            {
                // Parameters past the given arguments take their default values. The first
                // overload whose arguments all convert is the one that runs.
                values = m.GetParameters().Select((p, i) => i < args.Count ? Value(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                info = m;
                break;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException || e is TargetInvocationException) { }
        }
        if (info == null) throw new ArgumentException("no method " + name + "." + method + " taking " + string.Join(" ", args));
        // An instance method called by class name resolves an active object of that class only at
        // this point.
        object target = info.IsStatic ? null : named ?? Live(name);
        object result = info.Invoke(target, values);
        // A value that is not void is printed through Describe.
        if (info.ReturnType != typeof(void)) output.WriteLine(Describe(result));
    }

    // A typed argument: enums by name, objects by the name of a live one, a list of them split by commas, an asset
    // by its Resources path, the game's obscured values through their conversion from a plain value.
    private static object Value(string arg, Type type)
    {
        // Enum.Parse is case-sensitive and also accepts numbers.
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
            // Splits on every comma, with no quoting, and converts each element recursively to the
            // list's element type.
            foreach (string one in arg.Split(',')) list.Add(Value(one, type.GetGenericArguments()[0]));
            return list;
        }
        if (type == typeof(GameObject)) return Live(arg).gameObject;
        if (typeof(Transform).IsAssignableFrom(type)) return Live(arg).transform;
        // Gives the component of that type on the named object's GameObject, or null when the
        // object has none.
        if (typeof(Component).IsAssignableFrom(type)) return Live(arg).gameObject.GetComponent(type);
        // Other Unity objects, such as sprites, are loaded by their Resources path and are null
        // when the path is missing.
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Resources.Load(arg, type);
        // For a type with an implicit conversion from a primitive or a string, "5" becomes the
        // operator's parameter type first and is then converted.
        MethodInfo cast = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type
            && (m.GetParameters()[0].ParameterType.IsPrimitive || m.GetParameters()[0].ParameterType == typeof(string)));
        if (cast != null) return cast.Invoke(null, new[] { Value(arg, cast.GetParameters()[0].ParameterType) });
        // The fallback for plain types like bool and int, using the invariant culture.
        return Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    private void Menu(Component live, string item)
    {
        // The first instance method, public or private, whose ContextMenu text matches exactly is
        // invoked with no arguments. A menu text with spaces needs quotes on the command line.
        foreach (MethodInfo method in live.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            ContextMenu menu = method.GetCustomAttribute<ContextMenu>();
            if (menu != null && menu.menuItem == item)
            {
                method.Invoke(live, null);
                return;
            }
        }
        throw new ArgumentException("no menu item " + item);
    }

    // The editor's Add Component: the new component's reference fields stay empty until set gives them values.
    private static void Add(Type type, GameObject gameObject)
    {
        // AddComponent runs the new component's Awake when the object is active, so the flag must
        // already be off. The finally block turns it back on even if AddComponent throws.
        Engine.FillsReferences = false;
        try
        {
            gameObject.AddComponent(type);
        }
        finally
        {
            Engine.FillsReferences = true;
        }
    }

    // An inspector value: a field of the live component, set before its Start.
    private static void Set(string path, string value)
    {
        // A path without a dot makes Substring(0, -1) throw, and Run reports that as an error.
        // Only one level is supported, split at the first dot.
        int dot = path.IndexOf('.');
        Component live = Live(path.Substring(0, dot));
        FieldInfo info = Field(live, path, dot);
        info.SetValue(live, Value(value, info.FieldType));
    }

    // A player's swipe on the scroll view in that field: its content follows the finger and the value change is raised.
    private static void Drag(string path, Vector2 delta)
    {
        int dot = path.IndexOf('.');
        Component live = Live(path.Substring(0, dot));
        ScrollRect scroll = Field(live, path, dot).GetValue(live) as ScrollRect;
        if (scroll == null) throw new ArgumentException(path + " holds no ScrollRect");
        // The delta is added straight to the content's anchoredPosition, with no clamping,
        // elasticity or inertia.
        scroll.content.anchoredPosition = new Vector2(scroll.content.anchoredPosition.x + delta.x, scroll.content.anchoredPosition.y + delta.y);
        // Listeners receive the content's new anchoredPosition.
        scroll.onValueChanged.Invoke(scroll.content.anchoredPosition);
    }

    // The field after the dot of Component.field.
    private static FieldInfo Field(Component live, string path, int dot)
    {
        // Finds public and private instance fields. GetField does not return private fields
        // declared on a base class.
        FieldInfo info = live.GetType().GetField(path.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (info == null) throw new ArgumentException("no field " + path);
        return info;
    }

    private static string Describe(object value)
    {
        if (value == null) return "null";
        if (value is UnityEngine.Object unity) return unity.name;
        // Unity objects print their name. Other values use the invariant culture, so 1.5 prints as
        // 1.5.
        return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    // The renderer's stand-in: what a player would see of the active hierarchy.
    private void Show(GameObject root)
    {
        // Without a root, each scene root is dumped. A given root that is inactive in the
        // hierarchy prints nothing.
        IEnumerable<GameObject> roots = root != null ? new[] { root } : Engine.Roots;
        foreach (GameObject gameObject in roots)
        {
            if (gameObject.activeInHierarchy) Show(gameObject.transform, 0);
        }
    }

    private void Show(Transform transform, int depth)
    {
        List<string> seen = new List<string>();
        foreach (Component component in transform.GetComponents<Component>())
        {
            string text = Seen(component);
            if (text != null) seen.Add(text);
        }
        string look = Look(transform);
        if (look != null) seen.Add(look);
        // Indents two spaces per depth, for example "  Title: text "Play", at 0,120".
        output.WriteLine(new string(' ', depth * 2) + transform.name + (seen.Count > 0 ? ": " + string.Join(", ", seen) : ""));
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // A child inactive on its own is skipped along with its whole subtree.
            if (child.gameObject.activeSelf) Show(child, depth + 1);
        }
    }

    private static string Seen(Component component)
    {
        // SpriteRenderer must come before Renderer because it is one. Image and Text are not
        // Renderers.
        switch (component)
        {
            case Text text: return "text \"" + text.text + "\"";
            case TMPro.TMP_Text tmp: return "text \"" + tmp.text + "\"";
            case TextMesh mesh: return "text \"" + mesh.text + "\"";
            // The fill is shown only below 1.
            case Image image: return "image " + (image.sprite != null ? image.sprite.name : "none") + (image.fillAmount < 1f ? " fill " + Numbers(image.fillAmount) : "") + Tint(image.color, image.material);
            case SpriteRenderer sprite: return "sprite " + (sprite.sprite != null ? sprite.sprite.name : "none") + Sorting(sprite) + Tint(sprite.color, sprite.material);
            case Renderer renderer:
                Texture main = renderer.material.GetTexture("_MainTex"), alpha = renderer.material.GetTexture("_AlphaTex");
                string look = Sorting(renderer) + (main != null ? " texture " + main.name : "") + (alpha != null ? " alpha " + alpha.name : "");
                // A renderer on the default layer, with order 0 and neither texture, adds nothing.
                return look.Length > 0 ? "renderer" + look : null;
            default: return null;
        }
    }

    // The effects on what is drawn: sorting, a tint or alpha other than white, a flash, and the transform's move, turn and scale.
    private static string Sorting(Renderer renderer)
    {
        // Empty for the Default layer with order 0.
        return (renderer.sortingLayerName != "Default" ? " layer " + renderer.sortingLayerName : "") + (renderer.sortingOrder != 0 ? " order " + renderer.sortingOrder : "");
    }

    private static string Tint(Color color, Material material)
    {
        float flash = material.GetFloat("_FlashAmount");
        // Color shows only when it differs from white, and flash only when it is not zero.
        return (color != Color.white ? " colour " + Numbers(color.r, color.g, color.b, color.a) : "") + (flash != 0f ? " flash " + Numbers(flash) : "");
    }

    private static string Look(Transform transform)
    {
        List<string> look = new List<string>();
        Vector3 at = transform.localPosition, turn = transform.localEulerAngles, scale = transform.localScale;
        // z is left out when it is zero, so an unmoved object gives "0,0", which is dropped.
        string position = at.z == 0f ? Numbers(at.x, at.y) : Numbers(at.x, at.y, at.z);
        string rotation = turn.x == 0f && turn.y == 0f ? Numbers(turn.z) : Numbers(turn.x, turn.y, turn.z);
        // A uniform scale prints as one number, and "1" is dropped.
        string size = scale.x == scale.y && scale.y == scale.z ? Numbers(scale.x) : Numbers(scale.x, scale.y, scale.z);
        if (position != "0,0") look.Add("at " + position);
        // "360" is also dropped, because an angle such as 359.999 rounds to 360.
        if (rotation != "0" && rotation != "360") look.Add("rot " + rotation);
        if (size != "1") look.Add("scale " + size);
        return look.Count > 0 ? string.Join(" ", look) : null;
    }

    private static string Numbers(params float[] values)
    {
        // Rounds to two decimals, so 1.2345 gives 1.23 and 2.0 gives 2. Adding 0.0 turns a rounded
        // -0 into 0, so "-0" never prints.
        return string.Join(",", values.Select(v => (Math.Round(v, 2) + 0.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
    }
}
