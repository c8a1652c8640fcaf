/*
 * A rocket pickup that spins in place and keeps a floating "Rocket" label over itself while near
 * the camera. When the Player-tagged object touches it, it plays a sound, spawns an effect and a
 * "+3 Rocket" popup, and adds three rockets through that object's PlayerControl. It then removes
 * itself and its label.
 */
using UnityEngine;
using UnityEngine.UI;
public class RocketItem : MonoBehaviour {
	public AudioClip soundEffect;
	public GameObject effect;
	Text textInfo;
	public Text textScore;
	void Start () {
		// The label is cloned under the first Canvas child and stays hidden until Update finds the
		// pickup in range.
		textInfo = Instantiate (textScore, GameObject.Find ("Canvas").transform.GetChild (0)) as Text;
		textInfo.rectTransform.localPosition = new Vector3 (0, 0, 0);
		textInfo.rectTransform.localScale = new Vector3 (1, 1, 1);
		textInfo.text = "Rocket";
		textInfo.GetComponent<Animator> ().Stop ();
		textInfo.enabled = false;
	}
	void Update () {
		transform.Rotate (new Vector3 (0, 0, 100 * Time.deltaTime));
		// Once the label has been destroyed, Unity's null comparison returns true here and only
		// the spin continues.
		if (textInfo == null) {
			return;
		}
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position + new Vector3 (0, 4.2f, 0));
		// The label shows only between 0 and 80 units in front of the camera and shrinks with
		// distance: at 10 units its scale is 2, at 40 units it is 0.5.
		if (screenPos.z > 0 && screenPos.z < 80) {
			textInfo.enabled = true;
			textInfo.rectTransform.position = new Vector3 (screenPos.x, screenPos.y, screenPos.z);
			textInfo.rectTransform.localScale = new Vector3 (20 / screenPos.z, 20 / screenPos.z, 1);
		} else {
			textInfo.enabled = false;
		}
	}
	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "Player") {
			// The sound plays from a separate object that outlives the pickup and is destroyed
			// after the clip's length.
			GameObject temp = new GameObject("soundTemp");
			temp.AddComponent<AudioSource>();
			temp.GetComponent<AudioSource>().clip = soundEffect;
			temp.GetComponent<AudioSource>().Play();
			temp.transform.parent = null;
			GameObject obj = Instantiate (effect, transform.position, transform.rotation) as GameObject;
			obj.transform.parent = null;
			Text effect2 = Instantiate (textScore, GameObject.Find ("Canvas").transform.GetChild (0)) as Text;
			effect2.text = "+3 Rocket";
			effect2.rectTransform.localPosition = new Vector3 (0, 0, 0);
			effect2.rectTransform.localScale = new Vector3 (1, 1, 1);
			Vector3 damagePosition = Camera.main.WorldToScreenPoint (transform.position);
			if (damagePosition.z > 0) {
				effect2.rectTransform.position = new Vector3 (damagePosition.x,damagePosition.y,damagePosition.z);
			}
			Destroy(effect2.gameObject,1);
			collider.gameObject.GetComponent<PlayerControl>().incRocket(3);
			Destroy(textInfo.gameObject);
			Destroy(this.gameObject);
			Destroy(temp, soundEffect.length);
		}
	}
}
