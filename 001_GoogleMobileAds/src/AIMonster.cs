/*
 * Runs a waypoint-roaming enemy on top of the Pathfinding base class, walking the Path list that
 * the base FindPath overload produces. A state machine in Update moves between four behaviours:
 * roaming to a random child of the "WaypointPathfinder" object, going to the player's last seen
 * position, idling, and attacking. Any roaming or idle frame switches to ATTACK when the player is
 * inside attackRange and a linecast from eyes reaches it. In ATTACK the enemy closes in or turns
 * until the player is within shootRange and shootAngle, then runs Shoot, with isAttacking
 * preventing overlap. Losing sight sends it by path to where the player was last seen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIMonster : Pathfinding
{
	private enum State
	{
		GORANDOM = 0,
		GOTOTARGET = 1,
		ATTACK = 2,
		GOTOLASTPOSTARGET = 3,
		DEAD = 4,
		IDLE = 5
	}

	/// <summary>
	/// Layers the sight linecast can hit; the player must be on one of them to be seen at all.
	/// </summary>
	public LayerMask layerMask;

	public Transform eyes;

	public GameObject effectAttack;

	private Vector3 targetRandom;

	public Transform nodeArrayPoints;

	public GameObject anim;

	private Transform target;

	private LineRenderer lineRenderer;

	private bool grounded = false;

	private bool jumping = false;

	private State state;

	private bool isAttacking = false;

	private bool newMovement = true;

	private float timeCount = 0f;

	public float shootRange = 15f;

	public float shootAngle = 4f;

	public float attackRange = 30f;

	public float delayShootTime = 0.35f;

	private Vector3 lastPos;

	private float timeIdle = 0f;

	private float timeEclaseIdle = 0f;

	public float speed = 5f;

	public float rotationSpeed = 1f;

	public int damage = 100;

	public AudioClip fireSound;

	/// <summary>
	/// Set whenever the destination changes, so the next FindPath() call recomputes the route
	/// exactly once.
	/// </summary>
	private bool findNext = true;

	private float gravity = 10f;

	private void Start()
	{
		lineRenderer = base.gameObject.GetComponent<LineRenderer>();
		nodeArrayPoints = GameObject.Find("WaypointPathfinder").transform;
		target = GameObject.FindGameObjectWithTag("Player").transform;
		anim.GetComponent<Animation>().Play("idle");
		// The int Random.Range gives 0 to childCount-1, so any waypoint child can be chosen.
		targetRandom = nodeArrayPoints.GetChild(Random.Range(0, nodeArrayPoints.transform.childCount)).position;
		lastPos = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
		state = State.GORANDOM;
	}

	private bool CanSeeTarget()
	{
		if (target == null)
		{
			return false;
		}
		RaycastHit hit;
		// The line aims 5 units above the target's pivot. The target counts as seen only when the
		// first collider hit belongs to the target transform itself, so any other collider on
		// layerMask in between hides it.
		if (Physics.Linecast(eyes.position, target.position + new Vector3(0f, 5f, 0f), out hit, layerMask))
		{
			return hit.transform == target;
		}
		return false;
	}

	public void jump()
	{
		if (!jumping)
		{
			anim.GetComponent<Animation>().CrossFade("bite");
			// Scaling the force by mass gives the same upward acceleration whatever the Rigidbody
			// weighs; jumping stays set afterwards, blocking further jumps while it is true.
			GetComponent<Rigidbody>().AddForce(new Vector3(0f, 300f * GetComponent<Rigidbody>().mass, 0f));
			jumping = true;
		}
	}

	private IEnumerator Shoot()
	{
		isAttacking = true;
		if ((bool)fireSound)
		{
			AudioSource.PlayClipAtPoint(fireSound, Camera.main.transform.position);
		}
		anim.GetComponent<Animation>().CrossFade("bite");
		// Damage lands delayShootTime after the bite starts, at wherever the target is by then;
		// neither range nor sight is checked again.
		yield return new WaitForSeconds(delayShootTime);

		Vector3 direction = transform.position - target.position;
direction.y = 0f;
	
GameObject effectObj = Object.Instantiate (effectAttack, target.transform.position + new Vector3 (0f, 5f, 0f), this.transform.rotation) as GameObject;
effectObj.transform.parent = null;
target.SendMessage ("MonsterDamage", damage, SendMessageOptions.DontRequireReceiver);
		
// Waits out the rest of the bite clip so the whole cycle lasts one clip length: a 1 s clip with
// the 0.35 s delay leaves 0.65 s.
yield return new WaitForSeconds(anim.GetComponent<Animation>()["bite"].length - delayShootTime);
isAttacking = false;
	}

	private void checkAttackPlayer()
	{
		float distance = Vector3.Distance(base.transform.position, target.position);
		// Switches only if the target is no farther than attackRange and visible; otherwise the
		// current state is kept.
		if (!(distance > attackRange) && CanSeeTarget())
		{
			state = State.ATTACK;
		}
	}

	private void RotateTowards(Vector3 position)
	{
		anim.GetComponent<Animation>().CrossFade("walk");
		Vector3 direction = position - base.transform.position;
		direction.y = 0f;
		if (!(direction.magnitude < 0.1f))
		{
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			// Keeps only yaw after slerping, so the body never pitches or rolls.
			base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, 0f);
		}
	}

	private void MoveTowards(Vector3 position)
	{
		Vector3 direction = position - base.transform.position;
		direction.y = 0f;
		// Within 0.5 units horizontally the enemy stops moving but keeps the run animation.
		if (!(direction.magnitude < 0.5f))
		{
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, 0f);
			Vector3 trueDirection = base.transform.TransformDirection(Vector3.forward);
			// Forward speed is scaled by how well the facing matches the wanted direction, clamped
			// to 0–1. Facing 60° off gives half speed, and 90° or more gives none, so the enemy
			// turns in place before advancing.
			float directionDot = Vector3.Dot(trueDirection, direction.normalized);
			directionDot = Mathf.Clamp01(directionDot);
			direction = trueDirection * speed * directionDot;
			base.transform.position += direction * Time.deltaTime;
			anim.GetComponent<Animation>().CrossFade("run");
		}
		else
		{
			anim.GetComponent<Animation>().CrossFade("run");
		}
	}

	private void Update()
	{
		if (target == null)
		{
			return;
		}
		if (state == State.IDLE)
		{
			// Idle still watches for the player, so it can enter ATTACK before the 5 to 10 s timer
			// runs out.
			checkAttackPlayer();
			timeIdle += Time.deltaTime;
			if (timeIdle > timeEclaseIdle)
			{
				state = State.GORANDOM;
			}
		}
		else if (state == State.ATTACK)
		{
			if (CanSeeTarget())
			{
				if (!isAttacking)
				{
					Vector3 position = target.position;
					float distance = Vector3.Distance(base.transform.position, target.position);
					position = target.position;
					// Beyond shootRange the enemy advances; inside it only turns, holding its
					// ground while lining up.
					if (distance > shootRange)
					{
						MoveTowards(position);
					}
					else
					{
						RotateTowards(position);
					}
					Vector3 trueDirection = base.transform.TransformDirection(Vector3.forward);
					Vector3 direction = position - base.transform.position;
					direction.y = 0f;
					float angle = Vector3.Angle(direction, trueDirection);
					// Fires only when closer than shootRange and facing within shootAngle degrees
					// (4 by default) of the player.
					if (distance < shootRange && angle < shootAngle)
					{
						// Shoot sets isAttacking before its first wait, so this branch is skipped
						// until the bite finishes.
						StartCoroutine("Shoot");
					}
				}
			}
			else
			{
				state = State.GOTOLASTPOSTARGET;
				findNext = true;
				if (target != null)
				{
					// The last seen position becomes the path goal for GOTOLASTPOSTARGET.
					targetRandom.Set(target.position.x, target.position.y, target.position.z);
				}
			}
		}
		else if (state == State.GORANDOM || state == State.GOTOLASTPOSTARGET)
		{
			// Even if this switches to ATTACK, the path step below still runs for the current
			// frame.
			checkAttackPlayer();
			FindPath();
			if (Path.Count > 0)
			{
				MoveMethod();
			}
			else if (Random.Range(0, 100) > 50)
			{
				// An empty Path means the enemy arrived or found no route. Random.Range(0, 100) >
				// 50 passes for 51 to 99, so 49 times in 100 it idles; otherwise it picks a fresh
				// random waypoint.
				state = State.IDLE;
				timeIdle = 0f;
				timeEclaseIdle = 5f + Random.Range(0f, 5f);
				anim.GetComponent<Animation>().CrossFade("idle");
			}
			else
			{
				findNext = true;
				targetRandom = nodeArrayPoints.GetChild(Random.Range(0, nodeArrayPoints.transform.childCount)).position;
			}
		}
	}

	private void FindPath()
	{
		// Recomputes only when findNext is set, so the search runs once per destination rather
		// than every frame.
		if (findNext)
		{
			FindPath(base.transform.position, targetRandom);
			findNext = false;
		}
	}

	private void MoveMethod()
	{
		if (Path.Count <= 0)
		{
			return;
		}
		// The direction is not flattened, so movement follows height changes between nodes while
		// the rotation keeps only yaw.
		Vector3 direction = (Path[0] - base.transform.position).normalized;
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, 0f);
		base.transform.position += direction * Time.deltaTime * speed;
		anim.GetComponent<Animation>().CrossFade("run");
		Vector3 distanceFromDestination = base.transform.position - Path[0];
		distanceFromDestination.y = 0f;
		float magnitude = distanceFromDestination.magnitude;
		// A node counts as reached within 1 unit horizontally, and the next node becomes the goal.
		if (magnitude < 1f)
		{
			Path.RemoveAt(0);
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(base.transform.position, attackRange);
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(base.transform.position, shootRange);
		Gizmos.color = Color.red;
		// Path nodes are drawn as red spheres of radius 3, alongside the red attack and blue shoot
		// range spheres.
		if (Path.Count > 0)
		{
			for (int i = 0; i < Path.Count; i++)
			{
				Gizmos.DrawSphere(Path[i], 3f);
			}
		}
	}
}
