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
        // The loading screen is shown after the load has begun.
        AsyncOperation operation = SceneManager.LoadSceneAsync("coloring_book_landscape");

        loadingScreen.SetActive(true);

        // Checked once, right after starting, so the overlay stays up until the new scene replaces
        // this one.
        if (operation.isDone)
            loadingScreen.SetActive(false);

        yield return null;
    }
}
