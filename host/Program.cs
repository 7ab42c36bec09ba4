// The player: does Unity's part and nothing else. It runs the start-up methods, loads scene 0, runs frames, and
// reads commands from standard input, one a line: wait S | call Type[#n or #name].Method [args] | touch X Y | drag X Y |
// release | key K | network on|off | focus on|off | ktplay ok|cancel|fail [message] | show | quit. It stops where
// standard input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const float Step = 1f / 30f;

    public static void Main()
    {
        Assembly.Load("Game");
        Engine.Boot();
        Engine.Step(Step);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Run(Number(words[1])); break;
                    case "call": Call(words[1], words.Skip(2).ToArray()); break;
                    case "touch":
                    case "drag":
                        Input.SetFinger(new Vector2(Number(words[1]), Number(words[2])));
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            Pointer<IPointerDownHandler>(h => h.OnPointerDown); pressed = ColliderUnderFinger();
                            // The objects that take the drag are those under the finger when it is pressed.
                            dragged = UnderFinger<IDragHandler>().Select(c => c.gameObject).Distinct().ToList();
                            drag = new PointerEventData(null) { position = Input.mousePosition }; dragging = false;
                        }
                        else
                        {
                            drag.delta = (Vector2)Input.mousePosition - drag.position; drag.position = Input.mousePosition;
                            if (!dragging) Drag<IBeginDragHandler>(h => h.OnBeginDrag);
                            dragging = true; Drag<IDragHandler>(h => h.OnDrag);
                        }
                        Engine.Step(Step); break;
                    case "release":
                        Input.ReleaseFinger(); Pointer<IPointerUpHandler>(h => h.OnPointerUp);
                        if (dragging) Drag<IEndDragHandler>(h => h.OnEndDrag);
                        if (pressed != null && pressed == ColliderUnderFinger())
                            foreach (MonoBehaviour mb in pressed.GetComponents<MonoBehaviour>())
                                Engine.Safely(() => mb.GetType().GetMethod("OnMouseUpAsButton", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, null));
                        pressed = null; dragging = false; Engine.Step(Step); break;
                    case "key": Input.SetKeyDown(Enum.Parse<KeyCode>(words[1])); Engine.Step(Step); break;
                    case "network":
                        Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    case "focus":
                        // Leaving the app: focus lost, then paused; coming back: unpaused, then focus.
                        bool back = words[1] == "on";
                        Engine.SendApplicationEvent(back ? "OnApplicationPause" : "OnApplicationFocus", false);
                        Engine.SendApplicationEvent(back ? "OnApplicationFocus" : "OnApplicationPause", true);
                        Engine.Step(Step); break;
                    case "ktplay":
                        // How KTPlay's login view closes next: signed in, cancelled by the player, or failed with a message.
                        KTAccountManager.loginViewError = words[1] == "cancel" ? "User cancelled" : words[1] == "fail"
                            ? (words.Length > 2 ? string.Join(" ", words.Skip(2)) : "Login failed") : null;
                        break;
                    case "show": Show(); break;
                    case "quit": return;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Grants only a paid, validated store answer may reach: no button calls them, so `call` refuses them.</summary>
    static readonly string[] storeGrants = { "BundlePurchaser.UnlockItem" };

    /// <summary>Calls a public method of the live component of that type, as a button wired in the scene would.</summary>
    static void Call(string name, string[] args)
    {
        int dot = name.LastIndexOf('.');
        string typeName = name.Substring(0, dot), methodName = name.Substring(dot + 1);
        // Type#n picks the n-th live one (from 0), e.g. one episode of the map's list; Type#name the one on that object.
        string pick = typeName.Contains('#') ? typeName.Substring(typeName.IndexOf('#') + 1) : "0";
        typeName = typeName.Split('#')[0];
        if (storeGrants.Contains(typeName + "." + methodName)) { Console.WriteLine("refused: " + typeName + "." + methodName + " is reached only by a paid, validated purchase"); return; }
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
        if (type == null) { Console.WriteLine("no type " + typeName); return; }
        Component[] live = UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().ToArray();
        Component target = int.TryParse(pick, out int index) ? live.ElementAtOrDefault(index) : live.FirstOrDefault(c => c.name == pick);
        if (target == null) { Console.WriteLine("no live " + typeName); return; }
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && Typed(m).Count(p => !p.HasDefaultValue) <= args.Length && Typed(m).Count() >= args.Length);
        if (method == null) { Console.WriteLine("no method " + name); return; }
        ParameterInfo[] ps = method.GetParameters();
        var values = new object[ps.Length];
        for (int i = 0, a = 0; i < ps.Length; i++)
        {
            Type pt = ps[i].ParameterType;
            if (pt == typeof(PointerEventData)) values[i] = new PointerEventData(null) { position = Input.mousePosition };
            else if (a >= args.Length) values[i] = ps[i].DefaultValue;
            else if (pt.IsEnum) values[i] = Enum.Parse(pt, args[a++]);
            else values[i] = Convert.ChangeType(args[a++], Nullable.GetUnderlyingType(pt) ?? pt, CultureInfo.InvariantCulture);
        }
        object result = method.Invoke(target, values);
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    /// <summary>The parameters typed on the command line: a PointerEventData gets the finger's position instead.</summary>
    static IEnumerable<ParameterInfo> Typed(MethodInfo m) { return m.GetParameters().Where(p => p.ParameterType != typeof(PointerEventData)); }

    static Collider2D pressed;

    /// <summary>The 2D collider under the finger, for the mouse messages Unity sends to a collider's scripts (OnMouseUpAsButton).</summary>
    static Collider2D ColliderUnderFinger()
    {
        Vector3 p = Input.mousePosition;
        return Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(p.x, p.y, 10f)), new Vector2(0f, 1f), 0f).collider;
    }

    /// <summary>The live handlers under the finger: their rect holds the screen point.</summary>
    static List<MonoBehaviour> UnderFinger<T>()
    {
        var hit = new List<MonoBehaviour>();
        var corners = new Vector3[4];
        Vector3 p = Input.mousePosition;
        // A canvas group that blocks no raycasts (a hidden menu's) lets the finger through to what lies beneath.
        foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .Where(c => c is T && c.gameObject.activeInHierarchy && c.GetComponentsInParent<CanvasGroup>().All(g => g.blocksRaycasts)))
        {
            if (!(c.transform is RectTransform rt)) continue;
            rt.GetWorldCorners(corners);
            if (p.x >= corners[0].x && p.x <= corners[2].x && p.y >= corners[0].y && p.y <= corners[2].y) hit.Add(c);
        }
        return hit;
    }

    /// <summary>Sends a pointer event to the live handlers under the finger.</summary>
    static void Pointer<T>(Func<T, Action<PointerEventData>> send)
    {
        foreach (MonoBehaviour c in UnderFinger<T>())
            Engine.Safely(() => send((T)(object)c)(new PointerEventData(null) { position = Input.mousePosition }));
    }

    static List<GameObject> dragged = new List<GameObject>();
    static PointerEventData drag;
    static bool dragging;

    /// <summary>Sends a drag event to the enabled handlers of the objects that took the press, as Unity's event system does.</summary>
    static void Drag<T>(Func<T, Action<PointerEventData>> send)
    {
        foreach (MonoBehaviour c in dragged.Where(go => go != null).SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(c => c is T && c.isActiveAndEnabled).ToList())
            Engine.Safely(() => send((T)(object)c)(drag));
    }

    /// <summary>Prints the active scene and the text of each active Text, as the screen would show it, and what plays.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
        // What the speaker plays: the music track and the sounds since the last show.
        AudioManager audio = AudioManager.Instance;
        Console.WriteLine("  music: " + (audio.isBGMPlaying ? audio.currentBGM : "none") + ", sounds: " + string.Join(" ", audio.playedSFX.Skip(heard).Distinct()));
        heard = audio.playedSFX.Count;
    }

    static int heard;
}
