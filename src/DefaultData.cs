/*
 * Holds fallback sprites and store links, one per icon slot 1 to 3 plus the feature graphic, used
 * when no cached image or saved URL exists.
 */
using UnityEngine;

public class DefaultData : MonoBehaviour {

	public Sprite icon_1;
	public string icon_1_url = "https://play.google.com/store/apps/developer?id=Example+Studio";

	public Sprite icon_2;
	public string icon_2_url = "https://play.google.com/store/apps/developer?id=Example+Studio";

	public Sprite icon_3;
	public string icon_3_url = "https://play.google.com/store/apps/developer?id=Example+Studio";

	public Sprite fg;
	public string fg_url = "https://play.google.com/store/apps/developer?id=Example+Studio";

}
