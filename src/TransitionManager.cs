/*
 * Scene changes behind a fade. TransitionOut fades the fade group in over fadeDuration seconds of
 * real time (callers also leave from paused screens, where Time.timeScale is 0), puts the time
 * scale back to 1 so the next scene starts at normal speed, and loads the scene. When a scene has
 * loaded the group fades out again. A request made while a transition runs is ignored, so a
 * double tap loads the scene once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour
{
    private static TransitionManager _instance;
    public static TransitionManager Instance { get { return _instance; } }

    [SerializeField]
    private CanvasGroup fadeGroup;
    public float fadeDuration = 0.3f;

    private bool isTransitioning;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void Start()
    {
        StartCoroutine(FadeRoutine(0f));
    }

    public void TransitionOut(string sceneName)
    {
        Transition(() => SceneManager.LoadScene(sceneName));
    }

    public void TransitionOut(int sceneBuildIndex)
    {
        Transition(() => SceneManager.LoadScene(sceneBuildIndex));
    }

    private void Transition(Action loadScene)
    {
        if (isTransitioning)
        {
            return;
        }
        isTransitioning = true;
        StopAllCoroutines();
        StartCoroutine(TransitionRoutine(loadScene));
    }

    private IEnumerator TransitionRoutine(Action loadScene)
    {
        fadeGroup.blocksRaycasts = true;
        yield return FadeRoutine(1f);
        Time.timeScale = 1f;
        loadScene();
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        isTransitioning = false;
        StopAllCoroutines();
        StartCoroutine(FadeRoutine(0f));
    }

    /// <summary>
    /// Moves the fade group's alpha to target at a rate of a full fade per fadeDuration.
    /// </summary>
    private IEnumerator FadeRoutine(float target)
    {
        while (fadeGroup.alpha != target)
        {
            float step = fadeDuration > 0f ? Time.unscaledDeltaTime / fadeDuration : 1f;
            fadeGroup.alpha = Mathf.MoveTowards(fadeGroup.alpha, target, step);
            yield return null;
        }
        fadeGroup.blocksRaycasts = target > 0f;
    }
}
