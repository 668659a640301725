using UnityEngine;

public class CoinRotation : MonoBehaviour {
	/// <summary>
	/// Degrees per second around X, scaled by deltaTime, so about 2.8 turns a second at any frame
	/// rate.
	/// </summary>
	float rotSpeed=1000; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rotSpeed * Time.deltaTime, 0.0f, 0.0f);
	}
}
