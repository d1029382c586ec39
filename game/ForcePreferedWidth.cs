using UnityEngine;
using UnityEngine.UI;

public class ForcePreferedWidth : MonoBehaviour {

    LayoutElement layoutElement;
    RectTransform targetWidth;
	// Use this for initialization
	void Start () {
        layoutElement = GetComponent<LayoutElement>();
        targetWidth = transform.parent.parent.GetComponent<RectTransform>();

    }
	
	// Update is called once per frame
	void Update () {
        // Half the screen width in pixels, e.g. 960 on a 1920 display, set every frame so it
        // follows resizes.
        layoutElement.minWidth = (Camera.main.pixelWidth/2);
	}
}
