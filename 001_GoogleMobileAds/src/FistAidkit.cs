/*
 * A spinning pickup that floats a "First Aid Kit" label over itself. When the Player enters its
 * trigger, it plays a sound, spawns an effect and a "+350 Health" popup, and adds 350 HP through
 * PlayerControl. It then removes itself and its label. Start builds the label from the textScore
 * prefab under the Canvas's first child, and Update keeps the label placed over the kit.
 */
using UnityEngine;
using UnityEngine.UI;

public class FistAidkit : MonoBehaviour {

    public AudioClip soundEffect;
    public GameObject effect;
    public Text textScore;
    private Text textInfo;

	// Use this for initialization
	void Start () {
        textInfo = Instantiate(textScore, GameObject.Find("Canvas").transform.GetChild(0));
        textInfo.rectTransform.localPosition = new Vector3(0.0f ,0.0f, 0.0f);
        textInfo.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        textInfo.text = "First Aid Kit";
        // The label's animation is stopped, unlike the pickup popup's.
        textInfo.GetComponent<Animator>().Stop();
        textInfo.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 0, 100.0f * Time.deltaTime));
        if (textInfo == null)
            return;
        var scrPos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0.0f, 4.2f, 0.0f));
        // The label shows only when the point 4.2 units above the kit is in front of the camera
        // and under 80 units deep.
        if (scrPos.z > 0 && scrPos.z < 80.0f)
        {
            textInfo.enabled = true;
            textInfo.rectTransform.position = new Vector3(scrPos.x, scrPos.y, scrPos.z); //SET POS
            // Scale falls with depth, so a depth of 10 gives 2x and a depth of 40 gives 0.5x.
            textInfo.rectTransform.localScale = new Vector3(20.0f / scrPos.z, 20.0f / scrPos.z, 1.0f); //SET SCALE
        }
        else
        {
            textInfo.enabled = false;
        }    
	}

    void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag == "Player")
        {

            // The sound plays on its own object so it keeps going after the kit is destroyed, and
            // that object is removed after the clip's length.
            var soundTemp = new GameObject("soundTemp");
            soundTemp.AddComponent<AudioSource>();                     
            soundTemp.GetComponent<AudioSource>().clip = soundEffect;

            soundTemp.GetComponent<AudioSource>().Play();
            soundTemp.transform.parent = null;

            var obj = (GameObject)Instantiate(effect, transform.position, transform.rotation);
            obj.transform.parent = null;

            Text newText = Instantiate(textScore, GameObject.Find("Canvas").transform.GetChild(0));
            newText.text = "+350 Health";
            newText.rectTransform.localPosition = Vector3.zero;
            newText.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            //CALCULATE SCREEN POSITION
            var scrPos = Camera.main.WorldToScreenPoint(transform.position);
            if (scrPos.z > 0)
            {
                newText.rectTransform.position = new Vector3(scrPos.x, scrPos.y, scrPos.z); //SET POS
                newText.rectTransform.localScale = new Vector3(20.0f / scrPos.z, 20.0f / scrPos.z, 1.0f); //SET SCALE
            }
            GameObject.Destroy(newText.gameObject, 1.0f);

            collider.gameObject.GetComponent<PlayerControl>().incHP(350);       // ADD HP              
            Destroy(textInfo.gameObject);
            Destroy(gameObject);               
            Destroy(soundTemp, soundEffect.length);
        }
    }
}
