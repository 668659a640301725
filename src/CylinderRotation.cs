/*
 * Turns the object around its Y axis left or right each frame, with direction kept in the shared
 * ScoreManager left and right flags so keyboard and on-screen buttons steer the same state.
 * Rotation is ScoreManager.RotateSpeed degrees per frame, not scaled by Time.deltaTime, and stops
 * while the game is over or InitializingScript.TimeIsPaused is set.
 */
using UnityEngine;

public class CylinderRotation : MonoBehaviour {
	public GameObject ball;
	public GameObject spawner;
	public AnimationClip leftRotate;
	public AnimationClip rightRotate;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

			if (Input.GetKeyDown(KeyCode.LeftArrow)&&!InitializingScript.TimeIsPaused)
		{
			ScoreManager.left=true;
			ScoreManager.right=false;
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)&&!InitializingScript.TimeIsPaused)
		{
			ScoreManager.left=false;
			ScoreManager.right=true;
		}
		if (ScoreManager.right && !ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
		{
			transform.Rotate(0, 
			                 ScoreManager.RotateSpeed,
			                 0);
		}
		if (ScoreManager.left && !ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
		{
			transform.Rotate(0, 
			                 -ScoreManager.RotateSpeed,
			                 0);
		}
	
	}
	/// <summary>
	/// Turns one step at once, plays the ball's lean animation and sets the flags so Update keeps
	/// turning the same way.
	/// </summary>
	public void goLeft(){
		if (!ScoreManager.GameOver && !InitializingScript.TimeIsPaused) {					
							transform.Rotate (0, 
			                 -ScoreManager.RotateSpeed, 
			                 0);
			ball.GetComponent<Animation> ().clip = leftRotate;
			ball.GetComponent<Animation> ().Play ();
			ScoreManager.left = true;
			ScoreManager.right = false;
				}
	}
	public void goRight(){
		if (!ScoreManager.GameOver && !InitializingScript.TimeIsPaused) {					
			transform.Rotate (0, 
			                 ScoreManager.RotateSpeed,
			                 0);
			ball.GetComponent<Animation> ().clip = rightRotate;
			ball.GetComponent<Animation> ().Play ();
						
			ScoreManager.left = false;
			ScoreManager.right = true;
				}
	}
}
