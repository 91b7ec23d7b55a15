/*
 * Loads a scene while filling a progress bar. The target is the scene named by the static
 * NextLoadingScene, or the tutorial scene while PrefabController reports the tutorial unfinished.
 */
using System;
using UnityEngine;
using System.Collections;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Singlethone;
    public Image ImageProgressBar;
    public Text TextViewVersion;
    [Header("Loading scene settings")]
    public string LoadingScene = "MainMenu";
    public static string NextLoadingScene = "MainMenu";

    public void Awake()
    {
        if (Singlethone == null)
        {
            Singlethone = this;
        }
        else if (!Singlethone.Equals(this))
        {
            // Destroy(this) removes only this duplicate component, leaving its GameObject in
            // place.
            Destroy(this);
        }
    }

    void Start () 
    {
        // NextLoadingScene overrides the inspector value.
        LoadingScene = NextLoadingScene;
        if (!PrefabController.GetTutorialCompleate())
        {
            LoadingScene = "TutorialBase";
        }
        StartCoroutine(LoadALevel(LoadingScene));
        TextViewVersion.text = "" + CONSTANTS.GET_VERSION();
    }

    private float fakeLoad = 0.2f;
    private int fakeIteration = 10;
    private AsyncOperation async;
    /// <summary>
    /// The bar first rises in 10 steps of 0.02 to reach 0.2. During loading, each pass then adds
    /// another 0.02 plus the load's current progress.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        for (int i = 0; i < fakeIteration; i++)
        {
            yield return new WaitForSeconds(0.01f);
            ImageProgressBar.fillAmount += fakeLoad / fakeIteration;
        }
        async = Application.LoadLevelAsync(levelName);
        var current = fakeLoad;
        while (!async.isDone)
        {
            yield return new WaitForSeconds(0.05f);
            current += (fakeLoad / fakeIteration);
            ImageProgressBar.fillAmount = current + (async.progress);
            yield return null;
        }
        yield return async;
    }
}
