/*
 * Lazily creates one StorageBase on first Instance access; the protected constructor keeps outside
 * code from creating others.
 */
using UnityEngine;

namespace PrisaRia.Util
{
	public class StorageBase
	{
		protected static StorageBase _instance;
		protected StorageBase()
		{}
		
		public static StorageBase Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new StorageBase();
				}
				return _instance;
			}
		}

		public void InitStorage()
		{
		}
	}
}
