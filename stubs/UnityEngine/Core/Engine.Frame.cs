// Part of the engine stand-in, not an engine class: the frame loop and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs one frame: Start, FixedUpdate, the mouse on objects, Update, coroutines, LateUpdate, OnGUI, then the end of the frame.</summary>
		public static void Frame()
		{
			RunStarts();
			Network.Poll();
			// FixedUpdate runs exactly once a frame here, as time moves a fixed 0.02 seconds.
			// Unity runs it zero or more times a frame to keep up with real time.
			Phase("FixedUpdate");
			Network.Serialize();
			Picking.Step();
			Phase("Update");
			RunCoroutines();
			Animation.Step();
			Phase("LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour b in LiveBehaviours().ToArray())
				if (b.started && b.isOn && !b.destroyed && b.go.live && Messages.Has(b, "OnGUI"))
				{
					GUI.BeginScript();
					// OnGUI is called once a frame here; Unity calls it several times a frame, for
					// layout, for each input event and for repaint.
					Messages.Invoke(b, "OnGUI");
				}
			GUI.EndPass();
			RunDestroys();
			Input.EndFrame();
			Time.now += FrameStep;
			Time.frameCount++;
			if (pendingLevel != null)
				LoadScene(pendingLevel);
		}

		/// <summary>Runs frames one after another.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++)
				Frame();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in LiveBehaviours().ToArray())
					if (!b.started && b.isOn && !b.destroyed && b.go.live)
					{
						b.started = true;
						any = true;
						Messages.Invoke(b, "Start");
					}
			}
		}

		static void Phase(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours().ToArray())
				if (b.started && b.isOn && !b.destroyed && b.go.live && Messages.Has(b, message))
					Messages.Invoke(b, message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				routines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			co.waitFor = current as Coroutine;
			WaitForSeconds wait = current as WaitForSeconds;
			co.resumeTime = wait != null ? Time.now + wait.seconds : 0;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.lastFrame == Time.frameCount)
					continue;
				if (co.owner.destroyed || !co.owner.go.live)
				{
					co.done = true;
					routines.Remove(co);
					continue;
				}
				if (co.waitFor != null && !co.waitFor.done)
					continue;
				if (Time.now < co.resumeTime)
					continue;
				Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in routines.ToArray())
				if (co.owner == (object)owner)
				{
					co.done = true;
					routines.Remove(co);
				}
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in routines.ToArray())
				if (co.owner.go == go)
				{
					co.done = true;
					routines.Remove(co);
				}
		}
	}
}
