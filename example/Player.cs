using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's hands and eyes: head turns, controller presses and time, and what is shown.
/// </summary>
public static class Player
{
    /// <summary>The second player's app, joining the way the game hosts.</summary>
    public static Partner partner;

    /// <summary>A fresh engine with the scenes registered and the menu loaded.</summary>
    public static void Start(int seed, bool useBluetooth)
    {
        if (partner != null) partner.Leave();
        partner = new Partner(NetworkCallEmitter.CALL_MSG, useBluetooth);
        Engine.Reset(seed);
        MenuHandler.FIRSTLOAD = true;
        GameHandler.gameState = GameHandler.GAMESTATES.NEW;
        Scenes.Register(useBluetooth);
        Engine.LoadScene("MenuScene");
    }

    public static GameObject Find(string name)
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            if (go.name == name || go.name == name + "(Clone)") return go;
        return null;
    }

    /// <summary>Turns the head and the controller toward the object; false when there is none.</summary>
    public static bool Look(string name)
    {
        GameObject target = Find(name);
        if (target == null) return false;
        Aim(target.transform.position, true);
        return true;
    }

    public static void Look(Vector3 direction) { Aim(direction, false); }

    static void Aim(Vector3 where, bool isPoint)
    {
        Transform head = Camera.main.transform;
        head.forward = isPoint ? where - head.position : where;
        GameObject launcher = Find("Launcher");
        if (launcher != null) launcher.transform.forward = isPoint ? where - launcher.transform.position : where;
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static void Click() { Engine.Press(true, false, false); Engine.Frame(); }
    public static void App() { Engine.Press(false, true, false); Engine.Frame(); }
    public static void Escape() { Engine.Press(false, false, true); Engine.Frame(); }

    static readonly FieldInfo health = typeof(MobBehaviour).GetField("currentHealth", BindingFlags.Instance | BindingFlags.NonPublic);

    public static int Health(MobBehaviour mob) { return (int)health.GetValue(mob); }

    /// <summary>A Text is shown while it and its object are on, under no hidden canvas.</summary>
    public static bool Shown(Text text)
    {
        if (!text.enabled) return false;
        for (Transform t = text.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
        }
        return true;
    }

    public static string Show()
    {
        var s = new StringBuilder("scene " + Engine.SceneName + "\n");
        if (UnityEngine.Object.FindObjectOfType<GameHandler>() != null) s.Append("state " + GameHandler.gameState + "\n");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (Shown(text)) s.Append(text.name + ": " + text.text.Replace("\n", " / ") + "\n");
        foreach (MobBehaviour mob in UnityEngine.Object.FindObjectsOfType<MobBehaviour>())
            s.Append(string.Format(CultureInfo.InvariantCulture, "mob {0} type {1} health {2} distance {3:0.0}\n",
                mob.id, mob.GetType().Name.Substring(9), Health(mob), mob.transform.position.magnitude));
        foreach (string message in partner.received.Values) s.Append("partner got " + message + "\n");
        return s.ToString();
    }
}
