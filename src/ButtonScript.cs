using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Each start resets the brush to 1, so the label always opens on "RED".
        Globals.brush = 1;
        transform.GetChild(0).GetComponent<Text>().text = (Globals.brush == 1) ? "RED" : "PATTERN";
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void changeBrush ()
    {
        // Toggles between 1 and 0; any other value becomes 1.
        Globals.brush = (Globals.brush == 1) ? 0 : 1;
        transform.GetChild(0).GetComponent<Text>().text = (Globals.brush == 1) ? "RED" : "PATTERN";
    }
}
