using UnityEngine;
using UnityEngine.UI;
public class FollowScript : MonoBehaviour {
	public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only z follows the player. x and y keep their start values.
		transform.position = new Vector3(
			transform.position.x,
			transform.position.y,
			player.transform.position.z);
	}
}
