/*
 * Shows one Lock's charge as a row of objects, revealing more fillObjects as the lock's time rises
 * toward 3, and shows letra only while that lock is pressed.
 */
using UnityEngine;

public class FillingBehavior : MonoBehaviour {

	public float timeToLoad;
	public GameObject[] fillObjects;
	public GameObject letra;
	public int currentIndex;
	public float timePassed;
	public float timeToLoadEachObject;
	public Lock currentClock;

	// Use this for initialization
	void Start () {
		currentIndex = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (currentIndex < fillObjects.Length)
		{
			// Maps time 0..3 onto the array: with 9 objects and time 1.5, 1.5*9/3 = 4, so objects
			// 0-3 show; once the index reaches Length, refreshing stops until release resets it.
			currentIndex = (int)(currentClock.time * fillObjects.Length / 3);

			for(int i = 0; i < currentIndex; i++)
			{
				fillObjects[i].SetActive(true);
			}

			for(int i = currentIndex; i < fillObjects.Length; i++)
			{
				fillObjects[i].SetActive(false);
			}
		}


		if(currentClock.pressed)
		{
			letra.SetActive(true);
		}
		else {
			letra.SetActive(false);
			currentIndex = 0;
			
			for(int i = 0; i < fillObjects.Length; i++)
			{
				fillObjects[i].SetActive(false);
			}
		}

	
	}
}
