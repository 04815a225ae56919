// A small working replacement for CameraPathAnimator, a component of an outside Unity asset that
// can't be had here: it moves percentage along a path of pathLength at pathSpeed while it plays.
using System;
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour {

	public float percentage;
	public float pathSpeed;
	public float pathLength;
	public bool isPlaying;
	int direction = 1;

	void Start () {
		percentage = 0;
		Play ();
	}

	void Update () {
		if(isPlaying)
		{
			percentage = Math.Clamp(percentage + direction * pathSpeed * Time.deltaTime / pathLength, 0, 1);
		}
	}

	public void Play()
	{
		isPlaying = true;
	}

	public void Pause()
	{
		isPlaying = false;
	}

	public void Reverse()
	{
		direction = -direction;
	}
}
