/*
 * Builds the field table for a new-user analytics event and queues it. All three public overloads
 * forward to CreateNewUser and pass null for any value they don't take. Each supplied value is
 * stored under its server field name from GA_ServerFieldTypes.Fields. Null values, Gender.Unknown
 * and a birth year of 0 are left out of the table. If nothing is left, the event is not queued and
 * only a warning is logged.
 */
using System.Collections.Generic;
using System.Collections;

public class GA_User
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
	/// <summary>
	/// Sends only the profile values, so every device, install and account field is omitted.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		//Create the user with these values only, set everything else to null
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}

	/// <summary>
	/// Sends the device fields and the Android advertising ID, but passes null for every
	/// install-attribution field and the Facebook ID.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
	{
		//Create the user with the passed values
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}

	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		//Create the user with the passed values
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
	}

	/// <summary>
	/// Each non-null argument adds exactly one entry, so the table holds anywhere from zero to
	/// eighteen entries.
	/// </summary>
	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		//Add all values that have been passed to the newUser parameters hash, used for a new user
		Hashtable newUser_Params = new Hashtable();

		// Male and Female are stored as the chars 'M' and 'F', not as strings. Unknown adds no
		// gender entry at all.
		if (gender == GA_User.Gender.Male)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		}
		else if (gender == GA_User.Gender.Female)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		}

		// A birth year of 0 counts as missing, just like null. A year of 1990 is sent as the
		// string "1990".
		if (birth_year != null && birth_year != 0)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}

		// Unlike the birth year, a friend count of 0 is still sent, as "0".
		if (friend_count != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}

		if (ios_id != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
		}

		if (android_id != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
		}

		if (platform != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
		}

		if (device != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
		}

		if (os != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
		}

		if (osVersion != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
		}

		if (sdk != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
		}

		if (installPublisher != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
		}

		if (installSite != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
		}

		if (installCampaign != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
		}

		if (installAdgroup != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
		}

		if (installAd != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
		}

		if (installKeyword != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
		}

		if (facebookID != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		}

		if (android_adID != null)
		{
			newUser_Params.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		}

		// For example, NewUser(Gender.Unknown, null, null) fills no entries, so it only logs this
		// warning and adds nothing to the queue.
		if (newUser_Params.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
		}
		else
		{
			//Send item to the Event Queue
			GA_Queue.AddItem(newUser_Params, GA_Submit.CategoryType.GA_User, false);
		}
	}
}
