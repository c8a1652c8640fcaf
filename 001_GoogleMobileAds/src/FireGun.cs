using UnityEngine;

public class FireGun : MonoBehaviour {

    public GameObject fire;
    public LayerMask maskBeFire;

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Enemy")
        {
            if (other.gameObject.GetComponent<Health>())
            {
                other.gameObject.GetComponent<Health>().ChangeHealth(-100f);
            }
            // A flame is added only when the enemy has no flame yet (a clone is named Fire_01(Clone));
            // every touch still deals 100 damage.
            if (other.gameObject.transform.FindChild("Fire_01(Clone)") == null)
            {
                var obj = (GameObject)Instantiate(fire,
            other.gameObject.transform.position, other.gameObject.transform.rotation);
                // Parenting makes the flame follow the enemy and lets FireDamage reach the enemy's
                // Health through its parent.
                obj.transform.parent = other.gameObject.transform;
            }
        }
    }
}
