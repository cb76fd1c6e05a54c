/*
 * Static helpers that build a Facebook picture path and turn MiniJSON-parsed Graph responses into
 * string dictionaries: a profile's first name, and friends' IDs mapped to first names.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Helper Class for the Facebook Plugin
/// </summary>
public class FaceBookHelper : ScriptableObject
{
	public static string GetPictureURL( string facebookID, int? width = null, int? height = null, string type = null )
	{
		string url = string.Format( "/{0}/picture", facebookID );
		
		// Each optional argument adds one parameter: ID "123" with width 50 and type "square"
		// gives "/123/picture?g&width=50&type=square".
		string query = width != null ? "&width=" + width.ToString() : "";
		query += height != null ? "&height=" + height.ToString() : "";
		query += type != null ? "&type=" + type : "";
		if( query != "" )
			url = url + "?g" + query;
		
		return url;
	}
	
	public static Dictionary<string,string> DeserializeJSONProfile( string response )
	{
        
		var responseObject = Facebook.MiniJSON.Json.Deserialize( response ) as Dictionary<string,object>;
		object nameH;
		var profile = new Dictionary<string, string>();
		// Only first_name is copied, and a response without it yields an empty dictionary.
		if( responseObject.TryGetValue("first_name", out nameH) )
			profile["first_name"] = (string)nameH;

		return profile;
	}
	
	public static Dictionary<string,string> DeserializeJSONFriends( string response )
	{
		var responseObject = (Dictionary<string,object>)Facebook.MiniJSON.Json.Deserialize( response );
		object dataH;
		var dataList = new List<object>();
		// Without a "friends" key the loop sees an empty list, and an empty dictionary is
		// returned.
		if( responseObject.TryGetValue("friends", out dataH) )
			dataList = (List<object>)((Dictionary<string,object>)dataH)["data"];
		var friends = new Dictionary<string,string>();
        string userID = string.Empty;
        string first_name = string.Empty;
		for( int i = 0; i < dataList.Count; i++ )
		{
			responseObject = (Dictionary<string,object>)dataList[i];
            userID = (string)responseObject["id"];
            first_name = (string)responseObject["first_name"];
			
			// Add throws if the same id appears twice.
			friends.Add( userID, first_name);
		}
		return friends;
	}
}
