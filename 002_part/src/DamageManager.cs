/*
 * Passes damage taken by this object on to the Status component of a linked body. The damage, and
 * the velocity when one is given, are multiplied by DamageMult.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageManager : MonoBehaviour
{
	public GameObject body;

	public int DamageMult;

	public DamageManager()
	{
		DamageMult = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void ApplyDamage(float damage)
	{
		// With no body, or no Status on it, the hit is dropped.
		if (body && body.GetComponent(typeof(Status)))
			((Status) body.GetComponent(typeof(Status))).ApplyDamage(damage * DamageMult);
	}

	public virtual void ApplyDamage(float damage, Vector3 velosity)
	{
		if (body && body.GetComponent(typeof(Status)))
			((Status) body.GetComponent(typeof(Status))).ApplyDamage(damage * DamageMult, velosity * DamageMult);
	}

	public virtual void Main()
	{
	}
}
