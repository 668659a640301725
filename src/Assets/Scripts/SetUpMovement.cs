using UnityEngine;

public class SetUpMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The starting downward velocity of 1 unit per second is applied only if the game is not
        // over when this object starts.
        if(ScoreManager.GameOver==  false)
            GetComponent<Rigidbody>().velocity = new Vector3(0, -1, 0);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
