using System.IO;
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
        Scenes.Register();
    }

    /// <summary>Loads a scene as the example does and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(1f / 30);
    }

    protected static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
