// The player: it does the host's part of Unity for this game. It builds the scenes in code
// (Scenes.cs), runs the stand-in's frame loop and takes typed commands, one a line
// (../shared/scenes.md). Settings, from the environment: PLAYER_PREFS, the file that keeps
// PlayerPrefs between runs (playerprefs.txt); SOCIAL_NICKNAME, the nickname the sign-in stand-in is
// signed in with (unset: not signed in); APP_IDENTIFIER, the app's id.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt");
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try { Execute(line); }
            catch (Exception e) { Host.Print("error: " + e.Message); }
        }
    }

    // Starts in menu, with the services that live across scenes.
    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        Host.Build(Scenes.Services);
        Execute("load menu");
    }

    // After each command a frame runs.
    public static void Execute(string line)
    {
        string[] w = line.Trim().Split(' ', 3);
        switch (w[0])
        {
            case "load": SceneManager.LoadScene(w[1]); break;
            case "click": Active<Button>(w[1]).onClick.Invoke(); break;
            case "type": Active<InputField>(w[1]).text = w.Length > 2 ? w[2] : ""; break;
            case "toggle": Active<Toggle>(w[1]).isOn = w[2] == "on"; break;
            case "key": Host.keyUp = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]); break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Host.step); i > 1; i--) Host.Frame();
                break;
            case "show":
                foreach (GameObject root in Host.Objects().Where(o => o.transform.parent == null).ToArray()) Show(root.transform, "");
                break;
            case "": return;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        Host.Frame();
    }

    public static GameObject Find(string name)
    {
        return Host.Objects().FirstOrDefault(o => o.name == name);
    }

    // Only what is on screen can be used.
    static T Active<T>(string name)
    {
        GameObject go = Host.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<T>() != null);
        if (go == null) throw new ArgumentException("no active " + typeof(T).Name + " " + name);
        return go.GetComponent<T>();
    }

    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf) return;
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        if (text) line += " \"" + text.text + "\"";
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic) line += " " + graphic.color;
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle) line += toggle.isOn ? " [on]" : " [off]";
        InputField field = go.GetComponent<InputField>();
        if (field) line += " [" + field.text + "]";
        if (go.GetComponent<Button>()) line += " (button)";
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer) line += " " + renderer.sharedMaterial.name + " " + renderer.sharedMaterial.GetColor("_Color");
        Host.Print(line);
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
