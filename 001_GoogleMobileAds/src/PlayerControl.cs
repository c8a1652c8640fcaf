/*
 * Drives the player's mech each frame from Control Freak 2 input. The movement stick strafes or
 * walks the body while turning it toward the mouse-driven aim yaw, the camera rig follows within a
 * height band, and four fire buttons spend bullets, rockets, homing missiles and petrol. Health,
 * ammunition and score are loaded from PlayerPrefs in Start, shown on Canvas text labels, and
 * written back by saveInfo on death or when a level is cleared. Other objects call the inc* and
 * addScore methods on pickups, MonsterDamage on hits, initNumEnemy with the enemy count and
 * checkWin after each kill; apart from initNumEnemy, these need Start to have run first, since
 * they write to labels that Start looks up.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class PlayerControl : MonoBehaviour {
	public Text textHPeffect;
	public GameObject objAnim;
	public Transform body;
	public Transform chassisCam;
	public Transform target;
	public Transform camPos;
	public GameObject muzzleEffectPlace;
	public GameObject muzzleEffectPlace2;
	public GameObject muzzleEffect1;
	public GameObject muzzleEffect2;
	public GameObject bullet;
	public GameObject rocket;
	public GameObject missile;
	public GameObject fireGunObject;
	public GameObject gunLeft;
	public GameObject gunRight;
	public GameObject bodyExplode;
	/// <summary>
	/// Accumulated aim yaw in degrees, built from Mouse X times the sensitivity; it is never
	/// wrapped, so it can pass 360, and it is only used inside Euler angles.
	/// </summary>
	float aimVertRaw;
	float aimHorzRaw;
	float aimHorz;
	float aimVert;
	float aimHorzDisplay;
	float aimVertDisplay;
	public float aimSmoothingTime = 0.1f;
	float aimHorzDampVel;
	float aimVertDampVel;
	bool isAttacking;
	Transform mainCam;
	/// <summary>
	/// Seconds until the next bullet may fire.
	/// </summary>
	float cooldown;
	/// <summary>
	/// Alternates each shot between the first and second muzzle.
	/// </summary>
	bool gunLeftOrRight;
	float sensitivy = 1;
	public int hpPlayer = 2000;
	public int numBullet = 100;
	public int numMissile = 10;
	public int numRocket = 10;
	public int numPetrol = 100;
	/// <summary>
	/// True while a footstep coroutine is waiting, so only one is queued at a time.
	/// </summary>
	bool soundWalking;
	/// <summary>
	/// Enemy locked by the Fire3 search; it stays set after the button is released and is handed to
	/// the next missile.
	/// </summary>
	GameObject targetEnemy;
	bool findTarget;
	Text textScore;
	Text textEnemy;
	Text textHP;
	Text textBullet;
	Text textRocket;
	Text textMissile;
	Text textPetrol;
	public Image imageTarget;
	int score;
	int numEnemy;
	/// <summary>
	/// Seconds of flame use counted toward the next unit of petrol.
	/// </summary>
	float timeFirePetrol;
	bool isFiring;
	Transform toast;
	// Use this for initialization
	void Start () {
		score = PlayerPrefs.GetInt("score",0);
		// The stored sensitivity is divided by 50, so the default of 100 gives a multiplier of 2
		// on Mouse X.
		sensitivy = PlayerPrefs.GetFloat("sensitivy",100)/50;
		objAnim.GetComponent<Animation> ()["Idle"].speed = 0.5f;
		objAnim.GetComponent<Animation> ()["Walk"].speed = 2;
		objAnim.GetComponent<Animation> ()["Back"].speed = 2;
		objAnim.GetComponent<Animation> ()["Left"].speed = 2;
		objAnim.GetComponent<Animation> ()["Right"].speed = 2;
		mainCam = GameObject.FindWithTag ("MainCamera").transform;
		mainCam.LookAt (target);
		// Both flame particle children start stopped; Fire4 starts them.
		fireGunObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop();
		fireGunObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop();
		Transform canvas = GameObject.Find("Canvas").transform;
		toast = canvas.FindChild("Toast");
		textHP = canvas.FindChild("TextHP").GetComponent<Text>();
		textBullet = canvas.FindChild("TextBullet").GetComponent<Text>();
		textRocket = canvas.FindChild("TextRocket").GetComponent<Text>();
		textMissile = canvas.FindChild("TextMissile").GetComponent<Text>();
		textPetrol = canvas.FindChild("TextPetrol").GetComponent<Text>();
		textEnemy = canvas.FindChild("TextTarget").GetComponent<Text>();
		textScore = canvas.FindChild("TextScore").GetComponent<Text>();
		// The saved values replace the inspector values of the public fields; with no save the
		// player starts with 100 health, 1000 bullets, 3 rockets, 3 missiles and 5 petrol.
		hpPlayer = PlayerPrefs.GetInt("hp",100);
		numBullet = PlayerPrefs.GetInt("bullet",1000);
		numRocket =PlayerPrefs.GetInt("rocket",3);
		numMissile = PlayerPrefs.GetInt("missile",3);
		numPetrol = PlayerPrefs.GetInt("petrol",5);
		score = PlayerPrefs.GetInt("score",0);
		Text level = canvas.FindChild("TextLevel").GetComponent<Text>();
		level.text = "Level " + PlayerPrefs.GetInt("level",1);
		textHP.text = "Health "+hpPlayer;
		textRocket.text = "Rocket : "+numRocket;
		textMissile.text = "Missile : "+numMissile;
		textBullet.text = "Bullet : "+numBullet;
		textPetrol.text = "Petrol : "+numPetrol;
		textScore.text = "Score : "+score;
	}
	/// <summary>
	/// Polls every half second until Start has found the label, so a count passed to initNumEnemy
	/// before Start still reaches the screen.
	/// </summary>
	IEnumerator setTextEnemy(int v) {
		while(textEnemy==null){
			yield return new WaitForSeconds (0.5f);
		}
		textEnemy.text = "Target : "+v;
	}
	public void initNumEnemy(int value){
		numEnemy = value;
		StartCoroutine (setTextEnemy(numEnemy));
	}
	/// <summary>
	/// Shows the message for 1.5 seconds; callers only start it while the toast is hidden, so one
	/// message is shown at a time.
	/// </summary>
	IEnumerator showToast(string str) {
		toast.gameObject.SetActive(true);
		toast.GetComponent<Text>().text = str;
		yield return new WaitForSeconds (1.5f);
		toast.gameObject.SetActive(false);
	}
	/// <summary>
	/// Pickup hooks add the signed amount with no upper limit and refresh the matching label.
	/// </summary>
	public void incHP(int value){
		hpPlayer += value;
		textHP.text = "Health "+hpPlayer;
	}
	public void incBullet(int value){
		numBullet += value;
		textBullet.text = "Bullet : "+numBullet;
	}
	public void incMissile(int value){
		numMissile += value;
		textMissile.text = "Missile : "+numMissile;
	}
	public void incRocket(int value){
		numRocket += value;
		textRocket.text = "Rocket : "+numRocket;
	}
	public void incPetrol(int value){
		numPetrol += value;
		textPetrol.text = "Petrol : "+numPetrol;
	}
	public void addScore(int value){
		score += value;
		textScore.text = "Score : "+score;
	}
	/// <summary>
	/// Hits are ignored once health has reached zero, so a dead player is not damaged or exploded
	/// twice.
	/// </summary>
	public void MonsterDamage(int damage){
		if (hpPlayer <= 0)
			return;
		hpPlayer -= damage;
	
		// The floating damage number sits under the first Canvas child, anchored at the viewport
		// point five units above the player; if that point is behind the camera, the anchors stay
		// as instantiated. It is destroyed after one second.
		Text textHPeffect2 = Instantiate (textHPeffect, GameObject.Find ("Canvas").transform.GetChild (0)) as Text;
		textHPeffect2.text = "-" + damage;
		textHPeffect2.rectTransform.localPosition = new Vector3 (0, 0, 0);
		textHPeffect2.rectTransform.localScale = new Vector3 (1, 1, 1);
		Vector3 damagePosition = Camera.main.WorldToViewportPoint (transform.position+new Vector3 (0, 5, 0));
		if (damagePosition.z > 0) {
			textHPeffect2.rectTransform.anchorMin = damagePosition;
			textHPeffect2.rectTransform.anchorMax = damagePosition;
		}
		Destroy(textHPeffect2.gameObject,1);
		// On death, health is clamped to zero, the explosion is spawned, progress is saved and the
		// player object is disabled, which also stops Update and its coroutines.
		if (hpPlayer <= 0) {
			hpPlayer = 0;
			Instantiate (bodyExplode, transform.position, transform.rotation);
		
			saveInfo ();
			this.gameObject.SetActive (false);
		}
		textHP.text = "Health "+hpPlayer;
	}
	// Update is called once per frame
	void Update () {
		float yAxis = 0;
		float xAxis = 0;
		bool h = ControlFreak2.CF2Input.GetButton("Fire1");
		bool f2 = ControlFreak2.CF2Input.GetButtonDown("Fire2");
		bool f3 = ControlFreak2.CF2Input.GetButtonDown("Fire3");
		bool f3up = ControlFreak2.CF2Input.GetButtonUp("Fire3");
		bool f4 = ControlFreak2.CF2Input.GetButtonDown("Fire4");
		bool f4up = ControlFreak2.CF2Input.GetButtonUp("Fire4");
		bool up = ControlFreak2.CF2Input.GetButton("Up");
		bool down = ControlFreak2.CF2Input.GetButton("Down");
		float xl = ControlFreak2.CF2Input.GetAxis ("Horizontal");
		float yl = ControlFreak2.CF2Input.GetAxis ("Vertical");
		xAxis = ControlFreak2.CF2Input.GetAxis ("Mouse X");
		yAxis = -ControlFreak2.CF2Input.GetAxis ("Mouse Y");
		// With the stick centred (both axes under 0.01) and no attack running, the idle animation
		// plays and the footstep audio stops.
		if (Mathf.Abs (xl) < 0.01f && Mathf.Abs (yl) < 0.01f && !isAttacking) {
			objAnim.GetComponent<Animation> ().CrossFade ("Idle");
			GetComponent<AudioSource> ().Stop ();
		}
		// Horizontal input strafes along the body's right axis at 6.5 units per second and eases
		// the yaw toward the aim yaw offset by the stick angle; Slerp by twice the frame time
		// closes a fraction of the gap each frame. Fully right (1, 0) gives angle 0, so the target
		// is exactly aimHorzRaw; fully left (-1, 0) gives 180, which the added 180 cancels.
		if (Mathf.Abs (xl) > 0.01f) {
			float angle2 = Mathf.Rad2Deg * Mathf.Atan2 (yl, xl);
			if (xl > 0) {
				objAnim.GetComponent<Animation> ().CrossFade ("Left");
				transform.rotation = Quaternion.Slerp (
					transform.rotation, 
					Quaternion.Euler (0, aimHorzRaw - angle2, 0), 
					Time.deltaTime * 2f
				);
				transform.position += transform.right * 6.5f * Time.deltaTime;
			} else if (xl < 0) {
				objAnim.GetComponent<Animation> ().CrossFade ("Right");
				transform.rotation = Quaternion.Slerp (
					transform.rotation, 
					Quaternion.Euler (0, aimHorzRaw - angle2 +180, 0), 
					Time.deltaTime * 2f
				);
				transform.position -= transform.right * 6.5f * Time.deltaTime;
			}
			if(!soundWalking){
				StartCoroutine(playSoundLeftRight());
			}
		}
		// Vertical input walks forward at 20 or backward at 6.5 units per second. The 90 and 270
		// offsets cancel the stick angle for pure input: (0, 1) gives 90, so the target is
		// aimHorzRaw; (0, -1) gives -90, so the target is aimHorzRaw + 360, the same heading.
		// Diagonal input runs both branches in one frame.
		if (Mathf.Abs (yl) > 0.01f) {
			float angle = Mathf.Rad2Deg * Mathf.Atan2 (yl , xl);
			if (yl > 0) {
				objAnim.GetComponent<Animation> ().CrossFade ("Walk");
				transform.rotation = Quaternion.Slerp (
					transform.rotation, 
					Quaternion.Euler (0, aimHorzRaw - angle + 90, 0), 
					Time.deltaTime * 2f
				);
				transform.position += transform.forward * 20 * Time.deltaTime;
			
				if(!soundWalking){
					StartCoroutine(playSoundWalking());
				}
			} else if (yl < 0) {
				objAnim.GetComponent<Animation> ().CrossFade ("Back");
				transform.rotation = Quaternion.Slerp (
					transform.rotation, 
					Quaternion.Euler (0, aimHorzRaw - angle + 270, 0), 
					Time.deltaTime * 2f
				);
				transform.position -= transform.forward * 6.5f * Time.deltaTime;
			
				if(!soundWalking){
					StartCoroutine(playSoundLeftRight());
				}
			}
		}
		// The camera holder moves a tenth of its remaining distance to camPos every frame, so it
		// trails smoothly; camPos rises or falls at 5 units per second and is kept between 3 and
		// 16 units above the player.
		aimHorzRaw +=xAxis*sensitivy;
		chassisCam.position += (camPos.position - chassisCam.position)*0.1f;
		if (up) {
			camPos.position += new Vector3 (0,Time.deltaTime*5,0);
		}
		if (down) {
			camPos.position -= new Vector3 (0,Time.deltaTime*5,0);
		}
		if (camPos.position.y < transform.position.y + 3) {
			camPos.position = new Vector3(camPos.position.x,transform.position.y + 3,camPos.position.z);
		}
		if (camPos.position.y > transform.position.y + 16) {
			camPos.position = new Vector3(camPos.position.x,transform.position.y + 16,camPos.position.z);
		}
		chassisCam.LookAt (target);
		// Outside an attack, the upper body is turned so that its world yaw equals the aim yaw,
		// whatever way the legs face.
		if (!isAttacking) {
			body.rotation = transform.rotation * Quaternion.Euler (new Vector3 (0, aimHorzRaw - transform.rotation.eulerAngles.y, 0));
		}
		if (cooldown > 0) {
			cooldown -= Time.deltaTime;
		}
		// Holding Fire1 spins both barrels at 800 degrees per second even with no ammo. The
		// cooldown gains 0.1 rather than being set to it, which keeps leftover time, so fire
		// averages ten shots per second while frames take under 0.1 seconds. Each shot leaves the
		// other muzzle from the previous one, pushed by a forward force of 5000.
		if (h) {
			gunLeft.transform.Rotate(new Vector3(0, 0, Time.deltaTime*800));
			gunRight.transform.Rotate(new Vector3(0, 0, Time.deltaTime*800));
			if (numBullet > 0) {
				if (cooldown <= 0) {
					cooldown += 0.1f;
					if (gunLeftOrRight) {
						GameObject temp = Instantiate (bullet, muzzleEffectPlace.transform.position, muzzleEffectPlace.transform.rotation) as GameObject;
						temp.GetComponent<Rigidbody>().AddForce(temp.transform.forward*5000);
						muzzleEffect1.SetActive (true);
						muzzleEffect2.SetActive (false);
					} else {
						GameObject temp = Instantiate (bullet, muzzleEffectPlace2.transform.position, muzzleEffectPlace2.transform.rotation) as GameObject;
						temp.GetComponent<Rigidbody>().AddForce(temp.transform.forward*5000);
						muzzleEffect1.SetActive (false);
						muzzleEffect2.SetActive (true);
					}
					gunLeftOrRight = !gunLeftOrRight;
					numBullet-=1;
					textBullet.text = "Bullet : "+numBullet;
				}
			} else {
				if (!toast.gameObject.active) {
					StartCoroutine (showToast ("Empty Bullet!!!\n Find more"));
				}
			}
		} else {
			muzzleEffect1.SetActive (false);
			muzzleEffect2.SetActive (false);
		}
		// Each Fire2 press spends one rocket, fired from the first muzzle.
		if (f2) {
			if (numRocket > 0) {
				numRocket-=1;
				Instantiate (rocket, muzzleEffectPlace.transform.position, muzzleEffectPlace.transform.rotation);
				textRocket.text = "Rocket : "+numRocket;
			} else {
				if (!toast.gameObject.active) {
					StartCoroutine (showToast ("Empty Rocket!!!\n Find more"));
				}
			}
			
		}
		// The lock marker follows the target at the point five units above it and keeps its
		// previous anchors while the target is behind the camera.
		if (targetEnemy != null) {
			imageTarget.enabled = true;
			Vector3 targetPosition = Camera.main.WorldToViewportPoint (targetEnemy.transform.position+new Vector3 (0, 5, 0));
			if (targetPosition.z > 0) {
				imageTarget.rectTransform.anchorMin = targetPosition;
				imageTarget.rectTransform.anchorMax = targetPosition;
			}
		} else {
			imageTarget.enabled = false;
		}
		// While Fire3 is held, each Enemy-tagged object in front of the camera is measured in
		// pixels from the screen centre, and the nearest under 10000 becomes the target; flipping
		// y mirrors about the centre and leaves that distance unchanged. If none qualifies, the
		// earlier target is kept.
		if (findTarget) {
			GameObject[] listEnemy = GameObject.FindGameObjectsWithTag("Enemy");
			float minR = 10000;
			foreach(GameObject item in listEnemy){
				if(item!=null){
					Vector3 targetPosition = Camera.main.WorldToScreenPoint (item.transform.position+new Vector3 (0, 5, 0));
					targetPosition = new Vector3(targetPosition.x,Screen.height-targetPosition.y,targetPosition.z);
					float r = Vector2.Distance(new Vector2(targetPosition.x,targetPosition.y),new Vector2(Screen.width*0.5f,Screen.height*0.5f));
					if(r<minR && targetPosition.z>0){
						minR = r;
						targetEnemy = item;
					}
				}
			}
		}
		if(f3){
			findTarget = true;
			imageTarget.GetComponent<Animation>().Play("aim");
		}
		// Releasing Fire3 ends the search and fires one missile at whatever targetEnemy holds,
		// which is null if nothing has been locked.
		if (f3up) {
			findTarget = false;
			if (numMissile > 0) {
				numMissile-=1;
				GameObject g = Instantiate (missile, muzzleEffectPlace.transform.position, muzzleEffectPlace.transform.rotation) as GameObject;
				g.GetComponent<MyMissle>().setTarget(targetEnemy);
				textMissile.text = "Missile : "+numMissile;
			} else {
				if (!toast.gameObject.active) {
					StartCoroutine (showToast ("Empty Missile!!!\n Find more"));
				}
			}
		}
		
		// With no petrol, the return leaves Update for this frame, so the release and fuel-drain
		// steps below are skipped for that frame.
		if (f4) {
			if (numPetrol <= 0) {
				numPetrol = 0;
				textPetrol.text = "Petrol : "+numPetrol;
				if (!toast.gameObject.active) {
					StartCoroutine (showToast ("Empty Petrol!!!\n Find more"));
				}
				return;
			}
			isFiring = true;
			fireGunObject.GetComponent<BoxCollider>().enabled = true;
			fireGunObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Play();
			fireGunObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Play();
			if (!fireGunObject.GetComponent<AudioSource>().isPlaying){
				fireGunObject.GetComponent<AudioSource>().Play();
			}
		}
		if (f4up) {
			isFiring = false;
			fireGunObject.GetComponent<AudioSource>().Stop();
			fireGunObject.GetComponent<BoxCollider>().enabled = false;
			fireGunObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop();
			fireGunObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop();
		}
		// Flame use drains one petrol per full second held; the timer is reset to zero, which
		// drops the time past one second.
		if (isFiring) {
			timeFirePetrol +=Time.deltaTime;
			if(timeFirePetrol>1){
				timeFirePetrol = 0;
				numPetrol -=1;
				// The flame stops when the count reaches zero, as the Fire4 check does.
				if (numPetrol <= 0) {
					numPetrol = 0;
					isFiring = false;
					fireGunObject.GetComponent<AudioSource>().Stop();
					fireGunObject.GetComponent<BoxCollider>().enabled = false;
					fireGunObject.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop();
					fireGunObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop();
					if (!toast.gameObject.active) {
						StartCoroutine (showToast ("Empty Petrol!!!\n Find more"));
					}
				}
				textPetrol.text = "Petrol : "+numPetrol;
			}
		}
	}
	/// <summary>
	/// Footstep audio replays after 0.3 seconds for forward walking and after 0.48 seconds for
	/// strafing or backing; the flag blocks a second coroutine until the sound has started.
	/// </summary>
	IEnumerator playSoundWalking(){
		soundWalking = true;
		yield return new WaitForSeconds (0.3f);
		GetComponent<AudioSource> ().Play ();
		soundWalking = false;
	}
	IEnumerator playSoundLeftRight(){
		soundWalking = true;
		yield return new WaitForSeconds (0.48f);
		GetComponent<AudioSource> ().Play ();
		soundWalking = false;
	}
	/// <summary>
	/// Persists the counters under the keys Start reads; level and levelPass are written by
	/// checkWin.
	/// </summary>
	public void saveInfo(){
		PlayerPrefs.SetInt("hp", hpPlayer);
		PlayerPrefs.SetInt("bullet", numBullet);
		PlayerPrefs.SetInt("rocket", numRocket);
		PlayerPrefs.SetInt("missile", numMissile);
		PlayerPrefs.SetInt("petrol", numPetrol);
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.Save ();
	}
	IEnumerator showPanelWin(){
		yield return new WaitForSeconds (3);
		GameObject.Find ("CF2-Rig").transform.FindChild ("CF2-Canvas").transform.FindChild("PanelWin").gameObject.SetActive (true);
	}
	/// <summary>
	/// Called once per kill; when the count reaches zero, the next level is stored and the win
	/// panel appears three seconds later. For example, winning level 3 with levelPass 3 stores
	/// level 4 and levelPass 4, while winning level 1 with levelPass 3 stores level 2 and leaves
	/// levelPass at 3.
	/// </summary>
	public void checkWin(){
		numEnemy -= 1;
		textEnemy.text = "Target:"+numEnemy;
		// levelPass is the highest unlocked level; it only rises when the level just won was the
		// newest one reached, that is when the next level is beyond it.
		if (numEnemy <= 0) {
			int level = PlayerPrefs.GetInt("level",1);
			int levelPass = PlayerPrefs.GetInt("levelPass",1);
			level +=1;
			if(level > levelPass){
				levelPass +=1;
				PlayerPrefs.SetInt("levelPass", levelPass);
				PlayerPrefs.Save ();
			}
			saveInfo();
			PlayerPrefs.SetInt("level",level);
			PlayerPrefs.Save ();
			StartCoroutine(showPanelWin());
		}
		
	}
	/// <summary>
	/// Plays the jump animation and holds isAttacking for two seconds, which blocks the idle switch
	/// and the upper-body aim in Update.
	/// </summary>
	IEnumerator attack2(){
		isAttacking = true;
		objAnim.GetComponent<Animation> ().CrossFade ("Jump");
		yield return new WaitForSeconds (2);
		isAttacking = false;
	}
}
