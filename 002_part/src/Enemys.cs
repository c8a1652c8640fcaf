/*
 * Runs a simple melee enemy. AIState picks a destination point, Update turns toward it and moves
 * through a CharacterMotor, and MeleeDamage hits everything in front of it on a cooldown. The Run,
 * Attack and Idle animations play on the Model's Animation component.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemys : MonoBehaviour
{
	public GameObject effectAttack;

	public Transform Target;

	public string TargetTag;

	public Vector3 PositionTarget;

	public GameObject Model;

	public int Speed;

	public int reconLangth;

	public AItype AItypes;

	public AudioClip soundAttack;

	/// <summary>
	/// Frames left before Recond mode picks a new destination. It starts at 0, so the first call
	/// picks at once.
	/// </summary>
	private int aiTime;

	/// <summary>
	/// Time of the last attack; the next attack waits AttackTime seconds after it.
	/// </summary>
	private float attacktimetemp;

	/// <summary>
	/// Position at the end of the previous Update, used to tell whether the enemy really moved.
	/// </summary>
	private Vector3 lastPos;

	public float distance;

	public bool IsMoving;

	public float AttackDistance;

	public float AttackTime;

	public int AttackDamage;

	public Enemys()
	{
		TargetTag = "Player";
		Speed = 5;
		reconLangth = 300;
		AttackDistance = 20;
		AttackTime = 1;
		AttackDamage = 2;
	}

	public virtual void Start()
	{
		attacktimetemp = Time.time;
		// Integer Range excludes its upper bound, so with 300 the X and Z offsets fall in
		// -300..299.
		PositionTarget = transform.position +
		                 new Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0,
			                 UnityEngine.Random.Range(-reconLangth, reconLangth));
		if (GameObject.FindGameObjectWithTag(TargetTag))
			Target = GameObject.FindGameObjectWithTag(TargetTag).gameObject.transform;
		if (Target)
			PositionTarget = Target.transform.position;
	}

	public virtual void RandomDir()
	{
		PositionTarget = transform.position +
		                 new Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0,
			                 UnityEngine.Random.Range(-reconLangth, reconLangth));
	}

	public virtual void AIState()
	{
		var aiType = AItypes;
		while (true)
		{
			if (aiType == AItype.Recond)
			{
				aiTime--;
				if (aiTime <= 0)
				{
					if (!Target)
						RandomDir();
					else if (UnityEngine.Random.Range(0, 10) > 5)
						PositionTarget = Target.transform.position;
					else
						RandomDir();
					aiTime = UnityEngine.Random.Range(50, 300);
				}
			}
			else if (aiType == AItype.Attacker)
			{
			}
			else
			{
				// Modes other than Recond and Attacker return here and skip the target tracking
				// below.
				break;
			}

			// An existing target always replaces the point picked above. Losing the target stores
			// Recond, which takes effect on the next call, since aiType is a copy.
			if (!Target)
				AItypes = AItype.Recond;
			else
				PositionTarget = Target.transform.position;
			break;
		}
	}

	public virtual void MeleeDamage()
	{
		var position = transform.position;
		var hitColliders = Physics.OverlapSphere(position, AttackDistance);
		for (int i = 0, j = hitColliders.Length; i < j; i++)
		{
			if (!hitColliders[i])
				continue;
			var dir = (hitColliders[i].transform.position - transform.position).normalized;
			var dirDt = Vector3.Dot(dir, transform.forward);
			// A unit direction's dot product with forward is at least 0.5 within about 60 degrees
			// of facing.
			if (!(dirDt < 0.5))
			{
				if (soundAttack)
					AudioSource.PlayClipAtPoint(soundAttack, Camera.main.transform.position);
				((Component) hitColliders[i].transform).gameObject.SendMessage("MonsterDamage", AttackDamage,
					SendMessageOptions.DontRequireReceiver);
				var eff = (GameObject) Instantiate(effectAttack, hitColliders[i].transform.position + new Vector3(0, 5, 0),
					transform.rotation);
				eff.transform.parent = null;
			}
		}
	}

	public virtual void Update()
	{
		IsMoving = false;
		AIState();
		var distlast = Vector3.Distance(transform.position, lastPos);
		// Matching the height keeps the turn horizontal.
		PositionTarget.y = transform.position.y;
		var targetRotation = Quaternion.LookRotation(PositionTarget - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 20);
		distance = Vector3.Distance(PositionTarget, transform.position);
		if (distlast > 0.1f)
			Model.GetComponent<Animation>().CrossFade("Run");
		if (distance > AttackDistance)
		{
			((CharacterMotor) GetComponent(typeof(CharacterMotor))).inputMoveDirection = transform.forward;
			IsMoving = true;
		}

		// This also runs when the enemy is stalled, but it only strikes if the real target is
		// within AttackDistance. With AttackTime 1, that is at most one strike per second.
		if (distance <= AttackDistance || distlast < 0.1f)
		{
			if (Target && !(Vector3.Distance(Target.transform.position, transform.position) > AttackDistance))
			{
				Model.GetComponent<Animation>().CrossFade("Attack");
				if (Time.time >= attacktimetemp + AttackTime)
				{
					MeleeDamage();
					attacktimetemp = Time.time;
				}
			}
			else
			{
				Model.GetComponent<Animation>().CrossFade("Idle");
			}
		}

		lastPos = transform.position;
		// Falling below -300 on the y axis removes the enemy.
		if (transform.position.y < -300)
			Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
