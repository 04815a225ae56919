/*
 * One lock in a chain linked through previous and next. Holding its key tecla while the mouse
 * moves charges time toward 3 seconds, but a chained lock charges only while its previous lock is
 * full and still pressed. At 3 it triggers Open once and sets active once the animator reaches
 * DoorIsOpen; the last lock also sets ending.active. Releasing its own key, or the previous lock's
 * key, zeroes time and clears active, and a still mouse drains time unless a next lock has time
 * above 0.
 */
using UnityEngine;

public class Lock : MonoBehaviour {

	public bool active;
	public Lock previous;
	public Lock next;
	public float fill;
	public float time;
	public KeyCode tecla;
	public bool mouseMovement;
	public bool pressed;
	public bool openingDoor;
	public bool animating;

	public Animator animator;

	public Ending ending;

	// Use this for initialization
	void Start () {
		openingDoor = false;
		animator = GetComponent<Animator> ();
		fill = 0;
		time = 0;
		active = false;
	}
	
	public void Open()
	{
		animator.SetTrigger ("Open");
	}

	public void Close()
	{
		animator.SetTrigger ("Close");
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			mouseMovement = true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			mouseMovement = false;
		}

		// Axis movement overrides the button checks above; while the door is opening, a still
		// mouse leaves mouseMovement unchanged instead of clearing it.
		if(Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
		{
			mouseMovement = true;
		}
		else if(!openingDoor)
		{
			mouseMovement = false;
		}

		if(previous != null && Input.GetKey(tecla) )
		{
			pressed = true;
			if(previous.time >= 3 && previous.pressed)
			{
				if(time < 3 && mouseMovement )
				{
					time += Time.deltaTime;
				}
				
				if(time >= 3)
				{
					if(next == null)
					{
						ending.active = true;
					}

					// openingDoor stops Open from firing every frame; ProgressionController clears
					// it after a regression so the door can open again.
					if(!openingDoor)
					{
						Open();
						openingDoor = true;
					}
                    Debug.Log(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DoorIsOpen"));
                    Debug.Log(animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DoorIsOpen"))
                    {
                        active = true;
                    }
				}
			}
		}
		else if(Input.GetKey(tecla) && previous == null)
		{
			pressed = true;
			if(time < 3 && mouseMovement )
			{
				time += Time.deltaTime;
			}
			else if (!mouseMovement && next != null && next.time <= 0)
			{
				if(time > 0)
				{
					time -= Time.deltaTime;
				}
				if(time <= 0)
				{
					active = false;
				}
			}
			
			if(time >= 3)
			{
				if(!openingDoor)
				{
					Open();
					openingDoor = true;
				}
                Debug.Log(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DoorIsOpen"));
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DoorIsOpen"))
                {
                    active = true;
                }
			}	

		}
		else
		{
			pressed = false;
			time = 0;
			active = false;
		}

		// Releasing the previous lock's key cancels this lock's progress even while its own key is
		// still held.
		if(previous != null && !previous.pressed)
		{
			time = 0;
			active = false;
		}

		// With the mouse still, time drains at the frame rate and active clears at 0. This does
		// not happen while the next lock has progress. The first lock drains in its own branch above.
		if(!mouseMovement && next != null && next.time <= 0 && previous != null)
		{
			if(time > 0)
			{
				time -= Time.deltaTime;
			}
			if(time <= 0)
			{
				active = false;
			}
		}
		else if(!mouseMovement && next == null)
		{
			if(time > 0)
			{
				time -= Time.deltaTime;
			}
			if(time <= 0)
			{
				active = false;
			}
		}
	}
}
