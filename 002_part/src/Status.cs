using System;
using UnityEngine;

/// <summary>
/// The health of a body that DamageManager hitboxes pass their damage to; it dies by Health's rule.
/// </summary>
[Serializable]
public class Status : Health
{
	public virtual void ApplyDamage(float damage)
	{
		ChangeHealth(-damage);
	}

	public virtual void ApplyDamage(float damage, Vector3 velosity)
	{
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().AddForce(velosity);
		ApplyDamage(damage);
	}
}
