// A plain stand-in for the Unity engine: what the scripts call, and the frame loop a host runs.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class GameObject {
    public static List<GameObject> scene = [];
    public string name, tag = "Untagged";
    public List<Component> components = [];
    public Transform transform;
    public GameObject(string name) { this.name = name; scene.Add(this); transform = AddComponent<Transform>(); }
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
    public GUITexture guiTexture => (GUITexture)GetComponent("GUITexture");
    public static GameObject Find(string name) => scene.Find(g => g.name == name);
    public static GameObject FindWithTag(string tag) => scene.Find(g => g.tag == tag);
    /// <summary>
    /// Methods are found by reflection and any that are missing are skipped without a word, while
    /// Unity's SendMessage logs an error by default when nothing receives it.
    /// </summary>
    public void SendMessage(string method, object arg) { foreach (var m in components.OfType<MonoBehaviour>()) m.Call(method, arg); }
}

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Component GetComponent(string type) => gameObject.GetComponent(type);
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
    internal bool started;
    Dictionary<IEnumerator, float> routines = new();
    public void StartCoroutine(IEnumerator routine) {
        routines.Remove(routine);
        if (Guard(() => routine.MoveNext()) is true) routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
    }
    internal void Resume() { foreach (var r in routines.Keys.ToList()) if ((routines[r] -= Time.deltaTime) <= 0) StartCoroutine(r); }
    internal object Call(string method, object arg = null) => Guard(() => GetType()
        .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arg == null ? null : new[] { arg }));
    static object Guard(Func<object> run) {
        try { return run(); } catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); return null; }
    }
}

/// <summary>
/// LookAt only records the target here, unlike Unity, which turns the transform to face it.
/// </summary>
public class Transform : Component { public Transform target; public void LookAt(Transform target) => this.target = target; }
public class Collider : Component;
public class GUIText : Behaviour { public string text = ""; }
public class GUITexture : Behaviour;
public class GUISkin;
public struct Vector3;
public record struct Rect(float x, float y, float width, float height);
public class WaitForSeconds(float seconds) { public float seconds = seconds; }
public static class Time { public static float deltaTime, timeScale = 1; }
public static class AudioListener { public static bool pause; }
public static class Screen { public static int width, height; }

public static class Input {
    public static HashSet<string> keys = [];
    public static bool GetKey(string name) => keys.Contains(name);
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1, while Unity's axes are
    /// named, configured and smoothed.
    /// </summary>
    public static float GetAxis(string axis) => (GetKey("up") ? 1 : 0) - (GetKey("down") ? 1 : 0);
}

public static class PlayerPrefs {
    /// <summary>
    /// Values are kept only in memory, unlike Unity, which saves them between runs.
    /// </summary>
    public static Dictionary<string, object> prefs = new();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static float GetFloat(string key) => (float)prefs.GetValueOrDefault(key, 0f);
    public static string GetString(string key) => (string)prefs.GetValueOrDefault(key, "");
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void SetString(string key, string value) => prefs[key] = value;
}

public static class GUI {
    public static GUISkin skin;
    public static List<string> drawn = [];
    public static string click;
    public static void Label(Rect position, string text) => drawn.Add(text);
    public static bool Button(Rect position, string text) { drawn.Add("[" + text + "]"); return text == click; }
}

public class WWWForm {
    public Dictionary<string, string> fields = new();
    public void AddField(string name, string value) => fields[name] = value;
}

public class WWW {
    public string error;
    public WWW(string url, WWWForm form) {
        // The post blocks until the reply arrives, unlike Unity's WWW, which downloads in the
        // background while a coroutine yields on it.
        try { new HttpClient().PostAsync(url, new FormUrlEncodedContent(form.fields)).Result.EnsureSuccessStatusCode(); }
        catch (Exception e) { error = e.Message; }
    }
}

public static class Application {
    public static string[] levels;
    public static Action<string> build;
    public static int loadedLevel, load = -1;
    public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));
    public static void LoadLevel(int level) => load = level;

    public static void Frame(float seconds) {
        Time.deltaTime = seconds * Time.timeScale;
        var scripts = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var m in scripts.Where(m => m.enabled && !m.started)) {
            m.started = true;
            m.Call("Awake");
            if (m.Call("Start") is IEnumerator routine) m.StartCoroutine(routine);
        }
        foreach (var m in scripts.Where(m => m.enabled)) m.Call("Update");
        foreach (var m in scripts) m.Resume();
        GUI.drawn.Clear();
        foreach (var m in scripts.Where(m => m.enabled)) m.Call("OnGUI");
        GUI.click = null;
        if (load < 0) return;
        GameObject.scene.Clear();
        build(levels[loadedLevel = load]);
        load = -1;
    }
}
