/*
 * Downloads a per-platform JSON list of games and finds the entry for this app's identifier. When
 * that entry's version differs from the one saved in PlayerPrefs, it caches the icons, feature
 * graphics and store URLs of the up to three games the entry lists. Awake picks the URL, Start
 * launches LoadFile, and LoadFile hands off to UpdateGameInfoForUsing, which starts one download
 * coroutine per image. Results go to files in persistentDataPath and to PlayerPrefs keys that
 * MoreGames and CrossPromotion read later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


public class CheckForUpdate : MonoBehaviour
{
	private string file;
	private AllGamesInfo allGamesInfo = new AllGamesInfo();
	private GameInfo gameInfoToUse = new GameInfo();

	void Awake()
	{
		// On a platform that matches none of these checks, file stays null and Start passes null
		// to LoadFile.
		if (Application.platform == RuntimePlatform.WindowsEditor){
			file = "http://localhost/melralio/melralio-android-ads.txt";
		}


		if (Application.platform == RuntimePlatform.Android)
		{
			file = "https://promo.example/melralio/melralio-android-ads.txt";
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
			file = "https://promo.example/melralio/melralio-ios-ads.txt";
		}
	}



	// Use this for initialization
	public void Start ()
	{
		StartCoroutine (LoadFile (file));
	}

	IEnumerator LoadFile (string url)
	{
		WWW www = new WWW (url);
		yield return www;

		if (string.IsNullOrEmpty (www.error)) {
			// The catch also covers exceptions thrown inside UpdateGameInfoForUsing, which are
			// logged with the same format warning.
			try {
				allGamesInfo = JsonUtility.FromJson<AllGamesInfo>(www.text);
				Debug.Log (allGamesInfo);

				UpdateGameInfoForUsing ();
			} catch {
				Debug.LogWarning ("File was not in correct format");
			}
		} else {
			Debug.LogWarning ("Could not download config file " + www.error);
		}
		www.Dispose ();
	}

	public void UpdateGameInfoForUsing(){
		string bundleIdentifier = Application.identifier;

		// If several entries share the identifier, the last one wins; if none does, gameInfoToUse
		// keeps its defaults, with version 0.
		foreach (GameInfo gameInfo in allGamesInfo.gameInfo) {
			if (bundleIdentifier == gameInfo.appId) {
				gameInfoToUse.version = gameInfo.version;
				gameInfoToUse.appId = gameInfo.appId;
				gameInfoToUse.appIconUrl = gameInfo.appIconUrl;
				gameInfoToUse.appFGUrl = gameInfo.appFGUrl;
				gameInfoToUse.appUrl = gameInfo.appUrl;
				gameInfoToUse.ad1 = gameInfo.ad1;
				gameInfoToUse.ad2 = gameInfo.ad2;
				gameInfoToUse.ad3 = gameInfo.ad3;
			}
		}

		// With no match, version 0 equals the default of 0, so nothing downloads. Example: a saved
		// 3 and a remote 4 stores 4 and refetches. The version is saved before the downloads
		// finish, so a failed download is not retried until the version changes.
		if (PlayerPrefs.GetInt ("AdvertismentVersion", 0) != gameInfoToUse.version) {
			PlayerPrefs.SetInt ("AdvertismentVersion", gameInfoToUse.version);
			foreach (GameInfo gameInfo in allGamesInfo.gameInfo) {



				// Slot numbers 1 to 3 map to icon_N.png, FG_N.jpg and GameAdAppUrl_N, the names
				// that MoreGames and CrossPromotion load.
				if (gameInfoToUse.ad1 == gameInfo.appId) {
					PlayerPrefs.SetString ("GameAdAppUrl_1", gameInfo.appUrl);
					DownloadImage (gameInfo.appIconUrl, Path.Combine (Application.persistentDataPath, "icon_1.png"), 1, gameInfo.appUrl);
					DownloadImage (gameInfo.appFGUrl, Path.Combine (Application.persistentDataPath, "FG_1.jpg"), 1, gameInfo.appUrl);
				} 

				if (gameInfoToUse.ad2 == gameInfo.appId) {
					PlayerPrefs.SetString ("GameAdAppUrl_2", gameInfo.appUrl);
					DownloadImage (gameInfo.appIconUrl, Path.Combine (Application.persistentDataPath, "icon_2.png"), 2, gameInfo.appUrl);
					DownloadImage (gameInfo.appFGUrl, Path.Combine (Application.persistentDataPath, "FG_2.jpg"), 2, gameInfo.appUrl);
				} 

				if (gameInfoToUse.ad3 == gameInfo.appId) {
					PlayerPrefs.SetString ("GameAdAppUrl_3", gameInfo.appUrl);
					DownloadImage (gameInfo.appIconUrl, Path.Combine (Application.persistentDataPath, "icon_3.png"), 3, gameInfo.appUrl);
					DownloadImage (gameInfo.appFGUrl, Path.Combine (Application.persistentDataPath, "FG_3.jpg"), 3, gameInfo.appUrl);
				} 
			}
		}
	}

	public void DownloadImage(string url, string pathToSaveImage, int id, string gameAdAppUrl ){
		WWW www = new WWW (url);
		// The request is created here and awaited inside the coroutine, so several downloads can
		// be in flight at once.
		StartCoroutine (_downloadImage (www, pathToSaveImage, id, gameAdAppUrl));
	}

	IEnumerator _downloadImage(WWW www, string savePath, int id, string gameAdAppUrl)
	{
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Success");
			SaveImage(savePath, www.bytes, id, gameAdAppUrl );
		}
		else
		{
			Debug.Log("Error: " + www.error);
		}
		www.Dispose();
	}

	private void SaveImage(string path, byte[] imageBytes, int id, string gameAdAppUrl)
	{
		//Make sure directory exists if user is saving to sub dir.
		if (!Directory.Exists(Path.GetDirectoryName(path)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
		}

		try
		{
			File.WriteAllBytes(path, imageBytes);       

			Debug.Log("Saved Data to: " + path.Replace("/", "\\"));
			// Writes the same store URL that UpdateGameInfoForUsing already set, and only after
			// the file write succeeded.
			PlayerPrefs.SetString ("GameAdAppUrl_" + id, gameAdAppUrl);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Failed To Save Data to: " + path.Replace("/", "\\"));
			Debug.LogWarning("Error: " + ex.Message);
		}

	}
}
