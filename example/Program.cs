// The start: does the engine's part for the first scene (build index 0). The scene is built in code
// as its scene file would (inactive root, fields set, then activated), the "Award" prefab is
// registered, and the engine stand-in's player loop runs it for 16 seconds.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        EngineHost.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(EngineHost.PersistentDataPath);

        var award = new GameObject("Award");
        award.SetActive(false);
        var trophy = award.AddComponent<ENDPlotAward>();
        trophy.EndNum = Child(award, "EndNum").AddComponent<Text>();
        trophy.EndName = Child(award, "EndName").AddComponent<Text>();
        EngineHost.RegisterPrefab("Award", award);

        var scene = new GameObject("Scene");
        scene.SetActive(false);
        var info = Child(scene, "InfoManager").AddComponent<InfoManager>();
        info.OnePanel = Child(scene, "OnePanel");
        info.OnePanel.SetActive(false);
        info.Muisc = Child(scene, "Music");
        info.Muisc.AddComponent<AudioSource>().clip = new AudioClip("Music");
        var wall = Child(scene, "EndPlotWall").AddComponent<EndPlotWall>();
        wall.Content = Child(wall.gameObject, "Content").transform;
        wall.AwardPanel = Child(scene, "AwardPanel").AddComponent<AwardPanel>();
        scene.SetActive(true);

        Console.WriteLine("First-start panel shown: " + info.OnePanel.activeSelf + ", music on: " + info.Muisc.activeSelf);
        for (int second = 1; second <= 16; second++)
        {
            EngineHost.Run(1);
            Console.WriteLine(second + " s: first-start panel shown: " + info.OnePanel.activeSelf + ", music on: " + info.Muisc.activeSelf);
        }
        wall.gameObject.SetActive(true);
        Console.WriteLine("Endings wall opened: " + wall.Content.childCount + " trophies");
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
