/*
 * Gates game start on expansion files being available. Off Android, only the editor goes straight
 * to LogoScreen. On Android it finds the expansion folder, asks for a download if the main or
 * patch OBB path is missing, then polls Resources every half second until a named resource loads
 * before switching to LogoScreen.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BootStrap : MonoBehaviour {
	void Awake() {
	}
	
	void Start() {
		CheckForObb();
	}
	
	IEnumerator WaitAFrameThenStart() {
		yield return new WaitForEndOfFrame();
		StartCoroutine(CoroutineLoadLevel());
	}
	
	void CheckForObb() {
		// Player builds that are not Android load no scene here; only the OSX and Windows editors
		// do.
		if(!GooglePlayDownloader.RunningOnAndroid()) {
			Debug.Log("Not running on android");
			//if we are in the editor -  start the game directly
			if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
				Debug.Log("Switching to logoScene");		
				Application.LoadLevel("LogoScreen");
			}
		}else {
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null) {
				Debug.Log("External storage is not available!");
			}else {
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
				// A download is requested if either OBB path is missing, yet loading still starts
				// after it.
				if (mainPath == null || patchPath == null) {
					Debug.Log("Fetching obb");
		            GooglePlayDownloader.FetchOBB();
				}
				
				if(mainPath != null) {
					Debug.Log("LoadingGame");
				}else {
					Debug.Log("DownloadingGame");
				}
				StartCoroutine(CoroutineLoadLevel());
			}
		}
	}
	
	protected IEnumerator CoroutineLoadLevel() {
		bool testResourceLoaded = false;
		Object resource;
		//resources are not available at once, so waiting for resources load
		while(!testResourceLoaded) {
			yield return new WaitForSeconds(0.5f);
			resource = Resources.Load("SecretKey");
			if(resource != null) {
				testResourceLoaded = true;
			}
		}
		Application.LoadLevel("LogoScreen");
	}
	
	void Update () {

	}
}
