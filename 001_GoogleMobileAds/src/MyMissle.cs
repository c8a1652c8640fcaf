using UnityEngine;

/// <summary>
/// Homing missile: flies forward, turning toward its target while the target exists, damages the
/// first enemy it touches, and is gone after lifeTime seconds if it hits nothing.
/// </summary>
public class MyMissle : MonoBehaviour {
	public float speed = 60;
	public float turnSpeed = 5;
	public float damage = 200;
	public float lifeTime = 5;
	GameObject target;
	public void setTarget(GameObject value){
		target = value;
	}
	void Start () {
		Destroy (gameObject, lifeTime);
	}
	void Update () {
		if (target != null) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position), Time.deltaTime * turnSpeed);
		}
		transform.position += transform.forward * speed * Time.deltaTime;
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Enemy") {
			if (other.gameObject.GetComponent<Health>()) {
				other.gameObject.GetComponent<Health>().ChangeHealth(-damage);
			}
			Destroy (gameObject);
		}
	}
}
