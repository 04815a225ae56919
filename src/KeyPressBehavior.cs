/*
 * Each frame it writes to text whether the mouse is moving and which of five fixed keys are held.
 * It shows Winner when Space is held together with all five and the mouse is moving. OnGUI
 * separately logs key presses.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyPressBehavior : MonoBehaviour {

	public bool right;
	public KeyCode[] codes;

	public Text text;

	public float timeToPass;

	// Use this for initialization
	void Start () {
	
	}

	void OnGUI()
	{
		Event e = Event.current;
		// Requiring Input.GetKeyDown as well as a KeyDown event limits the log to the frame in
		// which the key went down.
		if(e.type == EventType.KeyDown && Input.GetKeyDown(e.keyCode))
		{
			Debug.Log ("Down: " + e.keyCode);
			text.text = "Down" + e.keyCode;
		}


	}



	// Update is called once per frame
	void Update () {
	
		int cont = 0;

		if(Input.GetMouseButtonDown(0))
		{
			right = true;
		}

		if(Input.GetMouseButtonUp(0))
		{
			right = false;
		}

		// This overrides both mouse-button checks above, so right ends up true only on frames
		// where the mouse moved.
		if(Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
		{
			right = true;
		}
		else
		{
			right = false;
		}


		text.text = " Ok " + right;
		
		if(Input.GetKey(KeyCode.Alpha1))
		{
			cont++;
			text.text += " 1";
		}

		if(Input.GetKey(KeyCode.W))
		{
			cont++;
			text.text += " W";
		}

		if(Input.GetKey(KeyCode.D))
		{
			cont++;
			text.text += " D";
		}

		if(Input.GetKey(KeyCode.Z))
		{
			cont++;
			text.text += " Z";
		}

		if(Input.GetKey(KeyCode.LeftControl))
		{
			cont++;
			text.text += " LControl";
		}
		

		if(Input.GetKey(KeyCode.Space) && cont == 5 && right)
		{
			text.text = " Winner ";
		}

		// timeToPass changes only once it is already positive; from 0, or after dropping below 0,
		// it is held at 0.
		if(timeToPass > 0 && right)
		{
			timeToPass += Time.deltaTime;

		}
		else if(timeToPass > 0)
		{
			timeToPass -= Time.deltaTime;
		}
		else
		{
			timeToPass = 0;
		}
	}
}
