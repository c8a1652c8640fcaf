/*
 * Spins its object by dx, dy and dz degrees per second about its local axes.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public int dx;
	public int dy;
	public int dz;
	void Update () {
		transform.Rotate(new Vector3(Time.deltaTime * dx,Time.deltaTime * dy,Time.deltaTime * dz));
	}
}
