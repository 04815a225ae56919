/*
 * Ends the game once something else sets active: while active, mouse movement shows the accepting
 * object, and holding Space during movement sets complete, hides the animator object and shows the
 * message.
 */
using UnityEngine;

public class Ending : MonoBehaviour {

	public LockWatcher watcher;
	public GameObject animator;
	public bool mouseMovement;
	public bool complete;
	public bool active;
	public GameObject accepting;
	public GameObject message;

	// Use this for initialization
	void Start () {
		message.SetActive (false);
		mouseMovement = true;
		accepting.SetActive (false);
		complete = false; 
		active = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed from this frame's mouse axes alone, so the value set in Start is replaced on
		// the first Update.
		if(Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
		{
			mouseMovement = true;
		}
		else
		{
			mouseMovement = false;
		}

		if(active && mouseMovement && Input.GetKey(KeyCode.Space))
		{
			complete = true;
			animator.SetActive (false);
			message.SetActive(true);
		}

		if(active && mouseMovement)
		{
			accepting.SetActive(true);
		}
		else if(active && !mouseMovement)
		{
			accepting.SetActive(false);
		}


	}
}
