/*
 * A collectible petrol pickup that spins and keeps a "Petrol" label floating over it on screen.
 * When a collider tagged "Player" touches it, it plays a sound, spawns an effect and flashes a
 * "+2L Petrol" text. It then adds 2 to that player's petrol through PlayerControl and destroys
 * itself and its label. Start must create the label before Update can place it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetrolItem : MonoBehaviour

{
	public AudioClip soundEffect;
	public GameObject effect;
	public Text textScore;

	Text textInfo;

	// Use this for initialization
	void Start () {
		// The label is parented under the first child of the object named "Canvas".
		textInfo = (Text)Instantiate(textScore, GameObject.Find ("Canvas").transform.GetChild (0).transform);		

		textInfo.rectTransform.localPosition = new Vector3 (0, 0, 0);
		textInfo.rectTransform.localScale = new Vector3 (1, 1, 1);
		textInfo.text = "Petrol";
		textInfo.GetComponent<Animator> ().Stop ();
		textInfo.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0,0,100)*Time.deltaTime);

		if (textInfo == null) {
			return;
		}

		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position + new Vector3(0,4.2f,0));
		// The label shows only while a point 4.2 units above the pickup is in front of the camera
		// and less than 80 units deep.
		if (screenPos.z > 0 && screenPos.z < 80) {
			textInfo.enabled = true;
			textInfo.rectTransform.position = new Vector3 (screenPos.x, screenPos.y, screenPos.z); 
			// Scale shrinks with depth, so at z = 40 the scale is 0.5.
			textInfo.rectTransform.localScale = new Vector3 (20/screenPos.z, 20/screenPos.z, 1);	
		} else {
			textInfo.enabled = false;
		}
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.tag == "Player") {
			// The sound plays on a separate object so it keeps going after this pickup is
			// destroyed.
			GameObject g = new GameObject ("soundTemp");
			g.AddComponent<AudioSource> ();
			g.GetComponent<AudioSource> ().clip = soundEffect;
			g.GetComponent<AudioSource> ().Play ();
			g.transform.parent = null;

			GameObject g2 = Instantiate (effect, this.transform.position, this.transform.rotation) as GameObject;
			g2.transform.parent = null;

			//SHOW SCORE
			Text t = (Text)Instantiate(textScore, GameObject.Find ("Canvas").transform.GetChild (0).transform);		
			t.text = "+2L Petrol";
			t.rectTransform.localPosition = new Vector3 (0, 0, 0);
			t.rectTransform.localScale = new Vector3 (1, 1, 1);

			Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
			if (screenPos.z > 0) {
				t.rectTransform.position = new Vector3 (screenPos.x, screenPos.y, screenPos.z); 
			}

			// The pickup text disappears after one second.
			Destroy (t.gameObject, 1);

			//ADD PETROL
			collider.gameObject.GetComponent<PlayerControl> ().incPetrol(2);

			Destroy (textInfo.gameObject);
			Destroy (this.gameObject);
			// The sound object lives exactly as long as the clip.
			Destroy (g, soundEffect.length);
		}
	}
}
