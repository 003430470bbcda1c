using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AllGamesInfo
{
	public List<GameInfo> gameInfo;//This variable name must be the same as the one in the json
}

[System.Serializable]
public class GameInfo {
	/// <summary>
	/// Compared with the stored AdvertismentVersion; a different value makes every slot download
	/// again.
	/// </summary>
	public int version;
	public string appId;
	public string appIconUrl;
	public string appFGUrl;
	public string appUrl;

	/// <summary>
	/// appIds of the games promoted in slots 1-3.
	/// </summary>
	public string ad1;
	public string ad2;
	public string ad3;
}
