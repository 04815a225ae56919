using UnityEngine;

public class LockWatcher : MonoBehaviour {

	public int currentStage;
	public Lock[] locks;
	public Door[] doors;
	public KeyPressBehavior timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Counts only the leading run of active locks, so an active lock after an inactive one is
		// ignored.
		currentStage = 0;
		for(int i = 0; i < locks.Length; i++)
		{
			if(locks[i].active)
			{
				currentStage++;
			}
			else
			{
				break;
			}
		}
	}
}
