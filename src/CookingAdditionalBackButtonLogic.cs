using UnityEngine;

//attach to some object in general camera! but not the back button object!!
public class CookingAdditionalBackButtonLogic : MonoBehaviour {
	
	GameBackButton gbb;
	string lastLevel;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(!Application.loadedLevelName.Contains("Cooking"))
			return;
	
		// On the first cooking scene, the non-cooking scene it was entered from is remembered.
		if(gbb == null) //initial level...
		{
			gbb = GameObject.Find("GameBackButton").gameObject.GetComponent<GameBackButton>();
			if(!(Settings.previousLevel.Contains("Cooking")))
				lastLevel = Settings.previousLevel;
		}
		else
		{
			// Between cooking scenes, the back button goes to the remembered scene, not the
			// previous cooking scene.
			if(Settings.previousLevel.Contains("Cooking"))
				gbb.gameObject.GetComponent<A0016_Transition>().gotoScene = lastLevel;
		}
	}
}
