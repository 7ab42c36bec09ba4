/*
 * The game's own start. Unity would load scene 0 and each scene's objects would carry the scripts; those scenes
 * are not part of the project, so this creates, by Unity's own API, the scripts of each scene the code loads and
 * the "Systems" object (tagged Systems, named GameManager) with the managers that outlive a scene, and hands them
 * the data assets from Resources that their inspector fields would hold. The scripts then run as they are.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameStart
{
    /// <summary>The managers that must outlive a scene, on the object GameManager keeps with DontDestroyOnLoad.</summary>
    static readonly Type[] systemsScripts =
    {
        typeof(GameManager), typeof(GameSettings), typeof(AudioManager), typeof(PlayerDataManager),
    };

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Initialize()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (GameObject.FindGameObjectsWithTag("Systems").Length == 0)
        {
            CreateSystems();
        }
        switch (scene.name)
        {
            case "Splashscreen":
                Create("Splashscreen", typeof(Splashscreen));
                break;
            case "Preloader":
                BuildPreloader();
                break;
            case "Intro":
                BuildIntro();
                break;
            case "Menu":
                BuildMenuCore();
                BuildMenuProgress();
                BuildMenuShop();
                BuildMenuEvents();
                break;
            case "Game":
                BuildGame();
                break;
        }
    }

    static void CreateSystems()
    {
        GameObject systems = new GameObject("GameManager");
        systems.tag = "Systems";
        systems.SetActive(false);
        foreach (Type type in systemsScripts)
        {
            systems.AddComponent(type);
        }
        HandSystemsData(systems);
        systems.SetActive(true);
    }

    /// <summary>The data assets the Systems managers' inspector fields hold.</summary>
    static void HandSystemsData(GameObject systems)
    {
    }

    static void BuildPreloader()
    {
        Create("ResourcesManager", typeof(ResourcesManager));
        Preloader preloader = Create("Preloader", typeof(Preloader)).GetComponent<Preloader>();
        preloader.initLaunchCanvas.SetActive(false);
        preloader.firstLevelData = Resources.Load<LevelData>("LevelData/Level0");
        preloader.secondLevelData = Resources.Load<LevelData>("LevelData/Level1");
        preloader.thirdLevelData = Resources.Load<LevelData>("LevelData/Level2");
    }

    static void BuildIntro()
    {
    }

    /// <summary>The Menu scene's frame: menus, settings, prompts, dialogs.</summary>
    static void BuildMenuCore()
    {
    }

    /// <summary>The Menu scene's heroes, map, missions, techs, artifacts and loot.</summary>
    static void BuildMenuProgress()
    {
    }

    /// <summary>The Menu scene's shop, rewards, daily cards, tasks and fortune wheel.</summary>
    static void BuildMenuShop()
    {
    }

    /// <summary>The Menu scene's mailbox, news and live events.</summary>
    static void BuildMenuEvents()
    {
    }

    /// <summary>The battle scene: its scripts, the grid, the team's spawn points, the walls.</summary>
    static void BuildGame()
    {
    }

    static GameObject Create(string name, params Type[] scripts)
    {
        return Create(name, null, scripts);
    }

    /// <summary>An object with the scripts; setup hands them their inspector values before they wake.</summary>
    static GameObject Create(string name, Action<GameObject> setup, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in scripts)
        {
            go.AddComponent(type);
        }
        if (setup != null)
        {
            setup(go);
        }
        go.SetActive(true);
        return go;
    }
}
