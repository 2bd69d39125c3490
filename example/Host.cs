// The Unity player's part: registers the scenes (Scenes.cs), runs frames, and hands the game the
// commands read from standard input, one a line, each followed by one frame.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>A new start on the save folder: scene 0 loads in the first frame.</summary>
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        try
        {
            switch (words[0])
            {
                case "wait":
                    for (float end = Time.time + Parse<float>(words[1]); Time.time < end && !Application.hasQuit;)
                        Engine.RunFrame();
                    break;
                case "scene": SceneManager.LoadScene(Parse<int>(words[1])); break;
                case "key": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "type": Find(words[1]).GetComponent<TMP_InputField>().text = line.TrimStart().Split(' ', 3).ElementAtOrDefault(2) ?? ""; break;
                case "click": Click(Find(words[1])); break;
                case "call": Call(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                case "show":
                    foreach (GameObject root in words.Length > 1 ? new[] { Find(words[1]) } : Engine.Roots.ToArray())
                        Show(root.transform, words.Length > 1 ? words[1] : root.name);
                    break;
                case "": break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        if (!Application.hasQuit)
            Engine.RunFrame();
    }

    /// <summary>Names from the scene's root joined by '/'; a part may be a child's index.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        Transform found = Engine.Roots.First(r => r.name == parts[0]).transform;
        foreach (string part in parts.Skip(1))
            found = (int.TryParse(part, out int index) ? found.GetChild(index) : found.Find(part))
                ?? throw new ArgumentException("no " + part + " in " + found.gameObject.name);
        return found.gameObject;
    }

    /// <summary>Nothing happens when the button is not active or not interactable.</summary>
    public static void Click(GameObject gameObject)
    {
        Button button = gameObject.GetComponent<Button>();
        if (gameObject.activeInHierarchy && button.interactable)
            button.onClick.Invoke();
    }

    /// <summary>Calls a public method of the component of that type, or of a subclass, and prints what it returns.</summary>
    static void Call(GameObject gameObject, string typeAndMethod, string[] args)
    {
        string typeName = typeAndMethod.Substring(0, typeAndMethod.LastIndexOf('.'));
        string methodName = typeAndMethod.Substring(typeName.Length + 1);
        Component component = gameObject.GetComponents<Component>().First(c => IsA(c.GetType(), typeName));
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length >= args.Length);
        object[] values = method.GetParameters().Select((p, i) =>
            typeof(Delegate).IsAssignableFrom(p.ParameterType) ? (Action)(() => Console.WriteLine("called back"))
            : i < args.Length ? Convert(args[i], p.ParameterType)
            : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        object result = method.Invoke(component, values);
        if (method.ReturnType != typeof(void))
            Console.WriteLine(result is IEnumerable items && !(result is string) ? string.Join(", ", items.Cast<object>()) : result ?? "null");
    }

    static bool IsA(Type type, string name) => type != null && (type.Name == name || IsA(type.BaseType, name));

    static T Parse<T>(string text) => (T)Convert(text, typeof(T));

    static object Convert(string text, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type != typeof(Vector3))
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        float[] xyz = text.Split(',').Select(float.Parse).ToArray();
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    /// <summary>A line for each active object: its path, text, colour, size and position.</summary>
    static void Show(Transform transform, string path)
    {
        if (!transform.gameObject.activeSelf)
            return;
        string line = path;
        string text = transform.GetComponent<TextMeshProUGUI>()?.text ?? transform.GetComponent<TMP_InputField>()?.text;
        if (text != null)
            line += " \"" + text + "\"";
        Graphic graphic = transform.GetComponent<Graphic>();
        if (graphic != null && !(graphic is TextMeshProUGUI))
            line += " " + graphic.color;
        if (transform.GetComponent<Button>()?.interactable == false)
            line += " disabled";
        RectTransform rect = transform.GetComponent<RectTransform>();
        if (rect != null)
            line += FormattableString.Invariant($" size {rect.rect.width:0.##}x{rect.rect.height:0.##}");
        if (transform.position.x != 0 || transform.position.y != 0 || transform.position.z != 0)
            line += " at " + transform.position;
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), path + "/" + transform.GetChild(i).gameObject.name);
    }
}
