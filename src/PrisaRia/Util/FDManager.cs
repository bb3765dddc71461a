using UnityEngine;
using System.Collections.Generic;

namespace PrisaRia.Util
{
	/// <summary>
	/// Tables read from tab-separated text assets under Resources/FD: a header row of column names,
	/// then one row per key in the first column.
	/// </summary>
	public class FDManager
	{
		public class FD
		{
			public string _string;
		}

		private static FDManager _instance;
		public static FDManager instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new FDManager();
				}
				return _instance;
			}
		}

		protected FDManager()
		{}

		// Cells of each table, keyed by row key and column name joined with a tab.
		private Dictionary<string, Dictionary<string, FD>> tables = new Dictionary<string, Dictionary<string, FD>>();

		public void LoadFD(string name)
		{
			if(tables.ContainsKey(name))
			{
				return;
			}
			var lines = ((TextAsset)Resources.Load("FD/" + name)).text.Split('\n');
			var columns = lines[0].TrimEnd('\r').Split('\t');
			var table = new Dictionary<string, FD>();
			for(int i = 1; i < lines.Length; i++)
			{
				var cells = lines[i].TrimEnd('\r').Split('\t');
				for(int j = 1; j < cells.Length; j++)
				{
					table[cells[0] + "\t" + columns[j]] = new FD{ _string = cells[j] };
				}
			}
			tables[name] = table;
		}

		public FD GetFDByKeys(string name, string key, string column)
		{
			return tables[name][key + "\t" + column];
		}
	}
}
