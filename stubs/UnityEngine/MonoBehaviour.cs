// Stand-in for the Unity engine's MonoBehaviour and its coroutine types (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs to the first yield now; the frame loop resumes it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return EngineHost.StartRoutine(this, routine, methodName);
		}

		// Stops the coroutines of this script started by that method name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost.routines)
				if ((object)c.owner == this && c.methodName == methodName) c.done = true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done;
		// What it last yielded, and the earliest frame and game time it may go on.
		internal object waitFor;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
