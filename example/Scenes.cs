// The engine's host part: builds the game's prefabs and its "Start" and "Level" scenes in code, as the
// scene files would hold them. Materials and art are blank placeholders.
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every renderer and script here shares these two Material objects; Host prints materials by
    /// name, so the names tell them apart.
    /// </summary>
    static readonly Material standard = new Material { name = "Standard" };
    static readonly Material tinted = new Material { name = "Tinted" };

    public static void Register()
    {
        // Prefabs come first, since later setup and the scene builders refer to them;
        // Engine.Prefab keeps them out of the scene, so they get no messages.
        GameObject hit = Engine.Prefab("HitParticle");
        // main is a struct that writes through to its system, so setting duration on this copy
        // changes the particle system itself.
        ParticleSystem.MainModule main = hit.AddComponent<ParticleSystem>().main;
        main.duration = 0.5f;
        hit.AddComponent<ParticleSelfDestroy>();
        // Shrapnel is built before Spread and Grenade, which are handed its transform.
        Transform shrapnel = Bullet<BulletShrapnel>("Shrapnel", 0.1f);
        Transform pea = Bullet<BulletPea>("Pea", 0.1f, b => b.hitEffectParticle = hit.GetComponent<ParticleSystem>());
        Transform wave = Bullet<BulletWave>("Wave", 0.2f);
        Transform spread = Bullet<BulletSpread>("Spread", 0.1f, b => b.bulletShrapnel = shrapnel);
        // Radius 0 makes Bullet skip the collider, so grenades take part in no contacts.
        Transform grenade = Bullet<BulletGrenade>("Grenade", 0, b => b.bulletShrapnel = shrapnel);

        GameObject enemy = Body("Enemy", 0.5f);
        EnemyController orbiter = enemy.AddComponent<EnemyController>();
        orbiter.followRadius = 2.5f;
        orbiter.standard = standard;
        orbiter.tinted = tinted;
        enemy.AddComponent<BulletController>().bulletTypes = new[] { pea };
        // A child prefab, also outside the scene; Engine.Copy copies children, so every enemy copy
        // gets its own sprite.
        Engine.Prefab("Sprite", enemy.transform).AddComponent<SpriteRenderer>().material = standard;
        // Homer takes radius, then movementSpeed: 0.3 and 0.1 for the homer, 0.6 and 0.04 for the
        // cluster.
        GameObject homer = Homer("Homer", 0.3f, 0.1f);
        GameObject cluster = Homer("HomerCluster", 0.6f, 0.04f);
        cluster.AddComponent<EnemyHomerCluser>().homer = homer.transform;

        // Builders run on each load, so every load makes fresh objects, while the prefabs above
        // outlive loads because Load only kills scene objects.
        Engine.Scenes["Start"] = () => new GameObject("StartScreen").AddComponent<StartScreen>().sceneChangeTo = "Level";
        // Two waves: one cluster, then two orbiters; weapon indexes follow the order pea, wave,
        // spread, grenade.
        Engine.Scenes["Level"] = () => Level(new[] { pea, wave, spread, grenade }, new[] { Wave(cluster), Wave(enemy, enemy) });
    }

    static void Level(Transform[] weapons, EnemySpawnerController.WaveList[] waves)
    {
        GameObject manager = new GameObject("_GameManager");
        manager.AddComponent<StudioEventEmitter>();
        manager.AddComponent<ScoreManager>().ATPTextBox = Label("ScoreText");
        manager.AddComponent<MusicController>();
        manager.AddComponent<HealthManager>();

        // Host finds the ship by this name.
        GameObject ship = new GameObject("CircleNanoBot") { tag = "Player" };
        ship.AddComponent<SpriteRenderer>().material = standard;
        ship.AddComponent<ParticleSystem>();
        ship.AddComponent<CircleCollider2D>();
        ship.AddComponent<BulletController>().bulletTypes = weapons;
        PlayerControl player = ship.AddComponent<PlayerControl>();
        player.weaponText = Label("WeaponText");
        player.sceneChangeTo = "Start";
        player.standard = standard;
        player.tinted = tinted;
        // The reticule is the ship's first child, which Host reads as GetChild(0).
        new GameObject("Reticule").transform.SetParent(ship.transform);

        GameObject camera = new GameObject("CameraController");
        GameObject lens = new GameObject("Main Camera");
        lens.transform.SetParent(camera.transform);
        // AddComponent on a live object runs Awake and OnEnable at once, so fields set after it
        // are seen only from Start on.
        CameraController follow = camera.AddComponent<CameraController>();
        follow.target = ship;
        follow.lerpValue = 5;
        camera.AddComponent<CameraShake>().camTransform = lens.transform;

        EnemySpawnerController spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawnerController>();
        spawner.WaveTextBox = Label("WaveText");
        spawner.sceneChangeTo = "Start";
        // Four corners, at x ±7 and y ±5.
        spawner.spawnPoints = new[] { Point(7, 5), Point(-7, 5), Point(7, -5), Point(-7, -5) };
        spawner.waves = waves;

        GameObject wall = new GameObject("Wall") { tag = "Wall" };
        wall.transform.position = new Vector3(0, -6, 0);
        wall.AddComponent<CircleCollider2D>().radius = 1;
    }

    /// <summary>
    /// set runs before the collider is added; a nonzero radius gives a trigger, so overlaps that
    /// begin send OnTriggerEnter2D to both sides.
    /// </summary>
    static Transform Bullet<T>(string name, float radius, System.Action<T> set = null) where T : Component, new()
    {
        GameObject bullet = Engine.Prefab(name);
        T script = bullet.AddComponent<T>();
        set?.Invoke(script);
        if (radius == 0) return bullet.transform;
        CircleCollider2D collider = bullet.AddComponent<CircleCollider2D>();
        collider.isTrigger = true;
        collider.radius = radius;
        return bullet.transform;
    }

    static GameObject Body(string name, float radius)
    {
        GameObject body = Engine.Prefab(name);
        body.tag = "Enemy";
        body.AddComponent<CircleCollider2D>().radius = radius;
        return body;
    }

    static GameObject Homer(string name, float radius, float speed)
    {
        GameObject body = Body(name, radius);
        EnemyHomerController homer = body.AddComponent<EnemyHomerController>();
        homer.movementSpeed = speed;
        homer.standard = standard;
        homer.tinted = tinted;
        body.AddComponent<SpriteRenderer>().material = standard;
        return body;
    }

    static Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }

    static GameObject Point(float x, float y)
    {
        GameObject point = new GameObject("SpawnPoint");
        point.transform.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// params lets Wave(enemy, enemy) list the same prefab twice.
    /// </summary>
    static EnemySpawnerController.WaveList Wave(params GameObject[] wave) { return new EnemySpawnerController.WaveList { wave = wave }; }
}
