/*
 * Defines a page whose prepare step caches the CharacterController under the main camera and runs
 * the joystick setup. Its Perform finishes after one yield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrisaRia;
using PrisaRia.Component;
using PrisaRia.Pool;
using PrisaRia.Menu;
using PrisaRia.Util;

namespace Horror.Page
{
	public class FPSMode : HorrorPageBase
	{
		private CharacterController ctrl ;
		
		public FPSMode ()
        	{
        	}
	        public override void Prepare()
		{
			// The step returns true after setup, so the page counts as prepared once the
			// references are cached.
			prepareDelegate +=
				delegate( )
				{
					InitializeGameObjects();
					InitializeJoyStick();
					return true;
				};
		}
		void InitializeGameObjects()
		{
			ctrl = Base.FindMainCamera().GetComponentInChildren<CharacterController>();
		}
		
		void InitializeJoyStick()
		{
		}
		
		public override IEnumerator Perform()
		{
			yield return 0;
		}
	}
}
