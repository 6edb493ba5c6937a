/*
 * Keeps one object alive across scene loads that loads scenes and runs a one-shot callback after
 * the next scene finishes loading. It also logs every scene load, unload and active-scene change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static SceneController instance;
    private UnityAction LoadAction;
    private void Awake()
    {
        // Kept across single-mode loads such as LoadMenuScene, so its event subscriptions and any
        // pending callback survive them.
        DontDestroyOnLoad(gameObject);
        // Set on each Awake, so the most recently awakened instance is the one reachable.
        instance = this;
    }

    void Start ()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        SceneManager.activeSceneChanged += SceneManagerOnActiveSceneChanged;
        SceneManager.sceneUnloaded += SceneManagerOnSceneUnloaded;
    }

    private void SceneManagerOnActiveSceneChanged(Scene previous, Scene scene)
    {
        Debug.Log("Scene changed " + previous.name + " to " + scene.name);
    }

    private void SceneManagerOnSceneUnloaded(Scene scene)
    {
        Debug.Log("Scene unloaded " + scene.name);
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Scene loaded " + scene.name);
        // The callback is copied and cleared before it runs, so it can call LoadLevel itself and
        // the new callback is not wiped afterwards.
        UnityAction action = LoadAction;
        LoadAction = null;
        if (action != null) action();
    }

    public AsyncOperation LoadMenuScene()
    {
        // LoadAction is left in place, so a callback still pending from LoadLevel fires when this
        // menu scene loads.
        return SceneManager.LoadSceneAsync("MenuScene");
    }

    /// <summary>
    /// Only one callback is held: a second LoadLevel before the first scene loads replaces the
    /// first callback. It fires once, on the next sceneLoaded.
    /// </summary>
    public void LoadLevel(string sceneName, UnityAction onLoadAction = null)
    {
        LoadAction = onLoadAction;
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
    }

    public void UnloadLevel(string sceneName)
    {
        SceneManager.UnloadScene(sceneName);
    }
}
