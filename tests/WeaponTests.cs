using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WalkTests : GameTest
{
    [Fact]
    public void SticksWalkAimAndMoveTheCameraWithinItsBounds()
    {
        PlayerControl player = Battle();
        // Full forward for one second should carry the player about 20 units along z, so the walk
        // speed is near 20 per second, and the Walk clip must be playing.
        CF2Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        CF2Input.SetAxis("Vertical", 0);
        Assert.InRange(player.transform.position.z, 19, 21);
        Assert.True(player.objAnim.GetComponent<Animation>().IsPlaying("Walk"));
        // Mouse X held at 1 for one second turns the body about 60 degrees.
        CF2Input.SetAxis("Mouse X", 1);
        Engine.Run(1);
        CF2Input.SetAxis("Mouse X", 0);
        Assert.InRange(player.body.eulerAngles.y, 59, 61);
        // Each camera button is held for 4 s, long enough to reach its limit: 16 at the top and 3
        // at the bottom, compared to two decimal places.
        CF2Input.Press("Up");
        Engine.Run(4);
        CF2Input.Release("Up");
        Assert.Equal(16, player.camPos.position.y, 2);
        CF2Input.Press("Down");
        Engine.Run(4);
        CF2Input.Release("Down");
        Assert.Equal(3, player.camPos.position.y, 2);
    }
}

public class WeaponTests : GameTest
{
    static int Count(string name)
    {
        // Counts active objects by their exact name; spawned copies carry the "(Clone)" suffix.
        return Engine.ActiveObjects().Count(g => g.name == name);
    }

    [Fact]
    public void TheMachineGunFiresFromBothMuzzlesTenTimesASecond()
    {
        PlayerControl player = Battle();
        // One second of fire spends 10 of the default 1000 bullets and leaves 10 bullet objects.
        // Half of them have x below 0, so the shots alternate between the two muzzles, and the
        // first one must be moving forward along z.
        CF2Input.Press("Fire1");
        Engine.Run(1);
        CF2Input.Release("Fire1");
        Engine.Frame(1f / 30);
        Assert.Equal("Bullet : 990", TextOf("TextBullet"));
        GameObject[] bullets = Engine.ActiveObjects().Where(g => g.name == "Bullet(Clone)").ToArray();
        Assert.Equal(10, bullets.Length);
        Assert.Equal(5, bullets.Count(b => b.transform.position.x < 0));
        Assert.True(bullets[0].GetComponent<Rigidbody>().velocity.z > 0);
    }

    [Fact]
    public void EachEmptyWeaponShowsItsToast()
    {
        // All four supplies are saved as 0. Fire1 to Fire4 map to bullets, rockets, missiles and
        // petrol, matching the order of the toasts.
        Battle(false, ("bullet", 0), ("rocket", 0), ("missile", 0), ("petrol", 0));
        string[] toasts = { "Empty Bullet!!!\n Find more", "Empty Rocket!!!\n Find more", "Empty Missile!!!\n Find more", "Empty Petrol!!!\n Find more" };
        string[] buttons = { "Fire1", "Fire2", "Fire3", "Fire4" };
        for (int i = 0; i < 4; i++)
        {
            CF2Input.Press(buttons[i]);
            Engine.Frame(1f / 30);
            CF2Input.Release(buttons[i]);
            Engine.Frame(1f / 30);
            Assert.Equal(toasts[i], GameObject.Find("Toast").GetComponent<Text>().text);
            // After each toast, 1.6 s of game time passes before the next press. At the end, no
            // projectile of any kind may exist.
            Engine.Run(1.6f);
        }
        Assert.Equal(0, Count("Bullet(Clone)") + Count("Rocket(Clone)") + Count("Missile(Clone)"));
    }

    [Fact]
    public void ARocketLeavesTheMuzzle()
    {
        // A rocket is spent (3 to 2) and appears exactly at the muzzle position in the frame it is
        // fired.
        PlayerControl player = Battle();
        CF2Input.Press("Fire2");
        Engine.Frame(1f / 30);
        CF2Input.Release("Fire2");
        Assert.Equal("Rocket : 2", TextOf("TextRocket"));
        Assert.Equal(player.muzzleEffectPlace.transform.position, GameObject.Find("Rocket(Clone)").transform.position);
    }

    [Fact]
    public void AMissileLocksTheEnemyNearestTheCentreAndHitsIt()
    {
        PlayerControl player = Battle();
        // Both enemies are objectGen3, one at 30, 60 and one at 0, 60. The one aside keeps 300
        // health, so only the one nearest the centre is locked, and it loses 200.
        GameObject aside = Spawn(s => s.objectGen3, 30, 60);
        GameObject ahead = Spawn(s => s.objectGen3, 0, 60);
        CF2Input.Press("Fire3");
        Engine.Run(0.2f);
        // Holding Fire3 for 0.2 s shows the target image before release.
        Assert.True(player.imageTarget.enabled);
        CF2Input.Release("Fire3");
        Engine.Run(2);
        Assert.Equal("Missile : 2", TextOf("TextMissile"));
        Assert.Equal(100, ahead.GetComponent<Health>().health);
        Assert.Equal(300, aside.GetComponent<Health>().health);
        // Once it has hit, no missile copy remains.
        Assert.Equal(0, Count("Missile(Clone)"));
    }

    [Fact]
    public void AMissileWithNoTargetFliesOnAndIsGoneAfterItsLifetime()
    {
        Battle();
        CF2Input.Press("Fire3");
        Engine.Frame(1f / 30);
        CF2Input.Release("Fire3");
        Engine.Run(1);
        GameObject missile = GameObject.Find("Missile(Clone)");
        // One second after launch the missile is 55 to 70 units along z. By 5.5 s it has destroyed
        // itself, and a destroyed GameObject converts to false.
        Assert.InRange(missile.transform.position.z, 55, 70);
        Engine.Run(4.5f);
        Assert.False(missile);
    }

    [Fact]
    public void TheFlameBurnsWhatItTouchesAndPetrolOncePerSecond()
    {
        PlayerControl player = Battle();
        // The spider 15 units ahead stands in the flame. After 0.5 s it has 200 health and a
        // Fire_01 copy attached. Holding on to about 2.1 s brings it to 180 and uses 2 of the
        // default 5 petrol, one per second. Releasing turns the flame's collider off.
        GameObject spider = Spawn(s => s.objectGen1, 0, 15);
        Engine.Frame(1f / 30);
        CF2Input.Press("Fire4");
        Engine.Run(0.5f);
        Health health = spider.GetComponent<Health>();
        Assert.Equal(200, health.health);
        Assert.NotNull(spider.transform.FindChild("Fire_01(Clone)"));
        Engine.Run(1.6f);
        CF2Input.Release("Fire4");
        Engine.Frame(1f / 30);
        Assert.Equal(180, health.health);
        Assert.Equal("Petrol : 3", TextOf("TextPetrol"));
        Assert.False(player.fireGunObject.GetComponent<BoxCollider>().enabled);
        // A fresh press costs the spider 100 more (180 to 80), yet only one fire copy exists, so a
        // burning target is not lit twice.
        CF2Input.Press("Fire4");
        Engine.Frame(1f / 30);
        CF2Input.Release("Fire4");
        Engine.Frame(1f / 30);
        Assert.Equal(80, health.health);
        Assert.Equal(1, Count("Fire_01(Clone)"));
    }

    [Fact]
    public void TheFlameStopsWhenThePetrolReachesZero()
    {
        // With 1 petrol the flame runs out within 1.2 s. The collider is read before release, so
        // it was the empty tank and not the release that turned it off; the flame's particles must
        // have stopped too.
        PlayerControl player = Battle(false, ("petrol", 1));
        CF2Input.Press("Fire4");
        Engine.Run(1.2f);
        bool burning = player.fireGunObject.GetComponent<BoxCollider>().enabled;
        CF2Input.Release("Fire4");
        Assert.False(burning);
        Assert.Equal("Petrol : 0", TextOf("TextPetrol"));
        Assert.False(player.fireGunObject.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
    }
}
