/*
 * On creation it plays the player's death sequence: six explosion effects at random offsets 0.35
 * seconds apart, then three seconds later it shows the game-over panel and freezes time.
 */
using System.Collections;
using UnityEngine;

public class Player_Exploder : MonoBehaviour {
	public GameObject explodeEffect;

	IEnumerator showGameOver(){
		for (int i = 0; i < 6; i++){
			Instantiate(explodeEffect,transform.position+new Vector3(Random.Range(-4,4),Random.Range(2,8),Random.Range(-4,4)),transform.rotation);
			yield return new WaitForSeconds(0.35f);
		}
		yield return new WaitForSeconds(3);
		GameObject.Find ("CF2-Rig").transform.FindChild ("CF2-Canvas").transform.FindChild("PanelGameOver").gameObject.SetActive (true);
		Time.timeScale = 0;
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(showGameOver());
	}
}
