// The scenes the scripts load, built in code as the engine's scene files would hold them: the
// objects, names, tags and wiring the scripts look up, with blank placeholders for art and sound.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Program calls this before loading any scene; the battle builder goes under the name "scene".
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("level", Level);
        SceneManager.Register("shop", Shop);
        SceneManager.Register("scene", Battle);
    }

    /// <summary>
    /// The object is parented first and then given localPosition, so x, y and z are offsets from
    /// the parent; with a null parent it stays a root at that world point.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the component rather than its object, so callers can set the script's fields in one
    /// expression; the object sits at its parent's origin.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Returns the same object so deactivation wraps around Obj in one expression, as for the Toast
    /// and Loading panels.
    /// </summary>
    static GameObject Inactive(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Only the click listener is wired; Program's click command finds the button by this name and
    /// invokes it.
    /// </summary>
    static void Btn(string name, Transform parent, UnityAction onClick)
    {
        Add<Button>(name, parent).onClick.AddListener(onClick);
    }

    /// <summary>
    /// The box is as deep as it is wide and its center is lifted by half its height plus 0.5: width
    /// 6 and height 9 give size (6, 9, 6) centered at y 5, spanning y 0.5 to 9.5 above the pivot.
    /// </summary>
    static BoxCollider Box(GameObject g, float width, float height, bool trigger)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, width);
        box.center = new Vector3(0, height / 2 + 0.5f, 0);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Adds a child named Model holding an Animation and gives each named state a length of 1;
    /// callers store the child's object in a field of their script.
    /// </summary>
    static Animation Model(GameObject owner, params string[] states)
    {
        Animation anim = Obj("Model", owner.transform).AddComponent<Animation>();
        foreach (string s in states) anim[s].length = 1;
        return anim;
    }

    static void Level()
    {
        Transform canvas = Obj("Canvas", null).transform;
        Obj("Panel", canvas);
        // The Loading panel starts hidden.
        Inactive(Obj("Loading", canvas));
        Transform list = Obj("List", canvas).transform;
        // Twenty buttons, each with Text, Box and Lock children, go under List, which
        // SelectLevelScript receives as parentList.
        for (int i = 0; i < 20; i++)
        {
            Transform b = Add<Button>("Button " + i, list).transform;
            Add<Text>("Text", b);
            Obj("Box", b);
            Obj("Lock", b);
        }
        // SelectLevelScript sits at the root, outside the Canvas, and the Back button calls its
        // back method.
        SelectLevelScript select = Add<SelectLevelScript>("SelectLevel", null);
        select.parentList = list;
        Btn("Back", canvas, select.back);
    }

    static void Shop()
    {
        Transform canvas = Obj("Canvas", null).transform;
        Transform info = Obj("Info", canvas).transform;
        // One Text per value named goes under Info.
        foreach (string name in new[] { "Coins", "Bullet", "Petrol", "Rocket", "Missile", "Health", "Level" })
            Add<Text>(name, info);
        // Toast holds Background, which holds Text; Toast and Loading both start inactive.
        Add<Text>("Text", Obj("Background", Inactive(Obj("Toast", canvas)).transform).transform);
        Inactive(Obj("Loading", canvas));
        // Each button calls one public method of the Shop component, the names matching as
        // written, such as BuyFistAidKit and buyFistAidKit.
        Shop shop = Add<Shop>("Shop", null);
        Btn("Play", canvas, shop.play);
        Btn("Back", canvas, shop.backToLevelScene);
        Btn("BuyCoins", canvas, shop.buyCoins);
        Btn("BuyFistAidKit", canvas, shop.buyFistAidKit);
        Btn("BuyBullet", canvas, shop.buyBullet);
        Btn("BuyPetrol", canvas, shop.buyPetrol);
        Btn("BuyRocket", canvas, shop.buyRocket);
        Btn("BuyMissile", canvas, shop.buyMissile);
    }

    static void Battle()
    {
        // The rig sits 8 up and 25 back, the same offset CamPos gets under the player's body, and
        // its camera child is tagged MainCamera so tag lookups find it.
        Transform rig = Obj("CameraRig", null, 0, 8, -25).transform;
        GameObject cam = Obj("Main Camera", rig);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        Transform canvas = Obj("Canvas", null).transform;
        // Adding RectTransform replaces the object's plain Transform, as EnsureRectTransform in
        // the engine core does.
        Obj("FloatingTexts", canvas).AddComponent<RectTransform>();
        // Toast starts hidden while the HUD texts stay active; ImageTarget's Animation gets an aim
        // state of length 1.
        Add<Text>("Toast", canvas).gameObject.SetActive(false);
        foreach (string name in new[] { "TextHP", "TextBullet", "TextRocket", "TextMissile", "TextPetrol", "TextTarget", "TextScore", "TextLevel" })
            Add<Text>(name, canvas);
        Image imageTarget = Add<Image>("ImageTarget", canvas);
        imageTarget.gameObject.AddComponent<Animation>()["aim"].length = 1;
        Add<MarkerGroup>("Minimap", canvas);
        Transform cf2 = Obj("CF2-Canvas", Obj("CF2-Rig", null).transform).transform;
        // PanelWin and PanelGameOver start hidden; Program's show command reports them by these
        // names.
        Inactive(Obj("PanelWin", cf2));
        Inactive(Obj("PanelGameOver", cf2));

        // Engine.Prefab takes the object out of the scene, so it is neither updated nor found by
        // name and serves only as a template for Instantiate.
        Text floatingText = Engine.Prefab(Add<Text>("FloatingText", null));
        floatingText.gameObject.AddComponent<Animator>();
        // One blank clip of length 0.5 is shared by every pickup.
        AudioClip clip = new AudioClip { name = "blank", length = 0.5f };
        GameObject effect = Engine.Prefab(Obj("Effect", null));

        GameObject player = Obj("Player", null);
        player.tag = "Player";
        player.AddComponent<AudioSource>();
        // The player's box is solid, not a trigger, so OnTriggerEnter against it comes only from
        // triggers such as pickups and the missile.
        Box(player, 6, 9, false);
        PlayerControl pc = player.AddComponent<PlayerControl>();
        pc.objAnim = Model(player, "Idle", "Walk", "Back", "Left", "Right").gameObject;
        pc.body = Obj("Body", player.transform).transform;
        pc.chassisCam = rig;
        // CamPos, AimTarget, muzzles and guns are children of Body, so their offsets follow Body's
        // rotation.
        pc.camPos = Obj("CamPos", pc.body, 0, 8, -25).transform;
        pc.target = Obj("AimTarget", pc.body, 0, 5, 40).transform;
        pc.muzzleEffectPlace = Obj("MuzzleLeft", pc.body, -3, 5, 4);
        pc.muzzleEffectPlace2 = Obj("MuzzleRight", pc.body, 3, 5, 4);
        // The muzzle flashes start hidden, under muzzles at x -3 and 3, 5 up and 4 ahead.
        pc.muzzleEffect1 = Inactive(Obj("FlashLeft", pc.muzzleEffectPlace.transform));
        pc.muzzleEffect2 = Inactive(Obj("FlashRight", pc.muzzleEffectPlace2.transform));
        pc.gunLeft = Obj("GunLeft", pc.body, -3, 5, 0);
        pc.gunRight = Obj("GunRight", pc.body, 3, 5, 0);
        // The bullet prefab carries a Rigidbody, which the engine loop moves by its velocity each
        // frame.
        pc.bullet = Engine.Prefab(Obj("Bullet", null));
        pc.bullet.AddComponent<Rigidbody>();
        pc.rocket = Engine.Prefab(Obj("Rocket", null));
        pc.missile = Engine.Prefab(Obj("Missile", null));
        // The missile gets a 1 by 1 trigger box, so touching an enemy's box raises OnTriggerEnter
        // on both.
        pc.missile.AddComponent<MyMissle>();
        Box(pc.missile, 1, 1, true);
        pc.fireGunObject = Obj("FireGun", pc.body, 0, 0, 4);
        // The flame box is 8 wide, 10 high and 24 long, centered 12 ahead, so it reaches from the
        // FireGun object to 24 ahead of it; since FireGun sits 4 ahead of Body, that is 4 to 28
        // ahead of Body. It starts disabled.
        BoxCollider flame = pc.fireGunObject.AddComponent<BoxCollider>();
        flame.size = new Vector3(8, 10, 24);
        flame.center = new Vector3(0, 5, 12);
        flame.isTrigger = true;
        flame.enabled = false;
        FireGun fireGun = pc.fireGunObject.AddComponent<FireGun>();
        fireGun.fire = Engine.Prefab(Obj("Fire_01", null));
        fireGun.fire.AddComponent<FireDamage>();
        Add<ParticleSystem>("Flame", pc.fireGunObject.transform);
        Add<ParticleSystem>("Smoke", pc.fireGunObject.transform);
        pc.fireGunObject.AddComponent<AudioSource>();
        // The exploder is a prefab too, and the player keeps its object, not the component; all
        // prefabs here share the one blank Effect object.
        Player_Exploder exploder = Engine.Prefab(Add<Player_Exploder>("BodyExplode", null));
        exploder.explodeEffect = effect;
        pc.bodyExplode = exploder.gameObject;
        pc.imageTarget = imageTarget;
        pc.textHPeffect = floatingText;

        GameObject waypoints = Obj("WaypointPathfinder", null);
        waypoints.tag = "WPPathfinder";
        // Eight waypoints lie on a circle of radius 90 about the parent, 45 degrees apart: WP0 at
        // (0, 0, 90), WP2 at about (90, 0, 0), WP4 at about (0, 0, -90).
        for (int i = 0; i < 8; i++)
            Obj("WP" + i, waypoints.transform, 90 * (float)System.Math.Sin(i * System.Math.PI / 4), 0, 90 * (float)System.Math.Cos(i * System.Math.PI / 4));

        MySpawner spawner = Add<MySpawner>("Spawner", null);
        // The three spider prefabs come from Enemy, each with a Health, and differ in their
        // animation state names.
        AISpider spider = Enemy("Spider").AddComponent<AISpider>();
        spider.Model = Model(spider.gameObject, "run", "walk", "attack1", "attack2", "idle").gameObject;
        spider.effectAttack = effect;
        AIBigSpider big = Enemy("BigSpider").AddComponent<AIBigSpider>();
        big.Model = Model(big.gameObject, "Run", "Walk", "Attack", "Idle").gameObject;
        big.effectAttack = effect;
        AISpiderGiant giant = Enemy("SpiderGiant").AddComponent<AISpiderGiant>();
        giant.Model = Model(giant.gameObject, "walk_1", "walk_2", "attack_1", "attack_2", "idle_1").gameObject;
        giant.effectAttack = effect;
        spawner.objectGen1 = spider.gameObject;
        spawner.objectGen2 = big.gameObject;
        spawner.objectGen3 = giant.gameObject;
        // Slots 4 and 6 share the Monster prefab, and slots 5 and 7 share the Creature prefab.
        spawner.objectGen4 = spawner.objectGen6 = Monster(effect);
        spawner.objectGen5 = spawner.objectGen7 = Creature(effect);

        GameObject aid = Pickup<FistAidkit>(clip, effect, floatingText);
        GameObject petrol = Pickup<PetrolItem>(clip, effect, floatingText);
        GameObject rocket = Pickup<RocketItem>(clip, effect, floatingText);
        // Petrol and rocket each fill two of the five item slots.
        spawner.objectItem = new[] { aid, petrol, rocket, petrol, rocket };
        // One copy of each pickup goes into the scene, 20 apart along x at z 40 and turned 90
        // degrees about x; the copies are roots named with "(Clone)" appended.
        Object.Instantiate(aid, new Vector3(0, 1, 40), Quaternion.Euler(90, 0, 0));
        Object.Instantiate(petrol, new Vector3(-20, 1, 40), Quaternion.Euler(90, 0, 0));
        Object.Instantiate(rocket, new Vector3(20, 1, 40), Quaternion.Euler(90, 0, 0));

        Add<Rotate>("Spinner", null).dy = 90;
    }

    // An enemy prefab: tagged, with a collider and, unless given its Status, a Health.
    static GameObject Enemy(string name, bool health = true)
    {
        // The prefab is out of the scene before anything is added, then tagged Enemy and given the
        // same solid 6 by 9 box as the player.
        GameObject enemy = Engine.Prefab(Obj(name, null));
        enemy.tag = "Enemy";
        Box(enemy, 6, 9, false);
        // Creature passes false because it carries Status in place of Health.
        if (health) enemy.AddComponent<Health>();
        return enemy;
    }

    static GameObject Monster(GameObject effect)
    {
        GameObject monster = Enemy("Monster");
        // The Rigidbody lets the engine loop move the monster by its velocity.
        monster.AddComponent<Rigidbody>();
        AIMonster ai = monster.AddComponent<AIMonster>();
        // -1 sets every bit of the mask.
        ai.layerMask = -1;
        // The eyes sit 6 up and 2 ahead of the monster's pivot.
        ai.eyes = Obj("Eyes", monster.transform, 0, 6, 2).transform;
        ai.effectAttack = effect;
        ai.anim = Model(monster, "idle", "walk", "run", "bite").gameObject;
        return monster;
    }

    static GameObject Creature(GameObject effect)
    {
        GameObject creature = Enemy("Creature", false);
        creature.AddComponent<Status>();
        creature.AddComponent<CharacterMotor>();
        Enemys ai = creature.AddComponent<Enemys>();
        ai.effectAttack = effect;
        ai.Model = Model(creature, "Run", "Attack", "Idle").gameObject;
        GameObject hitbox = Obj("Hitbox", creature.transform);
        // The hitbox child's DamageManager points back at the creature object.
        hitbox.AddComponent<DamageManager>().body = creature;
        return creature;
    }

    static GameObject Pickup<T>(AudioClip clip, GameObject effect, Text text) where T : MonoBehaviour
    {
        // The prefab is named after the script type, such as FistAidkit.
        GameObject item = Engine.Prefab(Obj(typeof(T).Name, null));
        item.tag = "Item";
        // Setting center to zero undoes Box's lift, centering the 3 by 3 trigger on the item's
        // pivot.
        Box(item, 3, 3, true).center = Vector3.zero;
        T script = item.AddComponent<T>();
        // The fields are set by name through reflection, so every T must declare public fields
        // soundEffect, effect and textScore; GetField gives null for a missing one, and the call
        // on it then throws.
        typeof(T).GetField("soundEffect").SetValue(script, clip);
        typeof(T).GetField("effect").SetValue(script, effect);
        typeof(T).GetField("textScore").SetValue(script, text);
        return item;
    }
}
