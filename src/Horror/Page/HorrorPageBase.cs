using UnityEngine;
using PrisaRia ;
using PrisaRia.Util ;
using PrisaRia.Component ;

namespace Horror.Page
{
	/// <summary>
	/// Shared base for the Horror pages, adding nothing to PrisaRia's Page.
	/// </summary>
	public class HorrorPageBase : PrisaRia.Component.Page
	{
	}
}
