/*
 * Helper components for tests of the PrisaRia page and base classes. Steps writes each prepare
 * step, its Perform call and the end of scene into a static log. Other is an empty page. Probe
 * records each gesture message it receives by name.
 */
using System.Collections;
using System.Collections.Generic;

namespace Horror.Tests
{
	public class Steps : PrisaRia.Component.Page
	{
		/// <summary>
		/// Static and shared by all Steps instances; nothing in this class ever clears it.
		/// </summary>
		public static List<string> Log = new List<string>();
		int polls;

		public override void Prepare()
		{
			prepareDelegate += () => Note("a", true);
			// Step b returns false on its first two calls and true from the third, logging b each
			// time.
			prepareDelegate += () => Note("b", ++polls > 2);
			onEndOfSceneDelegate += () => Log.Add("end");
		}

		bool Note(string step, bool done)
		{
			Log.Add(step);
			return done;
		}

		public override IEnumerator Perform()
		{
			Log.Add("perform");
			yield break;
		}
	}

	public class Other : PrisaRia.Component.Page
	{
	}

	public class Probe : PrisaRia.Component.Base
	{
		public List<object> Heard = new List<object>();
		public void Hear(object o) { Heard.Add(o); }
		/// <summary>
		/// These handlers are private and reached only by message name; each logs its own name.
		/// </summary>
		void DidTap(object o) { Heard.Add("DidTap"); }
		void DidSingleTap(object o) { Heard.Add("DidSingleTap"); }
		void DidDoubleTap(object o) { Heard.Add("DidDoubleTap"); }
		void DidDrag(object o) { Heard.Add("DidDrag"); }
		void DidLongPress(object o) { Heard.Add("DidLongPress"); }
		void DidSwipe(object o) { Heard.Add("DidSwipe"); }
		void DidPinch(object o) { Heard.Add("DidPinch"); }
		void DidTwist(object o) { Heard.Add("DidTwist"); }
		void DidFingerDown(object o) { Heard.Add("DidFingerDown"); }
		void DidFingerUp(object o) { Heard.Add("DidFingerUp"); }
		void DidFingerHover(object o) { Heard.Add("DidFingerHover"); }
		void DidFingerMove(object o) { Heard.Add("DidFingerMove"); }
		void DidFingerStationary(object o) { Heard.Add("DidFingerStationary"); }
		void Ping() { Heard.Add("Ping"); }
	}
}
