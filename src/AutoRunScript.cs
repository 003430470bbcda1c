using UnityEngine;

public class AutoRunScript  {

	// Use this for initialization
	[RuntimeInitializeOnLoadMethodAttribute]
	static void OnRuntimeMethodLoad () {
		
		// Runs once after the first scene loads, so no scene needs to contain these objects.
		GameObject gameObject1 = new GameObject ();
		gameObject1.name = "CheckForUpdate";
		gameObject1.AddComponent<CheckForUpdate> ();

		GameObject gameObject2 = new GameObject ();
		gameObject2.name = "CrossPromotion";
		gameObject2.AddComponent<CrossPromotion> ();
	}

}
