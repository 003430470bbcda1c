/*
 * Fills three icon images from the icons cached by CheckForUpdate, falling back to DefaultData
 * sprites, and opens the matching store link when an icon is chosen. ShowAd and CloseAd pass the
 * call to the CrossPromotion found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MoreGames : MonoBehaviour {

	Image appIcon_1;
	Image appIcon_2;
	Image appIcon_3;


	/// <summary>
	/// The first three children, in hierarchy order, must each have an Image, and that order
	/// decides which slot number each icon gets.
	/// </summary>
	void Awake() {
		appIcon_1 =  this.gameObject.transform.GetChild (0).gameObject.transform.GetComponent<Image>();
		appIcon_2 =  this.gameObject.transform.GetChild (1).gameObject.transform.GetComponent<Image>();
		appIcon_3 =  this.gameObject.transform.GetChild (2).gameObject.transform.GetComponent<Image>();
	}


	void Start () {
		LoadMoreGameAdvertismentData ();
	}

	public void LoadMoreGameAdvertismentData(){

		// Each slot loads icon_N.png from persistentDataPath and uses DefaultData's icon_N when
		// the file is absent or unreadable, so a DefaultData must exist in the scene.
		byte[] icon1 = LoadImage (Path.Combine (Application.persistentDataPath, "icon_1.png"));
		Texture2D texture1 = new Texture2D(2, 2);
		texture1.LoadImage(icon1);
		if (icon1 == null) {
			appIcon_1.GetComponent<Image> ().sprite = FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_1;
		} else {
			appIcon_1.GetComponent<Image> ().sprite = Sprite.Create(texture1, new Rect(0, 0, texture1.width, texture1.height), Vector2.zero, 100.0f);
		}

		byte[] icon2 = LoadImage (Path.Combine (Application.persistentDataPath, "icon_2.png"));
		Texture2D texture2 = new Texture2D(2, 2);
		texture2.LoadImage(icon2);
		if (icon2 == null) {
			appIcon_2.GetComponent<Image> ().sprite = FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_2;
		} else {
			appIcon_2.GetComponent<Image> ().sprite = Sprite.Create(texture2, new Rect(0, 0, texture2.width, texture2.height), Vector2.zero, 100.0f);
		}

		byte[] icon3 = LoadImage (Path.Combine (Application.persistentDataPath, "icon_3.png"));
		Texture2D texture3 = new Texture2D(2, 2);
		texture3.LoadImage(icon3);
		if (icon3 == null) {
			appIcon_3.GetComponent<Image> ().sprite = FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_3;
		} else {
			appIcon_3.GetComponent<Image> ().sprite = Sprite.Create(texture3, new Rect(0, 0, texture3.width, texture3.height), Vector2.zero, 100.0f);
		}
	}

	/// <summary>
	/// Works the same way as CrossPromotion.LoadImage: it returns null when the folder or file is
	/// missing or the read throws.
	/// </summary>
	public byte[] LoadImage(string path){
		byte[] pngBytes = null;
		if (!Directory.Exists (Path.GetDirectoryName (path))) {
			Debug.LogWarning ("Directory does not exist");
			return null;
		}
		if (!File.Exists (path)) {
			Debug.Log ("File does not exist");
			return null;
		}
		try
		{
			pngBytes = File.ReadAllBytes(path);

			Debug.Log("Loaded Data from: " + path.Replace("/", "\\"));
		}
		catch (System.Exception ex)
		{
			Debug.LogWarning("Failed To Load Data from: " + path.Replace("/", "\\"));
			Debug.LogWarning("Error: " + ex.Message);
		}
		return pngBytes;
	}


	/// <summary>
	/// Ids outside 1 to 3 open nothing, and a saved GameAdAppUrl_N takes precedence over the
	/// DefaultData link. Example: GoToGameStore(2) opens GameAdAppUrl_2 if it is set, otherwise
	/// icon_2_url.
	/// </summary>
	public void GoToGameStore(int id){
		if (id == 1) {
			Application.OpenURL(PlayerPrefs.GetString ("GameAdAppUrl_1", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_1_url));
		}
		if (id == 2) {
			Application.OpenURL (PlayerPrefs.GetString ("GameAdAppUrl_2", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_2_url));
		}
		if (id == 3) {
			Application.OpenURL (PlayerPrefs.GetString ("GameAdAppUrl_3", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().icon_3_url));
		}
	}

	public void ShowAd(){
		// Requires a CrossPromotion in the scene; AutoRunScript creates one at startup.
		FindObjectOfType<CrossPromotion> ().GetComponent<CrossPromotion> ().ShowAd ();
	}

	public void CloseAd(){
		FindObjectOfType<CrossPromotion> ().GetComponent<CrossPromotion> ().CloseAd ();
	}

}
