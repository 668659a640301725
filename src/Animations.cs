/*
 * Drives a sliding panel between seven positions: each public method plays the shared slide sound,
 * then swaps the Animation component's clip to the one for that step and plays it, and MainMenu
 * plays the same sound before loading scene 8. Moves exist only between neighbouring positions, in
 * both directions, so going from 1 to 3 takes two calls. The object must carry both an AudioSource
 * and an Animation component, looked up again on every call.
 */
using UnityEngine;

public class Animations : MonoBehaviour {
	/// <summary>
	/// Clips are named by start and end position; each forward clip has a matching reverse, for
	/// twelve in all across seven positions.
	/// </summary>
	public AnimationClip Slider1to2;
	public AnimationClip Slider2to1;
	public AnimationClip Slider2to3;
	public AnimationClip Slider3to2;
	public AnimationClip Slider3to4;
	public AnimationClip Slider4to3;
	public AnimationClip Slider4to5;
	public AnimationClip Slider5to4;
	public AnimationClip Slider5to6;
	public AnimationClip Slider6to5;
	public AnimationClip Slider6to7;
	public AnimationClip Slider7to6;
	/// <summary>
	/// Played by every method below, including MainMenu, so all moves sound the same.
	/// </summary>
	public AudioClip Slide;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Assigning the clip and then calling Play with no argument plays the newly assigned clip,
	/// replacing whatever slide was running.
	/// </summary>
	public void Animation1to2(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider1to2;
		GetComponent<Animation>().Play();
	}
	public void Animation2to1(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider2to1;
		GetComponent<Animation>().Play();
	}
	public void Animation2to3(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider2to3;
		GetComponent<Animation>().Play();
	}
	public void Animation3to2(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider3to2;
		GetComponent<Animation>().Play();
	}
	public void Animation3to4(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider3to4;
		GetComponent<Animation>().Play();
	}
	public void Animation4to3(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider4to3;
		GetComponent<Animation>().Play();
	}
	public void Animation4to5(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider4to5;
		GetComponent<Animation>().Play();
	}
	public void Animation5to4(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider5to4;
		GetComponent<Animation>().Play();
	}
	public void Animation5to6(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider5to6;
		GetComponent<Animation>().Play();
	}
	public void Animation6to5(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider6to5;
		GetComponent<Animation>().Play();
	}
	public void Animation6to7(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider6to7;
		GetComponent<Animation>().Play();
	}
	public void Animation7to6(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		GetComponent<Animation>().clip=Slider7to6;
		GetComponent<Animation>().Play();
	}
	public void MainMenu(){
		GetComponent<AudioSource>().clip=Slide;
		GetComponent<AudioSource>().Play();
		// The scene is chosen by build index, so reordering the build settings changes where this
		// leads.
		Application.LoadLevel(8);
	}
}
