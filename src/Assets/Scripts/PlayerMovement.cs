using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Moves only while the game is running and not paused. The step is per frame, and
        // ScoreManager raises it as the score climbs.
        if (ScoreManager.GameOver == false && InitializingScript.TimeIsPaused == false)
        {
            transform.Translate(0, ScoreManager.speed, 0);
        }
    }
}
