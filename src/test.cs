using UnityEngine;

using UnityEngine.UI;

public class test : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Shows the first entry of Globals.loadedImages, so that list needs at least one sprite
        // before this Start runs.
        GetComponent<Image>().sprite = Globals.loadedImages[0];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
