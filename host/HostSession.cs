using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SaveData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: loads a scene, runs frames, does what the player's clicks,
/// drags and keys do, and shows the screen as text lines ("path: text").
/// </summary>
public class HostSession
{
    /// <summary>The screen last shown, as (key, line).</summary>
    List<KeyValuePair<string, string>> shown;

    public HostSession(string firstScene = "StartScene", string dataDir = null)
    {
        Engine.Reset();
        string envDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        Application.persistentDataPath = Path.GetFullPath(dataDir ?? (string.IsNullOrEmpty(envDir) ? "./savedata" : envDir));
        Directory.CreateDirectory(Application.persistentDataPath);
        SceneManager.LoadScene(firstScene);
        // The first frame ends by loading the scene; the second runs its Start and Update.
        Engine.Frame(2);
        shown = ScreenLines();
    }

    /// <summary>Runs one command, then a frame (or the frames asked for); returns what changed on the screen.</summary>
    public string Execute(string commandLine)
    {
        List<string> args = Split(commandLine);
        if (args.Count == 0)
        {
            return "";
        }
        var output = new StringBuilder();
        int errors = Engine.Errors.Count;
        int frames = 1;
        try
        {
            switch (args[0])
            {
                case "screen":
                    return Screen();
                case "click":
                    Click(Find(args[1]), args[2], args[3], args.Count > 4 ? args[4] : null);
                    break;
                case "select":
                    Select(Find(args[1]).GetComponent<Dropdown>(), int.Parse(args[2]));
                    break;
                case "drag":
                    Drag(Find(args[1]), Find(args[2]));
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(args[1], true));
                    break;
                case "frame":
                    frames = args.Count > 1 ? int.Parse(args[1]) : 1;
                    break;
                case "newgame":
                    NewGame(int.Parse(args[1]), int.Parse(args[2]));
                    break;
                default:
                    return "unknown command: " + args[0] + "\n";
            }
        }
        catch (Exception e)
        {
            output.AppendLine(ErrorLine(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
        }
        string scene = SceneManager.ActiveSceneName;
        Engine.Frame(frames);
        // A scene loaded at the end of the frame gets one more, which runs its Start.
        if (SceneManager.ActiveSceneName != scene)
        {
            Engine.Frame();
        }
        foreach (Exception e in Engine.Errors.Skip(errors))
        {
            output.AppendLine(ErrorLine(e));
        }
        List<KeyValuePair<string, string>> now = ScreenLines();
        var before = shown.ToDictionary(l => l.Key, l => l.Value);
        var keys = new HashSet<string>(now.Select(l => l.Key));
        foreach (var line in shown.Where(l => !keys.Contains(l.Key)))
        {
            output.AppendLine("- " + line.Value);
        }
        foreach (var line in now.Where(l => !before.TryGetValue(l.Key, out string old) || old != l.Value))
        {
            output.AppendLine("+ " + line.Value);
        }
        shown = now;
        return output.ToString();
    }

    /// <summary>The whole screen.</summary>
    public string Screen()
    {
        shown = ScreenLines();
        return string.Concat(shown.Select(l => l.Value + "\n"));
    }

    static string ErrorLine(Exception e) => "error: " + e.GetType().Name + ": " + e.Message;

    /// <summary>What a button's OnClick does: the component's public method, with the argument parsed to fit it.</summary>
    static void Click(GameObject target, string componentName, string methodName, string arg)
    {
        Type type = typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.Name == componentName || t.FullName == componentName))
            ?? throw new ArgumentException("no component type " + componentName);
        Component component = target.GetComponent(type);
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == methodName))
        {
            ParameterInfo[] parameters = method.GetParameters();
            int required = parameters.Count(p => !p.IsOptional);
            if (arg == null ? required > 0 : parameters.Length == 0 || required > 1)
            {
                continue;
            }
            object[] values = parameters.Select(p => Type.Missing).ToArray();
            if (arg != null)
            {
                if (!TryParse(arg, parameters[0].ParameterType, out object value))
                {
                    continue;
                }
                values[0] = value;
            }
            method.Invoke(component, values);
            return;
        }
        throw new MissingMethodException(type.Name + "." + methodName + " taking " + (arg ?? "no argument"));
    }

    static bool TryParse(string text, Type type, out object value)
    {
        value = text;
        if (type == typeof(int) && int.TryParse(text, out int i))
        {
            value = i;
        }
        else if (type == typeof(bool) && bool.TryParse(text, out bool b))
        {
            value = b;
        }
        else if (type != typeof(string))
        {
            return false;
        }
        return true;
    }

    /// <summary>A dropdown the player can reach (a disabled one, as on a past day, takes no choice).</summary>
    static void Select(Dropdown dropdown, int value)
    {
        if (!dropdown.isActiveAndEnabled)
        {
            throw new InvalidOperationException(dropdown.name + " is locked");
        }
        dropdown.value = value;
    }

    /// <summary>A row dropped on a field, through the components' own drag and drop handlers (none reach an inactive object).</summary>
    static void Drag(GameObject row, GameObject field)
    {
        if (!row.activeInHierarchy || !field.activeInHierarchy)
        {
            throw new InvalidOperationException((row.activeInHierarchy ? field : row).name + " is not shown");
        }
        // The pointer takes the object at its position and lets it go at the target's.
        var data = new PointerEventData { pointerDrag = row, position = row.transform.position };
        foreach (IBeginDragHandler handler in row.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(data);
        }
        data.position = field.transform.position;
        foreach (IDragHandler handler in row.GetComponents<IDragHandler>())
        {
            handler.OnDrag(data);
        }
        foreach (IDropHandler handler in field.GetComponents<IDropHandler>())
        {
            handler.OnDrop(data);
        }
        foreach (IEndDragHandler handler in row.GetComponents<IEndDragHandler>())
        {
            handler.OnEndDrag(data);
        }
    }

    /// <summary>Stands in for InitialScene (not part of this code): a school, manager, support manager and roster, then TrainingScene.</summary>
    static void NewGame(int stateId, int schoolId)
    {
        School school = new SchoolDao().LoadSchools(stateId).Find(s => s.Id == schoolId)
            ?? throw new ArgumentException("no school " + schoolId + " in state " + stateId);
        GameData.NowTurn = 0;
        Manager manager = Manager.CreateManager((Pitcher)DataCreater.CreatePlayers(school, 1)[0]);
        manager.Id = 0;
        List<Player> players = DataCreater.InitPlayerList(school, true, manager, DataCreater.CreateSpecialBallGacha(), 1, GameData.NowYear);
        // The rest of what a game holds starts empty; the list of all its players starts with this roster.
        // A new game starts the tutorial at its first phase (the scene ends it when it is switched off).
        new SavedGame
        {
            School = school, Manager = manager, Support = GameData.CreateSupportManager(0), Players = players, AllPlayers = players,
            GameScheduleList = new List<GameSchedule>(), RequestedSchools = new List<School>(), TournamentTable = new List<List<TournamentEntry>>(),
            TutorialPhase = 1
        }.ToGameData();
        GameData.InitTrainingData();
        SceneManager.LoadScene("TrainingScene");
    }

    /// <summary>
    /// The object at a path from the scene root ("" = the root; "/name/..." = another root). Like
    /// Transform.Find, except that "name#k" is the k-th (from 0) of the siblings called name.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject root = Engine.SceneRoot ?? throw new InvalidOperationException("no scene loaded");
        if (path == "")
        {
            return root;
        }
        List<string> parts = path.Split('/').ToList();
        Transform t = root.transform;
        if (path.StartsWith("/"))
        {
            t = Pick(Engine.Roots.Select(g => g.transform), parts[1]) ?? throw new ArgumentException("no root " + parts[1]);
            parts.RemoveRange(0, 2);
        }
        foreach (string part in parts)
        {
            Transform parent = t;
            t = part.Contains('#') ? Pick(Children(parent), part) : parent.Find(part);
            if (t == null)
            {
                throw new ArgumentException("no " + part + " in " + path);
            }
        }
        return t.gameObject;
    }

    static Transform Pick(IEnumerable<Transform> siblings, string part)
    {
        string[] nameIndex = part.Split('#');
        int index = nameIndex.Length > 1 ? int.Parse(nameIndex[1]) : 0;
        return siblings.Where(s => s.name == nameIndex[0]).ElementAtOrDefault(index);
    }

    static List<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();

    /// <summary>One line per active object that shows text or plays sound, then the scene, a requested scene, quit.</summary>
    static List<KeyValuePair<string, string>> ScreenLines()
    {
        var lines = new List<KeyValuePair<string, string>>();
        List<Transform> roots = Engine.Roots.Select(g => g.transform).ToList();
        foreach (Transform root in roots)
        {
            Walk(root, root.gameObject == Engine.SceneRoot ? "" : "/" + Label(root, roots), lines);
        }
        lines.Add(new KeyValuePair<string, string>("scene", "scene: " + SceneManager.ActiveSceneName));
        if (SceneManager.RequestedScene != null)
        {
            lines.Add(new KeyValuePair<string, string>("requested", "requested scene: " + SceneManager.RequestedScene));
        }
        if (Application.QuitRequested)
        {
            lines.Add(new KeyValuePair<string, string>("quit", "quit"));
        }
        return lines;
    }

    static void Walk(Transform t, string path, List<KeyValuePair<string, string>> lines)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        foreach (Text text in t.gameObject.GetComponents<Text>().Where(x => x.enabled && !string.IsNullOrEmpty(x.text)))
        {
            Add(lines, path, path + ": " + text.text.Replace("\n", "\\n"));
        }
        foreach (Dropdown dropdown in t.gameObject.GetComponents<Dropdown>())
        {
            Add(lines, path, path + ": [" + dropdown.options.ElementAtOrDefault(dropdown.value)?.text + "]" + (dropdown.enabled ? "" : " (locked)"));
        }
        foreach (AudioSource audio in t.gameObject.GetComponents<AudioSource>().Where(x => x.enabled))
        {
            Add(lines, path, path + ": sound " + (audio.clip ? audio.clip.name : "-") + " volume " + audio.volume.ToString("0.###") + (audio.mute ? " muted" : ""));
        }
        List<Transform> children = Children(t);
        foreach (Transform child in children)
        {
            Walk(child, (path == "" ? "" : path + "/") + Label(child, children), lines);
        }
    }

    static string Label(Transform t, List<Transform> siblings)
    {
        List<Transform> same = siblings.Where(s => s.name == t.name).ToList();
        return same.Count > 1 ? t.name + "#" + same.IndexOf(t) : t.name;
    }

    static void Add(List<KeyValuePair<string, string>> lines, string key, string line)
    {
        while (lines.Any(l => l.Key == key))
        {
            key += "'";
        }
        lines.Add(new KeyValuePair<string, string>(key, line));
    }

    /// <summary>Splits a command line at spaces; double quotes group ("" is an empty argument).</summary>
    static List<string> Split(string line)
    {
        var args = new List<string>();
        var current = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any)
                {
                    args.Add(current.ToString());
                }
                current.Clear();
                any = false;
            }
            else
            {
                current.Append(c);
                any = true;
            }
        }
        if (any)
        {
            args.Add(current.ToString());
        }
        return args;
    }
}
