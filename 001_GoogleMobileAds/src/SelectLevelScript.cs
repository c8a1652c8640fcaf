/*
 * A level select screen that unlocks the first levelPass of twenty child buttons. Choosing a level
 * stores it and loads the shop scene; back returns to the main menu and shows a Unity ad when one
 * is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class SelectLevelScript : MonoBehaviour {
	public GameObject button;
	int levelPass = 1;
	public Transform parentList;
	void Start () {
		levelPass = PlayerPrefs.GetInt ("levelPass", 1);
		Transform panel = GameObject.Find ("Canvas").transform.FindChild ("Panel");
		int numLevel = 1;
		for (int i = 0; i < 20; i++) {
			// Buttons are named "Button 0" to "Button 19" and stand for levels 1 to 20.
			GameObject btnTemp = parentList.FindChild("Button "+i).gameObject;
			if (numLevel <= levelPass) {
				btnTemp.transform.FindChild ("Text").gameObject.SetActive (true);
				btnTemp.transform.FindChild ("Box").gameObject.SetActive (true);
				btnTemp.transform.FindChild ("Lock").gameObject.SetActive (false);
				btnTemp.transform.FindChild ("Text").GetComponent<Text> ().text = "" + numLevel;
				// Copying into a new variable gives each delegate its own level; numLevel is
				// declared outside the loop, so capturing it would make every button pass 21.
				var temp = numLevel;
				btnTemp.GetComponent<Button> ().onClick.AddListener (delegate {
					playGame (temp);
				});
			} else {
				btnTemp.transform.FindChild ("Text").gameObject.SetActive (false);
				btnTemp.transform.FindChild ("Box").gameObject.SetActive (false);
				btnTemp.transform.FindChild ("Lock").gameObject.SetActive (true);
				// Locked buttons pass 1000, which playGame ignores while levelPass is below it.
				btnTemp.GetComponent<Button> ().onClick.AddListener (delegate {
					playGame (1000);
				});
			}
			numLevel++;
		}
	}
	public void back(){
		StartCoroutine (loadScene("MainMenu"));
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
	}
	public void playGame(int level){
		if (level > levelPass) {
			return;
		}
		PlayerPrefs.SetInt ("level", level);
		PlayerPrefs.Save ();

		StartCoroutine (loadScene("shop"));
	}
	/// <summary>
	/// Waits half a second, shows the Loading panel, then checks the asynchronous load once per
	/// frame until it is done.
	/// </summary>
	IEnumerator loadScene(string sceneName){
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Canvas").transform.FindChild ("Loading").gameObject.SetActive(true);
		AsyncOperation asyn = Application.LoadLevelAsync(sceneName);
		while (!asyn.isDone) {
			yield return null;
		}
	}
}
