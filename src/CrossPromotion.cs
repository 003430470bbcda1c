/*
 * Builds a full-screen interstitial at runtime from UI objects created in code: a translucent
 * black backdrop, a feature graphic that opens a store link when tapped, and a close button on its
 * corner. ShowAd picks one of three feature graphics cached by CheckForUpdate and falls back to
 * the DefaultData sprite and URL. It stores the link target in PlayerPrefs under FG_Ad_Url, which
 * FGurlLinkClicked reads. CloseAd destroys the canvas from the latest ShowAd call.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;


public class CrossPromotion : MonoBehaviour {
	[HideInInspector]
	public static CrossPromotion instance;

	GameObject myGameObject;
	Canvas myCanvas;

	Image image;
	GameObject FG_BG;
	GameObject featureGraphic;
	private string FGUrl;
	GameObject closeButton;
	GameObject closeText;

	void Awake ()  {
		if (instance) {
			Destroy (instance);
		} else {
			// The first instance is kept alive across scene loads.
			instance = this;
			DontDestroyOnLoad (this);
		}
	}


	public void ShowAd(){
		myGameObject = new GameObject ();
		myGameObject.name = "Canvas";
		// Layer 5 is Unity's built-in UI layer.
		myGameObject.layer = 5;
		myGameObject.AddComponent<Canvas> ();
		myGameObject.AddComponent<CanvasScaler> ();
		myGameObject.GetComponent<CanvasScaler> ().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		// Sizes below are in units of this 1280 by 800 reference, which the scaler stretches to
		// the real screen; the backdrop is exactly that size.
		myGameObject.GetComponent<CanvasScaler> ().referenceResolution = new Vector2 (1280, 800);
		myGameObject.AddComponent<GraphicRaycaster> ();
		myCanvas = myGameObject.GetComponent<Canvas> ();
		myCanvas.renderMode = RenderMode.ScreenSpaceOverlay;

		//"bg" object
		FG_BG = new GameObject();
		FG_BG.name = "FG_BG";
		FG_BG.AddComponent<Image>();
		// The backdrop's Button has no listener, so it takes taps outside the graphic and does
		// nothing with them.
		FG_BG.AddComponent<Button>();
		FG_BG.GetComponent<RectTransform> ().SetParent (myGameObject.transform);
		FG_BG.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		FG_BG.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 800);
		FG_BG.GetComponent<Image>().color = Color.black;
		Color bgColor = FG_BG.GetComponent<Image>().color;
		bgColor.a = 0.6f;
		FG_BG.GetComponent<Image>().color = bgColor;

		//"FG" object
		featureGraphic = new GameObject();
		featureGraphic.name = "FG";
		featureGraphic.AddComponent<Image>();
		featureGraphic.AddComponent<Button>();
		featureGraphic.GetComponent<RectTransform> ().SetParent (myGameObject.transform);
		featureGraphic.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		featureGraphic.GetComponent<RectTransform> ().sizeDelta = new Vector2(1024, 500);
		featureGraphic.transform.GetComponent<Button>().onClick.AddListener(this.FGurlLinkClicked);

		//"Close" object
		closeButton = new GameObject();
		closeButton.name = "Close";
		closeButton.AddComponent<Image>();
		closeButton.AddComponent<Button>();
		closeButton.GetComponent<RectTransform> ().SetParent (featureGraphic.transform);
		// At (512, 250), which is half of the 1024 by 500 graphic, the button is centred on the
		// graphic's top-right corner.
		closeButton.GetComponent<RectTransform> ().localPosition = new Vector3 (512, 250, 0);
		closeButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);

		//"CloseText" object
		closeText = new GameObject();
		closeText.name = "X";
		closeText.AddComponent<Text>();
		closeText.GetComponent<Text> ().font = Resources.GetBuiltinResource (typeof(Font), "Arial.ttf") as Font;
		closeText.GetComponent<Text> ().text = "X";
		closeText.GetComponent<Text> ().alignment = TextAnchor.MiddleCenter;
		closeText.GetComponent<Text> ().resizeTextForBestFit = true;
		closeText.GetComponent<Text> ().color = Color.black;
		closeText.GetComponent<RectTransform> ().SetParent (closeButton.transform);
		closeText.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		closeText.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);

		closeButton.transform.GetComponent<Button>().onClick.AddListener(this.CloseAd);

		// The canvas stays hidden while the sprite is chosen and is shown again at the end of
		// ShowAd.
		myCanvas.gameObject.SetActive (false);

		// Needs a DefaultData in the scene; its fg_url is the link used when no cached graphic
		// loads.
		PlayerPrefs.SetString ("FG_Ad_Url", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg_url);
		// The integer upper bound is exclusive, so i is 1, 2 or 3.
		int i = Random.Range (1, 4);
		byte[] fg = LoadImage (Path.Combine (Application.persistentDataPath, "FG_" + i + ".jpg"));
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(fg);

		image = featureGraphic.GetComponent<Image> ();
		// Example: i = 2 with FG_2.jpg present shows that image and sets FG_Ad_Url to
		// GameAdAppUrl_2, or to fg_url if that key was never saved.
		if (fg == null) {
			image.sprite = FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg;
		} else {
			image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero, 100.0f);
			if (i == 1) {
				PlayerPrefs.SetString ("FG_Ad_Url", PlayerPrefs.GetString ("GameAdAppUrl_1", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg_url));
			}
			if (i == 2) {
				PlayerPrefs.SetString ("FG_Ad_Url", PlayerPrefs.GetString ("GameAdAppUrl_2", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg_url));
			}
			if (i == 3) {
				PlayerPrefs.SetString ("FG_Ad_Url", PlayerPrefs.GetString ("GameAdAppUrl_3", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg_url));
			}
		}

		myCanvas.gameObject.SetActive (true);
	}


	public void CloseAd(){
		// Refers only to the canvas from the most recent ShowAd, so ShowAd must have run first.
		Destroy (myCanvas.gameObject);
	}


	public void FGurlLinkClicked(){
		Application.OpenURL (PlayerPrefs.GetString ("FG_Ad_Url", FindObjectOfType<DefaultData> ().GetComponent<DefaultData> ().fg_url));
		CloseAd ();
	}

	/// <summary>
	/// Returns null when the folder or file is missing or the read throws; ShowAd treats null as no
	/// cached graphic.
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

}
