/*
 * Runs a large melee creature that roams to random points or heads for a tagged target, and
 * strikes everything in front of it when the target is within AttackDistance. Each frame, AIState
 * sets PositionTarget from the nested AItype mode. Update then turns toward that point, walks
 * forward while it is out of range, and chooses among walk, attack and idle clips. Reaching the
 * target sets the mode to Attacker and starts the MeleeDamage coroutine, with isAttacking keeping
 * to one strike cycle at a time. Moving beyond range returns the mode to Recond.
 */
using UnityEngine;

public class AISpiderGiant : MonoBehaviour
{
	public enum AItype
	{
		Recond,
		Attacker
	}

	public string TargetTag = "Player";

	public int Speed = 5;

	public int reconLangth = 300;

	public float AttackDistance = 20f;

	public float AttackTime = 1f;

	public int AttackDamage = 2;

	public AudioClip soundAttack;

	public GameObject effectAttack;

	public Transform Target;

	public Vector3 PositionTarget;

	public GameObject Model;

	public AItype AItypes;

	/// <summary>
	/// Counts frames down to the next Recond decision; being 0 at start forces a decision on the
	/// first such frame.
	/// </summary>
	private int aiTime;

	private float attacktimetemp;

	private Vector3 lastPos;

	public float distance;

	private bool isAttacking;

	private void Start()
	{
		attacktimetemp = Time.time;
		// Random spot within -reconLangth to reconLangth-1 on x and z; the height stays at the
		// spawn height.
		PositionTarget = base.transform.position + new Vector3(Random.Range(-reconLangth, reconLangth), 0f, Random.Range(-reconLangth, reconLangth));
		if ((bool)GameObject.FindGameObjectWithTag(TargetTag))
		{
			Target = GameObject.FindGameObjectWithTag(TargetTag).gameObject.transform;
		}
		if ((bool)Target)
		{
			PositionTarget = Target.transform.position;
		}
	}

	private void RandomDir()
	{
		PositionTarget = base.transform.position + new Vector3(Random.Range(-reconLangth, reconLangth), 0f, Random.Range(-reconLangth, reconLangth));
	}

	private void AIState()
	{
		switch (AItypes)
		{
		case AItype.Recond:
			aiTime--;
			if (aiTime <= 0)
			{
				if (!Target)
				{
					RandomDir();
				}
				else if (Random.Range(0, 10) > 5)
				{
					// Only rolls of 6 to 9 out of 0 to 9 pass, so the target is chosen 4 times in
					// 10 and a random spot otherwise.
					PositionTarget = Target.transform.position;
				}
				else
				{
					RandomDir();
				}
				// Keeps the destination for 50 to 299 frames.
				aiTime = Random.Range(50, 300);
			}
			break;
		case AItype.Attacker:
			if (!Target)
			{
				AItypes = AItype.Recond;
			}
			else
			{
				PositionTarget = Target.transform.position;
			}
			break;
		}
	}

	private System.Collections.IEnumerator MeleeDamage()
	{
		isAttacking = true;
		// Damage is applied 0.36 s into the cycle, using where the creature stands and faces then.
		yield return new WaitForSeconds(0.36f);
		Vector3 explosionPos = base.transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, AttackDistance);
		foreach (Collider hit in colliders)
		{
			if ((bool)hit)
			{
				Vector3 targetDir = (hit.transform.position - base.transform.position).normalized;
				float directionRelativeTarget = Vector3.Dot(targetDir, base.transform.forward);
				// A dot product of at least 0.5 limits hits to about 60° either side of forward; a
				// collider centred on this transform has a zero direction, gives dot 0 and is
				// excluded.
				if (!(directionRelativeTarget < 0.5f))
				{
					GameObject effectObj = Object.Instantiate(effectAttack, hit.transform.position + new Vector3(0f, 5f, 0f), base.transform.rotation) as GameObject;
					effectObj.transform.parent = null;
					hit.transform.gameObject.SendMessage("MonsterDamage", AttackDamage, SendMessageOptions.DontRequireReceiver);
					if ((bool)soundAttack)
					{
						AudioSource.PlayClipAtPoint(soundAttack, Camera.main.transform.position);
					}
				}
			}
		}
		// Brings the cycle to AttackTime in total, for example 0.36 + 0.64 s at the default 1 s.
		yield return new WaitForSeconds(AttackTime - 0.36f);
		isAttacking = false;
	}

	private void Update()
	{
		AIState();
		float moveDis = Vector3.Distance(base.transform.position, lastPos);
		lastPos = base.transform.position;
		// Levelling PositionTarget to the creature's height keeps the turn horizontal.
		PositionTarget.y = base.transform.position.y;
		Quaternion newRotation = Quaternion.LookRotation(PositionTarget - base.transform.position);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, newRotation, Time.deltaTime * 20f);
		distance = Vector3.Distance(PositionTarget, base.transform.position);
		// Plays walk_2 when the creature moved more than 0.1 units since the last frame, and
		// walk_1 when it barely moved.
		if (moveDis > 0.1f)
		{
			Model.GetComponent<Animation>().CrossFade("walk_2");
		}
		else
		{
			Model.GetComponent<Animation>().CrossFade("walk_1");
		}
		if (distance > AttackDistance)
		{
			base.transform.position += Time.deltaTime * (float)Speed * base.transform.forward;
			AItypes = AItype.Recond;
		}
		// Also runs when stalled, so a blocked creature still far from PositionTarget can strike a
		// target in reach or fall back to idle_1.
		if (distance <= AttackDistance || moveDis < 0.1f)
		{
			if ((bool)Target && Vector3.Distance(Target.transform.position, base.transform.position) <= AttackDistance)
			{
				AItypes = AItype.Attacker;
				// The int Random.Range(1, 3) picks 1 or 2, so attack_1 or attack_2 is played.
				Model.GetComponent<Animation>().CrossFade("attack_" + Random.Range(1, 3));
				if (!isAttacking)
				{
					StartCoroutine(MeleeDamage());
				}
			}
			else
			{
				Model.GetComponent<Animation>().CrossFade("idle_1");
			}
		}
		// Destroyed after falling below -300 on y.
		if (base.transform.position.y < -300f)
		{
			Object.Destroy(base.gameObject);
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(base.transform.position, AttackDistance);
	}
}
