/*
 * Handle passed to a TeaTime loop callback with timing values. Break clears isActive, and WaitFor
 * queues yield instructions, with a float wrapped as WaitForSeconds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace obvavan.TeaTime
{
	public class ttHandler
	{
		public bool isActive = true;
		public TeaTime self;
		public float t;
		public float deltaTime;
		public float timeSinceStart;
		
		public List<UnityEngine.YieldInstruction> yieldsToWait;
		
		public void Break()
		{
			isActive = false;
		}
		
		public void WaitFor( UnityEngine.YieldInstruction yi )
		{
			// Created lazily, so yieldsToWait stays null until the first WaitFor.
			if(yieldsToWait == null)
				yieldsToWait = new List<YieldInstruction>();
			
			yieldsToWait.Add(yi);
		}
		
		public void WaitFor(float time)
		{
			WaitFor(new WaitForSeconds(time));
		}
	}
}
