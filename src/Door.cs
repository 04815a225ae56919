using UnityEngine;

/// <summary>
/// O and P open and close this door straight from the keyboard, with no check on any lock.
/// </summary>
public class Door : MonoBehaviour {
	public Animator animator;

	// Use this for initialization
	void Start () {

		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.O))
		{
			Open();
		}

        if(Input.GetKeyDown(KeyCode.P))
        {
            Close();
        }
	}

	public void Open()
	{
		animator.SetTrigger ("Open");
	}

	public void Close()
	{
		animator.SetTrigger ("Close");
	}
}
