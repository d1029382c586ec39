/*
 * Button handler that switches from the title canvas to the warning canvas; no scene is loaded
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ButtonLoadGameScene : MonoBehaviour {
    public RectTransform warningCanvas;
    public RectTransform titleCanvas;

    public void LoadGameScene () {
        warningCanvas.gameObject.SetActive(true);
        titleCanvas.gameObject.SetActive(false);
	}
}
