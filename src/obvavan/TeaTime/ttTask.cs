/*
 * Plain data for one TeaTime step: a time, a yield instruction or a callback, flagged as a loop or
 * not.
 */
using UnityEngine;
using System;

namespace obvavan.TeaTime
{
	public class ttTask
	{
		public bool isLoop;
		public float time;
		public UnityEngine.YieldInstruction yieldInstruction;
		public Action callback;
		public Action<ttHandler> callbackWithHandler;
	}
}
