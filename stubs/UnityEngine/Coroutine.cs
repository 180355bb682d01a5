// Stand-in for the Unity engine (UnityEngine.Coroutine): resumes after null the next frame, after
// WaitForSeconds in scaled time, and after a WWW once it is done.
using System.Collections;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour myOwner;
		IEnumerator myRoutine;
		int myFrame;
		float myResumeTime;
		internal bool myDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			myOwner = owner;
			myRoutine = routine;
		}

		internal bool waiting()
		{
			if (myFrame == Time.frameCount)
			{
				return true;
			}
			if (myRoutine.Current is WaitForSeconds)
			{
				return Time.time < myResumeTime;
			}
			WWW w = myRoutine.Current as WWW;
			return w != null && !w.isDone;
		}

		internal void advance()
		{
			myFrame = Time.frameCount;
			try
			{
				myDone = !myRoutine.MoveNext();
			}
			catch (System.Exception e)
			{
				myDone = true;
				Engine.logError(e);
			}
			WaitForSeconds wait = myDone ? null : myRoutine.Current as WaitForSeconds;
			if (wait != null)
			{
				myResumeTime = Time.time + wait.mySeconds;
			}
		}
	}
}
