// The tests' helpers: each test starts from a reset engine and a data folder of its own, and builds
// its scene in code as a scene file would: an inactive root, the objects and fields, then Play().
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly GameObject Root;

    protected SceneTest()
    {
        EngineHost.Reset();
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "scene-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        Root = new GameObject("Scene");
        Root.SetActive(false);
    }

    public void Dispose() => Directory.Delete(EngineHost.PersistentDataPath, true);

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>A new object under the scene root with a component.</summary>
    protected T Add<T>(string name) where T : Component => Child(Root, name).AddComponent<T>();

    protected static Text NewText(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

    protected static AudioSource NewAudio(GameObject parent, string name)
    {
        var source = Child(parent, name).AddComponent<AudioSource>();
        source.clip = new AudioClip(name);
        return source;
    }

    /// <summary>The InfoManager of the first scene, with its first-start panel and its music object.</summary>
    protected InfoManager NewInfo()
    {
        var info = Add<InfoManager>("InfoManager");
        info.OnePanel = Child(Root, "OnePanel");
        info.OnePanel.SetActive(false);
        info.Muisc = NewAudio(Root, "Music").gameObject;
        return info;
    }

    /// <summary>Activates the scene: Awake and OnEnable run as when a scene loads.</summary>
    protected void Play() => Root.SetActive(true);

    protected static void Run(float seconds) => EngineHost.Run(seconds);

    protected static void Click(IPointerClickHandler target) => target.OnPointerClick(new PointerEventData());
}
