// Startscreen: title, warning and credits canvases with the menu buttons wired to their handlers.
using UnityEngine;
using UnityEngine.UI;

public static class TitleScene
{
	public static void Build()
	{
		SceneKit.Obj("Startscreen").AddComponent<Startscreen>();
		RectTransform title = Canvas("TitleCanvas", "Title");
		RectTransform warning = Canvas("WarningCanvas", "Warning");
		RectTransform credits = Canvas("CreditsCanvas", "Credits");

		// SceneKit.Button is given no click action here, so each handler is added once its
		// component exists and is wired to that instance.
		ButtonLoadGameScene play = SceneKit.Button("Play", title).gameObject.AddComponent<ButtonLoadGameScene>();
		play.warningCanvas = warning;
		play.titleCanvas = title;
		play.GetComponent<Button>().onClick.AddListener(play.LoadGameScene);

		OpenCredits open = SceneKit.Button("Credits", title).gameObject.AddComponent<OpenCredits>();
		open.creditsCanvas = credits;
		open.titleCanvas = title;
		open.GetComponent<Button>().onClick.AddListener(open.OpenCreditsMenu);

		// Both the credits and the warning screen lead back to the title.
		foreach (RectTransform canvas in new RectTransform[] { credits, warning })
		{
			// Each Back button gets references to all three canvases, so the same handler works
			// from both screens.
			BackToTitleScreenButton back = SceneKit.Button("Back", canvas).gameObject.AddComponent<BackToTitleScreenButton>();
			back.creditsCanvas = credits;
			back.titleCanvas = title;
			back.warningCanvas = warning;
			back.GetComponent<Button>().onClick.AddListener(back.BackToTitle);
		}
		// Hidden only at the end, after every button is built; the title canvas stays the one
		// visible screen.
		warning.gameObject.SetActive(false);
		credits.gameObject.SetActive(false);
	}

	static RectTransform Canvas(string name, string text)
	{
		// The canvases sit at the scene root, and adding a Canvas gives the object a
		// RectTransform, which is what is returned.
		RectTransform canvas = SceneKit.Add<Canvas>(name).GetComponent<RectTransform>();
		SceneKit.Add<Text>(name + "Text", canvas).text = text;
		return canvas;
	}
}
