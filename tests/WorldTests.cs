/*
 * Checks the battle world outside the weapons: pickups, enemy spawning and level targets, each
 * enemy's attacks, the win and death outcomes and two pieces of scenery. Each test builds a battle
 * with Battle, optionally overriding saved values with key and number pairs, places enemies with
 * Spawn and advances game time with Engine.Run or Engine.Frame. It then reads HUD texts,
 * PlayerPrefs and object state. Several sums below start from defaults seen in these tests: 3
 * rockets and 5 petrol.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests : GameTest
{
    [Fact]
    public void TouchedPickupsGiveTheirSupplyAndGo()
    {
        PlayerControl player = Battle(false, ("hp", 1000));
        // A visible "First Aid Kit" label must be in the scene when the battle starts.
        Assert.Contains(Engine.ActiveObjects(), g => g.GetComponent<Text>() && g.GetComponent<Text>().enabled && g.GetComponent<Text>().text == "First Aid Kit");
        string[] pickups = { "FistAidkit(Clone)", "PetrolItem(Clone)", "RocketItem(Clone)" };
        string[] gains = { "+350 Health", "+2L Petrol", "+3 Rocket" };
        for (int i = 0; i < 3; i++)
        {
            GameObject pickup = GameObject.Find(pickups[i]);
            // The player is put on the pickup's spot at ground height. One frame later the pickup
            // must be gone and its gain text shown.
            player.transform.position = new Vector3(pickup.transform.position.x, 0, pickup.transform.position.z);
            Engine.Frame(1f / 30);
            Assert.False(pickup);
            Assert.Contains(Engine.ActiveObjects(), g => g.GetComponent<Text>() && g.GetComponent<Text>().text == gains[i]);
        }
        // The totals are 1000 + 350 = 1350 health, 5 + 2 = 7 petrol and 3 + 3 = 6 rockets.
        Assert.Equal("Health 1350", TextOf("TextHP"));
        Assert.Equal("Petrol : 7", TextOf("TextPetrol"));
        Assert.Equal("Rocket : 6", TextOf("TextRocket"));
    }
}

public class SpawnerTests : GameTest
{
    static int Enemies()
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Length;
    }

    [Fact]
    public void TheLevelsEnemiesSpawnUnderTheLiveCapAndItemsDrop()
    {
        // A very high health keeps the player alive through 90 s of attacks, and level 1 is
        // expected to need 12 kills.
        Battle(true, ("hp", 100000));
        Assert.Equal("Target : 12", TextOf("TextTarget"));
        int items = GameObject.FindGameObjectsWithTag("Item").Length;
        int most = 0;
        // Sampled once a second, the most enemies alive at one time must reach exactly 5, the cap,
        // and at least one item must have been added by the end.
        for (int second = 0; second < 90; second++)
        {
            Engine.Run(1);
            most = System.Math.Max(most, Enemies());
        }
        Assert.Equal(5, most);
        Assert.True(GameObject.FindGameObjectsWithTag("Item").Length > items);
    }

    [Fact]
    public void SevenCountLevelsAndLevelsPastTwentyGetTheirMix()
    {
        // The second Battle call rebuilds the scene: level 16 needs 50 kills and level 21 needs
        // 15.
        Battle(true, ("level", 16));
        Assert.Equal("Target : 50", TextOf("TextTarget"));
        Battle(true, ("level", 21));
        Assert.Equal("Target : 15", TextOf("TextTarget"));
    }
}

public class EnemyTests : GameTest
{
    [Fact]
    public void EachSpiderInAttackModeBitesThePlayerInFront()
    {
        PlayerControl player = Battle(false, ("hp", 1000));
        // Three spider kinds stand 15 units from the player, each forced into attack mode.
        // AISpider uses the outer AItype enum, while the other two use their own nested ones.
        Spawn(s => s.objectGen1, 0, 15).GetComponent<AISpider>().AItypes = AItype.Attacker;
        Spawn(s => s.objectGen2, 15, 0).GetComponent<AIBigSpider>().AItypes = AIBigSpider.AItype.Attacker;
        Spawn(s => s.objectGen3, -15, 0).GetComponent<AISpiderGiant>().AItypes = AISpiderGiant.AItype.Attacker;
        Engine.Run(2);
        // After 2 s the three attackers together have taken 12 health, written as 3 * 2 * 2.
        Assert.Equal(1000 - 3 * 2 * 2, player.hpPlayer);
    }

    [Fact]
    public void TheMonsterWalksItsPathsBitesOnSightAndGoesWhereItLastSawThePlayer()
    {
        PlayerControl player = Battle(false, ("hp", 1000));
        // A monster 90 units away builds a path within one frame and moves over 5 units along it
        // in 2 s.
        AIMonster far = Spawn(s => s.objectGen4, 90, 0).GetComponent<AIMonster>();
        Engine.Frame(1f / 30);
        Vector3 start = far.transform.position;
        Assert.True(far.Path.Count > 0);
        Engine.Run(2);
        Assert.True(Vector3.Distance(start, far.transform.position) > 5);
        // A second monster 12 units ahead sees the player and bites within a second, taking 100 of
        // the 1000 health.
        AIMonster near = Spawn(s => s.objectGen4, 0, 12).GetComponent<AIMonster>();
        Engine.Run(1);
        Assert.Equal(900, player.hpPlayer);
        // A wall 30 wide, 30 high and 1 thick at z 6 stands between the player and the near
        // monster. Sight is lost, so 0.1 s later the player's position must be the last point of
        // the monster's path.
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(30, 30, 1);
        wall.transform.position = new Vector3(0, 5, 6);
        Engine.Run(0.1f);
        Assert.Equal(player.transform.position, near.Path.Last());
    }

    [Fact]
    public void TheCreatureChasesAndStrikes()
    {
        PlayerControl player = Battle(false, ("hp", 1000));
        // Starting 40 units ahead, the creature closes to between 10 and 20 in 2.5 s and strikes
        // for 2 health in that time.
        GameObject creature = Spawn(s => s.objectGen5, 0, 40);
        Engine.Run(2.5f);
        Assert.InRange(creature.transform.position.z, 10, 20);
        Assert.Equal(998, player.hpPlayer);
    }

    [Fact]
    public void HitboxDamageReachesTheBodyTimesItsMultiplier()
    {
        Battle();
        // The creature is spawned 90 units away so that it cannot strike during the test. With
        // DamageMult 2, 50 damage takes 100 from the body's 300, leaving 200; then 10 damage
        // becomes 20, leaving 180.
        GameObject creature = Spawn(s => s.objectGen5, 0, 90);
        DamageManager hitbox = creature.transform.FindChild("Hitbox").GetComponent<DamageManager>();
        Status status = creature.GetComponent<Status>();
        hitbox.DamageMult = 2;
        hitbox.ApplyDamage(50);
        Assert.Equal(200, status.health);
        // The Rigidbody is added before the second hit so that the hit's force vector, along +z,
        // can push it.
        Rigidbody body = creature.AddComponent<Rigidbody>();
        hitbox.ApplyDamage(10, new Vector3(0, 0, 50));
        Assert.Equal(180, status.health);
        Assert.True(body.velocity.z > 0);
    }
}

public class OutcomeTests : GameTest
{
    // The battle's twelve enemies on level 1, each killed; the first is hit again after death.
    static void KillTheLevel()
    {
        // Each enemy takes two 300-point hits. The win test expects a score of 12 × 100 = 1200, so
        // a second hit on a dead enemy must not score again.
        for (int i = 0; i < 12; i++)
        {
            Health enemy = Spawn(s => s.objectGen1, 0, 60).GetComponent<Health>();
            enemy.ChangeHealth(-300);
            enemy.ChangeHealth(-300);
        }
    }

    [Fact]
    public void KillingTheLastEnemyScoresUnlocksTheNextLevelAndShowsTheWin()
    {
        // With one level passed and level 1 in play, the last kill leaves no enemies, scores 1200
        // and sets both levelPass and level to 2. The target text loses its spaces at zero, and
        // the win panel appears within 3.1 s.
        Battle(false, ("level", 1), ("levelPass", 1));
        KillTheLevel();
        Engine.Frame(1f / 30);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal("Score : 1200", TextOf("TextScore"));
        Assert.Equal("Target:0", TextOf("TextTarget"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelPass", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
        Engine.Run(3.1f);
        Assert.True(Shown("PanelWin"));
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothingNew()
    {
        // Level 2 is already passed, so levelPass stays at 2 while level still moves on to 2.
        Battle(false, ("level", 1), ("levelPass", 2));
        KillTheLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("levelPass", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
    }

    [Fact]
    public void DeathExplodesTheBodySavesAndEndsTheGame()
    {
        // 150 health and 77 bullets are saved. The first 100 damage leaves 50, and the second
        // kills the player, who is deactivated at once; health 0 and the bullet count are saved.
        PlayerControl player = Battle(false, ("hp", 150), ("bullet", 77));
        player.MonsterDamage(100);
        Assert.Equal("Health 50", TextOf("TextHP"));
        player.MonsterDamage(100);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("hp", -1));
        Assert.Equal(77, PlayerPrefs.GetInt("bullet", -1));
        // By 2.2 s six Effect copies exist, not all at z -4. The game-over panel waits until about
        // 5.4 s, and then time is stopped with timeScale 0.
        Engine.Run(2.2f);
        GameObject[] blasts = Engine.ActiveObjects().Where(g => g.name == "Effect(Clone)").ToArray();
        Assert.Equal(6, blasts.Length);
        Assert.Contains(blasts, b => b.transform.position.z != -4);
        Assert.False(Shown("PanelGameOver"));
        Engine.Run(3.2f);
        Assert.True(Shown("PanelGameOver"));
        Assert.Equal(0, Time.timeScale);
    }
}

public class SceneryTests : GameTest
{
    [Fact]
    public void TheSpinnerTurnsAtItsRate()
    {
        Battle();
        // The spinner turns 90 degrees a second, compared to one decimal place.
        Transform spinner = GameObject.Find("Spinner").transform;
        float before = spinner.eulerAngles.y;
        Engine.Run(1);
        Assert.Equal(before + 90, spinner.eulerAngles.y, 1);
    }

    [Fact]
    public void TheMinimapMarkerGroupGivesItsRectTransform()
    {
        Battle();
        GameObject minimap = GameObject.Find("Minimap");
        // MarkerGroupRect must be the Minimap's own transform, the same object.
        Assert.Same(minimap.transform, minimap.GetComponent<MarkerGroup>().MarkerGroupRect);
    }
}
