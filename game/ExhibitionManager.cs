/*
 * Restarts the game after 200 seconds without mouse movement: Loop records the time of each cursor
 * change, and once that time is 200 seconds old it ends the round and reloads the current scene.
 */
using UnityEngine;

public class ExhibitionManager {
    private Vector3 mausPos;
	float startInaktiv;

	private float restartCounter = 100;
	GameChef chef;

    public ExhibitionManager(GameChef chef)
    {
        this.chef = chef;
    }


    public void Loop()
    {
        if (mausPos != Input.mousePosition)
        {
            mausPos = Input.mousePosition;
            startInaktiv = Time.time;
        }

        if (Time.time > startInaktiv + 200)
        {
            Debug.Log("Exhibition Restart");
            chef.Phases.EndRound();
            Application.LoadLevel(Application.loadedLevel);
        }

    }
}
