/*
 * Registers a prepare step that shows the FPSMode page and reports success by returning true.
 */
using UnityEngine;
using Horror.Page;
using PrisaRia.Util;

namespace Horror.Accessory
{
	public class HorrorContentManager : PrisaRia.Component.ContentManagerBase
	{
		public override void Prepare ()
		{
			this.prepareDelegate += delegate
			{
			     this.ShowPage<FPSMode>();

				return true;
			};
		}
	}
}
