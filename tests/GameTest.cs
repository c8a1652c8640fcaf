using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with saves of its own, in a file nothing else uses, and the example's scenes.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.UseFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    /// <summary>Loads a scene as the example does and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(1f / 30);
    }

    /// <summary>The battle with the given saves, its spawner stopped unless asked for.</summary>
    protected static PlayerControl Battle(bool spawner = false, params (string key, int value)[] saves)
    {
        foreach (var save in saves) PlayerPrefs.SetInt(save.key, save.value);
        Load("scene");
        UnityEngine.Object.FindObjectOfType<MySpawner>().enabled = spawner;
        return UnityEngine.Object.FindObjectOfType<PlayerControl>();
    }

    /// <summary>An enemy from one of the spawner's prefabs, facing the player at the origin.</summary>
    protected static GameObject Spawn(Func<MySpawner, GameObject> prefab, float x, float z)
    {
        Vector3 at = new Vector3(x, 1, z);
        return UnityEngine.Object.Instantiate(prefab(UnityEngine.Object.FindObjectOfType<MySpawner>()), at, Quaternion.LookRotation(-at));
    }

    protected static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Engine.AllObjects().Single(g => g.name == name).activeInHierarchy;
    }
}
