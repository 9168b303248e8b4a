// Stand-in for the Unity player: loads the scene, runs the frames and takes taps from standard
// input; after each command it prints the screen (the active views and their texts).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main(string[] args)
    {
        // The data folder comes from the argument after "--data"; without that flag a folder named
        // "data" under the working directory is used.
        int data = Array.IndexOf(args, "--data");
        Scene.Load(System.IO.Path.GetFullPath(data >= 0 ? args[data + 1] : "data"));
        // One frame runs before the first print, so the first screen shows the scene after its
        // first update.
        Scene.Wait(Scene.FRAME);
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Only touch and drag read coordinates, from the second and third words; every other
            // command gets zero.
            Vector3 at = words[0] == "touch" || words[0] == "drag" ? new Vector3(Number(words[1]), Number(words[2])) : Vector3.zero;
            switch (words[0])
            {
                case "quit": return;
                // A name may contain spaces, so every word after "tap" is joined back together.
                // Scene.Tap runs its own frame, so no Wait follows.
                case "tap": string name = string.Join(" ", words, 1, words.Length - 1); if (!Scene.Tap(name)) Console.WriteLine("nothing active is named " + name); break;
                case "touch": Input.Touch(at); Scene.Wait(Scene.FRAME); break;
                case "drag": Input.Drag(at); Scene.Wait(Scene.FRAME); break;
                case "release": Input.Release(); Scene.Wait(Scene.FRAME); break;
                case "wait": Scene.Wait(Number(words[1])); break;
                default: Console.WriteLine("commands: tap NAME, touch X Y, drag X Y, release, wait SECONDS, quit"); break;
            }
            PrintScreen();
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string p_text) { return float.Parse(p_text, CultureInfo.InvariantCulture); }

    /// <summary>The screen: the active views, then every active text as name: text.</summary>
    public static void PrintScreen()
    {
        UIMananger ui = UIMananger.Instance;
        // Any public field of UIMananger that holds an active GameObject counts as a view, so a
        // new view field appears here with no change to this code.
        var views = typeof(UIMananger).GetFields().Select(f => f.GetValue(ui) as GameObject).Where(v => v != null && v.activeInHierarchy);
        Console.WriteLine("== screen: " + string.Join(", ", views.Select(v => v.name)) + (ADHelper.bannerShown ? " [banner]" : ""));
        foreach (GameObject go in Scene.Drawn())
        {
            Text text = go.GetComponent<Text>();
            TextMeshPro mesh = go.GetComponent<TextMeshPro>();
            // Empty Text labels are skipped, and each label is prefixed with its parent's name.
            // TextMeshPro texts are printed even when empty.
            if (text != null && text.text.Length > 0) Console.WriteLine("  " + go.transform.parent.name + "/" + go.name + ": " + text.text);
            if (mesh != null) Console.WriteLine("  " + go.name + ": " + mesh.text);
        }
    }
}
