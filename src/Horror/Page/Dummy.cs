/*
 * Defines a page that does nothing: its prepare step reports success and Perform finishes after
 * one yield.
 */
using System.Collections;
using System.Collections.Generic;
using PrisaRia;
using PrisaRia.Component;
using PrisaRia.Pool;
using PrisaRia.Menu;
using PrisaRia.Util;

namespace Horror.Page
{
	public class Dummy : HorrorPageBase
	{
		static Base.PrepareDelegate cs =
			delegate( ) { return true; };
		
		public Dummy()
		{
		}
		
		public override void Prepare()
		{
			// Adds a prepare step that always returns true, so it never holds up preparation.
			prepareDelegate += delegate( ) { return true; };
		}
		
		public override IEnumerator Perform()
		{
			yield return 0;
		}
	}
}
