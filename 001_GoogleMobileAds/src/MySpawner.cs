/*
 * Spawns enemies and pickup items for the current level, which is read from PlayerPrefs in Start.
 * Start takes per-type enemy counts from a per-level table, tells the player the total, and seeds
 * eight random start delays. Each Update runs a separate timer per enemy type and one for items.
 * When a timer expires, it places a prefab at a random child of the randomPos waypoint root. Enemy
 * spawns pause while the number of live "Enemy"-tagged objects is at the level's cap.
 */
using UnityEngine;

public class MySpawner : MonoBehaviour
{
    /// <summary>
    /// Saved level, defaulting to 1. It selects the count table and scales both the item limit (5 +
    /// level) and the enemy cap (5 + level / 5).
    /// </summary>
    int level;
    public Transform randomPos;

    public GameObject objectGen1;
    public GameObject objectGen2;
    public GameObject objectGen3;
    public GameObject objectGen4;
    public GameObject objectGen5;
    public GameObject objectGen6;
    public GameObject objectGen7;
    public GameObject objectGen8;

    /// <summary>
    /// Item prefabs chosen by index 0–4 in Update, so all five slots must be assigned.
    /// </summary>
    public GameObject[] objectItem;

    /// <summary>
    /// Per-type delay in seconds before the next spawn, first set in Start and redrawn after each
    /// spawn.
    /// </summary>
    float nextTimeRandom1 = 1;
    float nextTimeRandom2 = 1;
    float nextTimeRandom3 = 1;
    float nextTimeRandom4 = 1;
    float nextTimeRandom5 = 1;
    float nextTimeRandom6 = 1;
    float nextTimeRandom7 = 1;
    float nextTimeRandom8 = 1;

    /// <summary>
    /// Seconds accumulated since the last spawn of each type; they only advance while that type
    /// still has enemies left.
    /// </summary>
    float time1;
    float time2;
    float time3;
    float time4;
    float time5;
    float time6;
    float time7;
    float time8;
    float timeGenItem;

    /// <summary>
    /// Enemies of each type still to spawn, counted down by one per spawn.
    /// </summary>
    int numEnemy1;
    int numEnemy2;
    int numEnemy3;
    int numEnemy4;
    int numEnemy5;
    int numEnemy6;
    int numEnemy7;
    int numEnemy8;
    int numItem;
    /// <summary>
    /// Extra seconds (0, 2, 4, 6 or 8) added to the 20-second item interval.
    /// </summary>
    int timeGenNextRandom;

    /// <summary>
    /// Total enemies planned for the level, computed once in Start.
    /// </summary>
    public int numEnemy;

    /// <summary>
    /// Returns the enemy counts for the current level. Any level without a case, including 0 or
    /// anything above 20, gets the default set.
    /// </summary>
    public structNumberEnemy getEnemyBeastInLevel()
    {
        // Fallback set for levels outside 1–20.
        structNumberEnemy ns = new structNumberEnemy(5, 2, 2, 2, 4);
        switch (level)
        {
            case 1:
                ns = new structNumberEnemy(10, 1, 0, 0, 1);
                break;
            case 2:
                ns = new structNumberEnemy(20, 1, 0, 1, 0);
                break;
            case 3:
                ns = new structNumberEnemy(24, 8, 1, 0, 0);
                break;
            case 4:
                ns = new structNumberEnemy(30, 4, 6, 1, 1);
                break;
            case 5:
                ns = new structNumberEnemy(20, 20, 6, 0, 0);
                break;
            case 6:
                ns = new structNumberEnemy(24, 16, 4, 0, 2);
                break;
            case 7:
                ns = new structNumberEnemy(10, 10, 4, 1, 0);
                break;
            case 8:
                ns = new structNumberEnemy(15, 10, 5, 2, 1);
                break;
            case 9:
                ns = new structNumberEnemy(20, 15, 8, 4, 0);
                break;
            case 10:
                ns = new structNumberEnemy(6, 10, 10, 6, 1);
                break;
            case 11:
                ns = new structNumberEnemy(24, 24, 26, 18, 5);
                break;
            case 12:
                ns = new structNumberEnemy(15, 25, 10, 10, 6);
                break;
            case 13:
                // From level 13 the table passes six counts, and from level 16 seven.
                ns = new structNumberEnemy(20, 14, 25, 12, 2, 1);
                break;
            case 14:
                ns = new structNumberEnemy(0, 18, 12, 15, 14, 1);
                break;
            case 15:
                ns = new structNumberEnemy(18, 2, 2, 12, 2, 3);
                break;
            case 16:
                ns = new structNumberEnemy(0, 10, 12, 18, 4, 5,1);
                break;
            case 17:
                ns = new structNumberEnemy(10, 0, 8, 30, 8, 1,2);
                break;
            case 18:
                ns = new structNumberEnemy(15, 10, 12, 12, 2, 1,3);
                break;
            case 19:
                ns = new structNumberEnemy(10, 20, 22, 2, 6, 2, 6);
                break;
            case 20:
                ns = new structNumberEnemy(50, 24, 22, 32, 18, 12, 9);
                break;
        }

        return ns;
    }

    // Use this for initialization
    void Start()
    {
        level = PlayerPrefs.GetInt("level", 1);

        // Falls back to the object tagged "WPPathfinder". If none exists, the lookup returns null
        // and reading .transform throws.
        if (randomPos == null)
        {
            randomPos = GameObject.FindGameObjectWithTag("WPPathfinder").transform;
        }

        // Start delays grow by type, so the first spawns are staggered. For example, type 3 waits
        // 4.4–12 s and types 6–8 wait 11.4–18 s.
        nextTimeRandom1 = Random.Range(3.0f, 6.0f);
        nextTimeRandom2 = Random.Range(3.0f, 6.0f);
        nextTimeRandom3 = Random.Range(2.2f, 6.0f) * 2;
        nextTimeRandom4 = Random.Range(3.5f, 6.0f) * 2;
        nextTimeRandom5 = Random.Range(3.5f, 5.0f) * 2;
        nextTimeRandom6 = Random.Range(3.8f, 6.0f)*3;
        nextTimeRandom7 = Random.Range(3.8f, 6.0f)*3;
        nextTimeRandom8 = Random.Range(3.8f, 6.0f) * 3;

        structNumberEnemy ns = getEnemyBeastInLevel();
        numEnemy1 = ns.numSpider1;
        numEnemy2 = ns.numSpider2;
        numEnemy3 = ns.numSpider3;
        numEnemy4 = ns.numDino1;
        numEnemy5 = ns.numDino2;
        numEnemy6 = ns.numDino3;
        numEnemy7 = ns.numDino4;
        numEnemy8 = ns.numDino5;

        // The sum covers all eight counts and is handed to PlayerControl.initNumEnemy. The scene
        // must therefore contain a "Player"-tagged object with that component.
        numEnemy = numEnemy1 + numEnemy2 + numEnemy3 + numEnemy4 + numEnemy5 + numEnemy6 + numEnemy7 + numEnemy8;

        Debug.Log("num Enemy " + numEnemy);

        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<PlayerControl>().initNumEnemy(numEnemy);

        time1 = 0;
        time2 = 0;
        time3 = 0;
        time4 = 0;
        time5 = 0;
        time6 = 0;
        time7 = 0;
        time8 = 0;
        numItem = 0;

        // Random.Range with int arguments excludes the upper bound, so this yields 0–4 doubled.
        // The first item therefore appears after 20–28 s.
        timeGenNextRandom = Random.Range(0, 5) * 2;
    }

	// Update is called once per frame
	void Update () {
        //gen items
        if (numItem < 5 + level) 
        {
            timeGenItem += Time.deltaTime;

            if (timeGenItem > 20 + timeGenNextRandom)
            {
                // The timer resets even if the item check below skips spawning, so a crowded field
                // costs a whole 20–28 s interval.
                timeGenItem = 0;
                timeGenNextRandom = Random.Range(0, 5) * 2;

                GameObject[] os = GameObject.FindGameObjectsWithTag("Item");
                // Skips this interval if six or more "Item" objects already exist in the scene.
                if (os.Length < 6)
                {
                    int ind = 0;
                    // Integer roll 0–99 gives 30% hp, 30% money, 20% bom, 10% timer and 10% star.
                    int randomtype = Random.Range(0, 100);
                    if (randomtype < 30)
                    {
                        ind = 0;//hp
                    }
                    if (randomtype >= 30 && randomtype < 60)
                    {
                        ind = 1;//money
                    }
                    if (randomtype >= 60 && randomtype < 80)
                    {
                        ind = 2;//bom
                    }
                    if (randomtype >= 80 && randomtype < 90)
                    {
                        ind = 3;//timer
                    }
                    if (randomtype >= 90 && randomtype <= 100)
                    {
                        ind = 4;//star
                    }

                    // The int range gives horizontal offsets of -4, -2, 0 or 2 on X and Z, 8 units
                    // above a random waypoint child. randomPos must have at least one child.
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(Random.Range(-2, 2) * 2, 8.0f, Random.Range(-2, 2) * 2);
                    // The 90° X rotation lays the item flat, facing up or down.
                    Instantiate(objectItem[ind], pos, Quaternion.Euler(90, 0, 0));

                    numItem++;
                }
            }
        }
        


        //spider1
        if (numEnemy1 > 0)
        {
            time1 += Time.deltaTime;

            if (time1 > nextTimeRandom1)
            {
                // Every spawn attempt searches the scene by tag, and this repeats each frame while
                // a timer is due and the cap is full.
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                // Integer division sets the cap at 5 for levels 1–4, 7 at level 10 and 9 at level
                // 20.
                if (enemys.Length < 5+level/5)
                {
                    // The timer resets only when a spawn succeeds, so a type blocked by the cap
                    // spawns on the first frame the enemy count drops below it.
                    time1 = 0;
                    // Follow-up delay of 4–20 s for this type and the next.
                    nextTimeRandom1 = Random.Range(1.0f, 5.0f) * 4;
                    // Float overload, so the spawn height is 1 to 1.5 units above the chosen
                    // waypoint.
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy1 = Instantiate(objectGen1, pos, Quaternion.identity);
                    // The counter decrements only after an actual spawn, so each planned enemy
                    // spawns exactly once.
                    numEnemy1--;
                }
            }
        }

        //spider2
        if (numEnemy2 > 0)
        {
            time2 += Time.deltaTime;

            if (time2 > nextTimeRandom2)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5+level/5)
                {
                    time2 = 0;
                    nextTimeRandom2 = Random.Range(1.0f, 5.0f) * 4;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy2 = Instantiate(objectGen2, pos, Quaternion.identity);

                    numEnemy2--;
                }
            }
        }

        //spider3
        if (numEnemy3 > 0)
        {
            time3 += Time.deltaTime;

            if (time3 > nextTimeRandom3)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5+level/5)
                {
                    time3 = 0;
                    // This type and the next wait 9–36 s between spawns.
                    nextTimeRandom3 = Random.Range(2.0f, 8.0f) * 4.5f;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy3 = Instantiate(objectGen3, pos, Quaternion.identity);

                    numEnemy3--;
                }
            }
        }

        //dino1
        if (numEnemy4 > 0)
        {
            time4 += Time.deltaTime;

            if (time4 > nextTimeRandom4)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5 + level / 5)
                {
                    time4 = 0;
                    nextTimeRandom4 = Random.Range(2.0f, 8.0f)*4.5f;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy4 = Instantiate(objectGen4, pos, Quaternion.identity);

                    numEnemy4--;
                }
            }
        }

        //dino2
        if (numEnemy5 > 0)
        {
            time5 += Time.deltaTime;

            if (time5 > nextTimeRandom5)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5+level/5)
                {
                    time5 = 0;
                    // Delay of 10–40 s for this type.
                    nextTimeRandom5 = Random.Range(2.0f, 8.0f)*5;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy5 = Instantiate(objectGen5, pos, Quaternion.identity);

                    numEnemy5--;
                }
            }
        }

        //dino3
        if (numEnemy6 > 0)
        {
            time6 += Time.deltaTime;

            if (time6 > nextTimeRandom6)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5 + level / 5)
                {
                    time6 = 0;
                    // The last two blocks use the longest delays, 12–60 s.
                    nextTimeRandom6 = Random.Range(2.0f, 10.0f) * 6;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy6 = Instantiate(objectGen6, pos, Quaternion.identity);

                    numEnemy6--;
                }
            }
        }

        //dino4
        if (numEnemy7 > 0)
        {
            time7 += Time.deltaTime;

            if (time7 > nextTimeRandom7)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

                if (enemys.Length < 5 + level / 5)
                {
                    time7 = 0;
                    nextTimeRandom7 = Random.Range(2.0f, 10.0f) * 6;
                    Vector3 pos = randomPos.GetChild(Random.Range(0, randomPos.transform.childCount)).position + new Vector3(0, Random.Range(1, 1.5f), 0);
                    GameObject enemy7 = Instantiate(objectGen7, pos, Quaternion.identity);

                    // Once every counter reaches zero, only the item timer keeps running.
                    numEnemy7--;
                }
            }
        }
	}
}
