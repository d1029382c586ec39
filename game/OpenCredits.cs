/*
 * Button handler that hides the title canvas and shows the credits canvas in its place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class OpenCredits : MonoBehaviour {
    public RectTransform creditsCanvas;
    public RectTransform titleCanvas;

    public void OpenCreditsMenu () {
        titleCanvas.gameObject.SetActive(false);
        creditsCanvas.gameObject.SetActive(true);
	}
}
