/*
 * Moves a camera path in stages taken from LockWatcher.currentStage. The camera pauses at fixed
 * fractions of the path until enough locks are active and resumes when the count rises. When the
 * count falls, it plays backwards at five times the speed. Near the start it clears every lock's
 * openingDoor and goes forward again.
 */
using UnityEngine;

public class ProgressionController : MonoBehaviour {

	public CameraPathAnimator animator;
	int stage;
	public LockWatcher watcher;
	public int currentStage;
	public bool regression;
	// Use this for initialization
	void Start () {
		regression = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(animator.percentage > .8f && !regression)
		{
			animator.pathSpeed = 5;
		}


		// The pause points are 0.05, 0.26, 0.44 and 0.63 for stages 0 to 3; with one active lock
		// the camera passes 0.05 but stops after 0.26.
		if(animator.percentage > .05f && watcher.currentStage == 0 && !regression)
		{
			animator.Pause();
		}
		if(animator.percentage > .26f && watcher.currentStage == 1 && !regression)
		{
			animator.Pause();
		}
		if(animator.percentage > .44f && watcher.currentStage == 2 && !regression)
		{
			animator.Pause();
		}
		if(animator.percentage > .63f && watcher.currentStage == 3 && !regression)
		{
			animator.Pause();
		}

		if(!animator.isPlaying)
		{
			if(watcher.currentStage > currentStage)
			{
				currentStage = watcher.currentStage;
				animator.Play();
			}
			else if(watcher.currentStage < currentStage)
			{
				currentStage = watcher.currentStage;
				animator.pathSpeed *= 5;
				regression = true;
				// Indexing element 4 requires at least five locks.
				watcher.locks[4].ending.active = false;
				animator.Reverse();
				animator.Play();
			}
		}

		if(animator.percentage < .01 && regression)
		{
			regression = false;
			foreach(Lock l in watcher.locks)
			{
				l.openingDoor = false;
			}
			animator.Reverse();
			animator.pathSpeed = 10;
		}



	
	}
}
