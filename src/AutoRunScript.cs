/*
 * Runs automatically when the game starts and creates two named GameObjects: one hosts the update
 * checker and the other the cross-promotion ad component.
 */
using UnityEngine;

public class AutoRunScript  {

	// Use this for initialization
	[RuntimeInitializeOnLoadMethodAttribute]
	static void OnRuntimeMethodLoad () {
		
		GameObject checkForUpdateObject = new GameObject ();
		checkForUpdateObject.name = "CheckForUpdate";
		checkForUpdateObject.AddComponent<CheckForUpdate> ();

		GameObject crossPromotionObject = new GameObject ();
		crossPromotionObject.name = "CrossPromotion";
		crossPromotionObject.AddComponent<CrossPromotion> ();
	}

}
