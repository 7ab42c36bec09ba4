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
                Create("ResourcesManager", typeof(ResourcesManager));
                GameObject preloader = Create("Preloader", typeof(Preloader));
                Preloader p = preloader.GetComponent<Preloader>();
                p.initLaunchCanvas.SetActive(false);
                p.firstLevelData = Resources.Load<LevelData>("LevelData/Level0");
                p.secondLevelData = Resources.Load<LevelData>("LevelData/Level1");
                p.thirdLevelData = Resources.Load<LevelData>("LevelData/Level2");
                break;
        }
    }

    /// <summary>The managers that must outlive a scene, on the object GameManager keeps with DontDestroyOnLoad.</summary>
    static void CreateSystems()
    {
        GameObject systems = new GameObject("GameManager");
        systems.tag = "Systems";
        systems.SetActive(false);
        foreach (Type type in new[] { typeof(GameManager), typeof(GameSettings), typeof(AudioManager), typeof(PlayerDataManager) })
        {
            systems.AddComponent(type);
        }
        systems.SetActive(true);
    }

    static GameObject Create(string name, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in scripts)
        {
            go.AddComponent(type);
        }
        go.SetActive(true);
        return go;
    }
}
