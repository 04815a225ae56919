using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace obvavan.TeaTime
{
	/// <summary>
	/// A timed queue of steps that runs on its behaviour's coroutine, one step after another.
	/// </summary>
	public class TeaTime
	{
		MonoBehaviour owner;
		List<ttTask> tasks = new List<ttTask>();
		bool running;
		bool repeating;
		bool waiting;
		int generation;

		public TeaTime(MonoBehaviour owner)
		{
			this.owner = owner;
		}

		public TeaTime Add(Action callback)
		{
			return Append(new ttTask { callback = callback });
		}

		public TeaTime Add(float time)
		{
			return Append(new ttTask { yieldInstruction = new WaitForSeconds(time) });
		}

		public TeaTime Loop(float time, Action<ttHandler> callback)
		{
			return Append(new ttTask { isLoop = true, time = time, callbackWithHandler = callback });
		}

		/// <summary>
		/// When the last step ends, the queue starts again from its first.
		/// </summary>
		public TeaTime Repeat()
		{
			repeating = true;
			return this;
		}

		/// <summary>
		/// Stops the queue and drops its steps.
		/// </summary>
		public TeaTime Reset()
		{
			generation++;
			tasks.Clear();
			running = repeating = waiting = false;
			return this;
		}

		/// <summary>
		/// While the queue runs, later Add and Loop calls are ignored.
		/// </summary>
		public TeaTime Wait()
		{
			waiting = true;
			return this;
		}

		TeaTime Append(ttTask task)
		{
			if(running && waiting)
				return this;

			tasks.Add(task);
			if(!running)
			{
				running = true;
				owner.StartCoroutine(Run(generation));
			}
			return this;
		}

		IEnumerator Run(int id)
		{
			// Waits a frame, so the chain that started the queue is built before it runs.
			yield return null;

			for(int i = 0; id == generation; i++)
			{
				if(i == tasks.Count)
				{
					if(!repeating)
						break;
					i = 0;
				}
				ttTask task = tasks[i];

				if(task.callback != null)
					task.callback();

				if(task.yieldInstruction != null)
					yield return task.yieldInstruction;

				if(task.isLoop)
				{
					ttHandler handler = new ttHandler { self = this };
					while(id == generation)
					{
						handler.deltaTime = Time.deltaTime;
						handler.timeSinceStart += Time.deltaTime;
						handler.t = Math.Min(handler.timeSinceStart / task.time, 1);
						task.callbackWithHandler(handler);

						if(handler.yieldsToWait != null)
						{
							foreach(YieldInstruction yi in handler.yieldsToWait)
								yield return yi;
							handler.yieldsToWait = null;
						}
						if(!handler.isActive || handler.timeSinceStart >= task.time)
							break;
						yield return null;
					}
				}
			}

			if(id == generation)
			{
				tasks.Clear();
				running = waiting = false;
			}
		}
	}

	public static class TeaTimeExtensions
	{
		static Dictionary<(MonoBehaviour, string), TeaTime> queues = new Dictionary<(MonoBehaviour, string), TeaTime>();

		/// <summary>
		/// The behaviour's queue of that name, made on first use.
		/// </summary>
		public static TeaTime tt(this MonoBehaviour behaviour, string name)
		{
			TeaTime queue;
			if(!queues.TryGetValue((behaviour, name), out queue))
			{
				queue = new TeaTime(behaviour);
				queues[(behaviour, name)] = queue;
			}
			return queue;
		}
	}
}
