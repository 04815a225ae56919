/*
 * Holds inspector-set data only, a flag, a key list and a Text, and its Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class KeyDetector : MonoBehaviour {

	public bool right;
	public List<KeyCode> codes;
	public Text text;
	// Use this for initialization
	void Start () {
		
	}
}
