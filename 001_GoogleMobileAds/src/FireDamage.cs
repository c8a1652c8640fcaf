/*
 * Burns its parent: roughly once per second it subtracts damage from the parent's Health, and it
 * destroys itself timeDestroy seconds after Start.
 */
using UnityEngine;

public class FireDamage : MonoBehaviour
{

    public  float timeDestroy = 12.0f;
    public int damage = 10; 
    private float  t;
	// Use this for initialization
	void Start () {
        t = 0;
        Destroy(gameObject, timeDestroy);
	}
	
	// Update is called once per frame
	void Update () {
        t += Time.deltaTime;
        if (t>1.0f)
        {
            // Resetting to zero drops any time past one second.
            t = 0.0f;
            if (transform.parent.GetComponent<Health>())
            {                
                transform.parent.GetComponent<Health>().ChangeHealth(-damage);
            }
        }
	}
}
