using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does, from a fresh run: the example's scenes, the engine stand-in,
/// a saved game written by hand, and what the game prints. A run that logs an exception fails.
/// </summary>
public abstract class Game_Test : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs_file = Path.GetTempFileName();

    /// <summary>
    /// prefs: a saved game, "key=value" lines.
    /// </summary>
    protected void Start(string prefs = "", bool unity_ads = true, bool admob = true)
    {
        Reset(typeof(Store_Manager).Assembly);
        Reset(typeof(Engine_Host).Assembly);
        Advertisement.nothing_ready = !unity_ads;
        AdRequest.no_fill = !admob;
        File.WriteAllText(prefs_file, prefs.Replace(' ', '\n'));
        Console.SetOut(output);
        Scenes.Register();
        Engine_Host.Start(prefs_file);
        Engine_Host.Load_First();
        Engine_Host.Step();
    }

    /// <summary>
    /// A new run: the statics of the game and the stand-ins back to their first values.
    /// </summary>
    static void Reset(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.Contains("<"))
                continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (type.TypeInitializer != null)
            {
                unsafe
                {
                    ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
                }
            }
        }
    }

    protected static void Pays()
    {
        UnityPurchasing.pays = true;
    }

    protected void Store(string prefs = "", bool unity_ads = true, bool admob = true)
    {
        Start(prefs, unity_ads, admob);
        Menu_Manager.instance.play();
        Wait(0.3f);
    }

    /// <summary>
    /// From the menu through the store's level list into the level, until play begins.
    /// </summary>
    protected void Level(string level, string prefs = "", bool unity_ads = true, bool admob = true)
    {
        Store(prefs, unity_ads, admob);
        Store_Manager.st_manager.Start_level();
        Level_Screen.instance.Load_level(level);
        Wait(0.7f);
        Assert.Equal(level, Scene);
        Wait(1.2f);
        Assert.Equal(Game_Manager.GameStatus.Game_Play, Game_Manager.instance.current_Status);
    }

    protected static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            Engine_Host.Step();
    }

    protected static void Wait(float seconds)
    {
        Step((int)Math.Round(seconds / Engine_Host.frame_time));
    }

    protected static void Key(KeyCode key)
    {
        Engine_Host.Step(key);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static int Cash { get { return PlayerPrefs.GetInt("total_cash"); } }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static Image Image(string name)
    {
        return GameObject.Find(name).GetComponent<Image>();
    }

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        all += text;
        return text;
    }

    string all = string.Empty;

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs_file);
        Assert.DoesNotContain("Exception:", all + output);
    }
}
