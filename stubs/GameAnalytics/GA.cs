// Stand-in for GameAnalytics: events are queued and printed, nothing is sent anywhere.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using F = GA_ServerFieldTypes.FieldType;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName, float eventValue)
			{
				Queue(eventName, new Hashtable { { GA_ServerFieldTypes.Fields[F.Value], eventValue } });
			}

			public static void NewEvent(string eventName, Vector3 trackPosition)
			{
				Queue(eventName, new Hashtable
				{
					{ GA_ServerFieldTypes.Fields[F.X], trackPosition.x },
					{ GA_ServerFieldTypes.Fields[F.Y], trackPosition.y },
					{ GA_ServerFieldTypes.Fields[F.Z], trackPosition.z }
				});
			}

			static void Queue(string eventName, Hashtable parameters)
			{
				parameters.Add(GA_ServerFieldTypes.Fields[F.EventID], eventName);
				GA_Queue.AddItem(parameters, GA_Submit.CategoryType.GA_Design, false);
			}
		}
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}

public class GA_Submit
{
	public enum CategoryType
	{
		GA_User,
		GA_Design
	}
}

public class GA_ServerFieldTypes
{
	public enum FieldType
	{
		EventID, Value, X, Y, Z,
		Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk,
		InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
	}

	// Each field type's key is its own name in lower case.
	public static Dictionary<FieldType, string> Fields = System.Enum.GetValues<FieldType>().ToDictionary(t => t, t => t.ToString().ToLower());
}

public class GA_Queue
{
	public static List<(Hashtable parameters, GA_Submit.CategoryType type, bool flag)> Items = new List<(Hashtable, GA_Submit.CategoryType, bool)>();

	public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool flag)
	{
		Items.Add((parameters, type, flag));
		Debug.Log("GA: queued " + type + " {" + string.Join(", ", parameters.Keys.Cast<object>().Select(k => k + "=" + parameters[k])) + "}");
	}
}
