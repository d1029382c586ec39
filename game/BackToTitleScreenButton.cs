/*
 * Button handler that returns to the title menu by showing the title canvas and hiding the credits
 * and warning canvases.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class BackToTitleScreenButton : MonoBehaviour {
	public RectTransform creditsCanvas;
    public RectTransform titleCanvas;
    public RectTransform warningCanvas;

    public void BackToTitle () {
        creditsCanvas.gameObject.SetActive(false);
        titleCanvas.gameObject.SetActive(true);
        warningCanvas.gameObject.SetActive(false);
	}
}
