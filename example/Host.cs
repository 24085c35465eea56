// The start: reads typed lines, holds their input for that many frames and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Usage text shown at start and with each refused line; Play checks words against the Axes and
    /// Buttons arrays below.
    /// </summary>
    public const string Format = "FRAMES [Axis=value]... [Button]...  axes: Horizontal Vertical AltHorizontal AltVertical Fire; buttons: SelectPea SelectWave SelectSpread SelectGrenade";
    static readonly string[] Axes = { "Horizontal", "Vertical", "AltHorizontal", "AltVertical", "Fire" };
    static readonly string[] Buttons = { "SelectPea", "SelectWave", "SelectSpread", "SelectGrenade" };

    public static void Main()
    {
        Console.WriteLine("Type lines of " + Format);
        Begin();
        // A report follows only an accepted line; a refused one runs no frames.
        for (string line; (line = Console.ReadLine()) != null;) if (Play(line)) Report();
    }

    public static void Begin()
    {
        // Must run first: Engine.Load builds the pending scene from the builders that Register
        // puts in Engine.Scenes.
        Scenes.Register();
        SceneManager.LoadScene("Start");
        Engine.Load();
    }

    // Holds the named axes (the others at 0) for FRAMES frames and presses the buttons in the first.
    public static bool Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var axes = new Dictionary<string, float>();
        var buttons = new List<string>();
        // Example: "3 Horizontal=1 SelectWave" gives 3 frames, axes {Horizontal: 1} and buttons
        // [SelectWave]; an empty line, a non-integer count or a count below 1 is refused before
        // anything changes.
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 1) return Refuse(line);
        foreach (string word in words.Skip(1))
        {
            string[] pair = word.Split('=');
            // A repeated axis keeps its last value; a bare axis name such as "Fire" is no button,
            // so it is refused.
            if (pair.Length == 2 && Axes.Contains(pair[0]) && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) axes[pair[0]] = value;
            else if (Buttons.Contains(word)) buttons.Add(word);
            else return Refuse(line);
        }
        // Clearing leaves every unnamed axis at 0 through GetAxis's default, for all frames of
        // this line.
        Input.axes.Clear();
        foreach (var axis in axes) Input.axes[axis.Key] = axis.Value;
        // Step clears buttonsDown after each frame, so these buttons are down only in the first
        // frame.
        Input.buttonsDown.UnionWith(buttons);
        for (int i = 0; i < frames; i++) Engine.Step();
        return true;
    }

    static bool Refuse(string line)
    {
        Console.WriteLine("can't read \"" + line + "\": type " + Format);
        return false;
    }

    /// <summary>
    /// Only scene objects count, so prefabs are skipped, and each object gives at most one T.
    /// </summary>
    public static List<T> All<T>() { return Engine.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList(); }

    static void Report()
    {
        // Time.time is frame / 50, so frame 75 prints 1.50 s.
        Console.WriteLine($"frame {Engine.frame}, time {Time.time.ToString("F2", CultureInfo.InvariantCulture)} s");
        foreach (StartScreen start in All<StartScreen>()) Console.WriteLine("  start screen: SelectPea plays " + start.sceneChangeTo);
        foreach (Text text in All<Text>()) Console.WriteLine($"  {text.name}: {text.text}");
        // Holds only what OnGUI drew in the last frame; an entry with no text came from
        // DrawTexture.
        foreach (var d in GUI.drawn) Console.WriteLine(d.text == null ? $"  bar {d.rect} {d.color}" : $"  label {d.rect} \"{d.text}\"");
        // Only the Level scene has it; below, the reticule and the lens are read as first
        // children, as Scenes.Level builds them.
        GameObject ship = GameObject.Find("CircleNanoBot");
        if (ship != null)
        {
            ParticleSystem thruster = ship.GetComponent<ParticleSystem>();
            Console.WriteLine($"  ship {ship.transform.position} health {ship.GetComponent<PlayerControl>().health} {ship.GetComponent<SpriteRenderer>().material.name}, thruster {(thruster.emission.enabled ? "on" : "off")} turned {thruster.shape.rotation}");
            Console.WriteLine($"  reticule {ship.transform.GetChild(0).position}");
            Transform camera = GameObject.Find("CameraController").transform;
            Console.WriteLine($"  camera {camera.position}, lens {camera.GetChild(0).position}");
        }
        foreach (EnemyController e in All<EnemyController>()) Show(e, e.health);
        foreach (EnemyHomerController e in All<EnemyHomerController>()) Show(e, e.health);
        foreach (IBullet b in All<IBullet>()) Console.WriteLine($"  bullet {b.Name} {((Component)b).transform.position}");
        foreach (ParticleSelfDestroy p in All<ParticleSelfDestroy>()) Console.WriteLine($"  hit particle {p.transform.position}");
    }

    static void Show(Component enemy, float health)
    {
        // This finds the Enemy prefab's renderer on its "Sprite" child, while homers carry theirs
        // on the body.
        Console.WriteLine($"  {enemy.name} {enemy.transform.position} health {health} {enemy.GetComponentInChildren<SpriteRenderer>().material.name}");
    }
}
