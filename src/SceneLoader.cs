/*
 * Shows a loading screen with a progress bar while the coloring_book_landscape scene loads
 * asynchronously; loadNextScene starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour {

    public GameObject loadingScreen;
    public Slider loadingBar;

    public void loadNextScene ()
    {
        StartCoroutine(loadAsynchronously());
    }

    IEnumerator loadAsynchronously ()
    {
        // The load starts before the loading screen is switched on.
        AsyncOperation operation = SceneManager.LoadSceneAsync("coloring_book_landscape");

        loadingScreen.SetActive(true);

        // The bar shows the load's progress each frame until it is done.
        while (!operation.isDone)
        {
            loadingBar.value = operation.progress;
            yield return null;
        }
        loadingScreen.SetActive(false);
    }
}
