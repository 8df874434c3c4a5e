// Example that plays Unity's part: builds a scene, clicks, runs frames and calls animation events.
using System.Linq;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Places the object on the ground plane at y = 0. An inactive object is skipped by the stub's
    /// Find, Update calls and overlap checks until it is activated.
    /// </summary>
    static GameObject Make(string name, float x, float z, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Each clip carries only a name, which is all the stub's AudioSource prints.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    // Prefabs are inactive. The camera comes first: Barrel reads Camera.main.
    public static void BuildScene()
    {
        var camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var rocket = Make("Rocket", 0, 0, false);
        rocket.tag = "Rocket";
        rocket.AddComponent<Collider>();
        // RocketThrow gets the rocket's Rigidbody rather than its GameObject, and the rocket
        // object itself stays inactive.
        camera.AddComponent<RocketThrow>().rocket = rocket.AddComponent<Rigidbody>();
        Make("Treasure", 0, 40).AddComponent<Collider>();
        var spawner = Make("BarrelSpawner", 0, 0).AddComponent<BarrelSpawner>();
        // Both sets sit at z = 10 and each gets one Barrel child, so deactivating a set also hides
        // its barrel through activeInHierarchy.
        spawner.BarrelSets = new[] { Make("BarrelSet1", 0, 10), Make("BarrelSet2", 0, 10) };
        foreach (var set in spawner.BarrelSets)
        {
            var barrel = Make("Barrel", 0, 10);
            barrel.transform.parent = set.transform;
            barrel.AddComponent<Collider>();
            barrel.AddComponent<Barrel>().explosiveDynamics = Make("Explosion", 0, 0, false);
        }
        var prop = Make("Prop", -2, 10);
        prop.AddComponent<Collider>();
        prop.AddComponent<ExplodeAction>();
        var bullet = Make("Bullet", 0, 0, false);
        bullet.AddComponent<Collider>();
        bullet.AddComponent<AudioSource>();
        bullet.AddComponent<Bullet>().BulletSounds = Clips("Shot1", "Shot2");
        // One inactive Puff is shared by both enemies.
        var puff = Make("Puff", 0, 0, false);
        // Enemy1 starts 3 units beside the barrels at z = 10, and Enemy2 starts 10 units short of
        // the Treasure at z = 40.
        foreach (var (name, x, z) in new[] { ("Enemy1", 3, 10), ("Enemy2", 0, 30) })
        {
            var enemy = Make(name, x, z);
            enemy.AddComponent<Collider>();
            enemy.AddComponent<Rigidbody>();
            enemy.AddComponent<NavMeshAgent>();
            var enemies = enemy.AddComponent<Enemies>();
            enemies.enemyAnime = enemy.AddComponent<Animator>();
            enemies.spawnBullet = enemy.transform;
            enemies.Puff = puff;
            enemies.bullet = bullet;
            enemies.fire = 15;
            enemy.AddComponent<CallFire>().enemyScript = enemies;
        }
        var train = Make("Train", 50, 0);
        train.AddComponent<AudioSource>();
        var move = train.AddComponent<AutoMoveAndRotate>();
        move.TrainSound = Clips("TrainLoop")[0];
        // Five units per second along z and ten degrees per second about y.
        move.moveUnitsPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0, 0, 5) };
        move.rotateDegreesPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0, 10, 0) };
        var dust = train.AddComponent<DustEmit>();
        // The dust template is inactive, and dustPos is the train's own transform.
        dust.DustPrefab = Make("Dust", 0, 0, false).transform;
        dust.dustPos = train.transform;
        dust.interval = 3;
        train.AddComponent<AudioPlay>().ACs = Clips("Horn", "Bell", "Whistle");
    }

    static void Main()
    {
        BuildScene();
        // This matches the two enemies built above; the tests start the count at zero instead.
        SpawnPoint.enemyCount = 2;
        var train = GameObject.Find("Train");
        // The press lasts for exactly one Frame, which clears it at its end.
        Engine.PressMouseButton();
        Engine.Frame(0.05f);
        // Calls the event method directly, since the stub's Animator plays no clips.
        GameObject.Find("Enemy2").GetComponent<CallFire>().FireBullet();
        train.GetComponent<AudioPlay>().PlayRandom();
        train.GetComponent<AudioPlay>().PlayAudiobyIndex();
        // Sixty frames of 0.05 s advance the clock by three seconds, with an EmitDust call before
        // each one.
        for (int frame = 0; frame < 60; frame++)
        {
            train.GetComponent<DustEmit>().EmitDust();
            Engine.Frame(0.05f);
        }
        Debug.Log("Train at " + train.transform.position + ", dust clouds: " + Engine.Scene.Count(o => o.name == "Dust(Clone)")
            + "; score: " + GameManager.gameScore + ", enemies left: " + SpawnPoint.enemyCount);
    }
}
