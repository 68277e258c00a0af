// The start: does Unity's part and no more. It lays out the scene as the editor would, then plays one frame
// per line of standard input and prints where things stand after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// float.Parse below and the F2 formats follow the current culture. Fixing it to the invariant one
// makes "Vertical=0.5" parse, and positions print with a dot, under any locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build();
string At(Vector3 p) => $"({p.x:F2}, {p.y:F2}, {p.z:F2})";
for (int frame = 0; Console.ReadLine() is string line; frame++)
{
    // Axes and presses from the last line are dropped first. A value holds only for the line that
    // names it and must be repeated to stay.
    Input.Release();
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        var axis = word.Split('=');
        // A word that splits into exactly two parts is an axis, with '_' standing for a space so
        // the name fits in one word: "Mouse_X=2" sets axis "Mouse X" to 2. Any other word, even
        // one with two '=' signs, is pressed as a key or button.
        if (axis.Length == 2) Input.SetAxis(axis[0].Replace('_', ' '), float.Parse(axis[1]));
        else Input.Press(word);
    }
    Engine.Frame();
    var player = GameObject.Find("PlayerObj");
    var crate = GameObject.FindGameObjectsWithTag("LootBox").FirstOrDefault();
    Console.WriteLine($"frame {frame} player {At(player.transform.position)} health {player.GetComponent<PlayerController>().health}"
        + $" weapon {player.GetComponent<PlayerWeaponHandle>().WeaponId} enemies {GameObject.FindGameObjectsWithTag("Enemy").Length}"
        + $" crate {(crate == null ? "none" : At(crate.transform.position))}");
}

/// <summary>The scene as the editor holds it: objects, components, tags, layers and inspector fields.</summary>
public static class Scene
{
    public static GameObject Enemy, EnemyBullet, Explosion, Rocket, Mine, Pellet, Katana, LootBox;

    public static void Build()
    {
        Prefabs();
        var terrain = Ground();
        // The player starts at y 1.5 so it stands on the ground. The ground's top is at 0.5, and
        // the player's scale y of 2 gives a half-height of 1.
        Player(new Vector3(0, 1.5f, 0));
        var enemies = Spawner(Enemy, terrain, 2);
        enemies.SapawnedMul = 2;
        enemies.Limit = 10;
        var crates = Spawner(LootBox, terrain, 1);
        crates.ByRound = false;
        crates.WhenNone = true;
    }

    static GameObject Make(string name, string tag = "Untagged", int layer = 0, bool prefab = false)
    {
        var o = new GameObject(name) { tag = tag, layer = layer };
        // A prefab goes inactive at once, so components added to it afterwards are not woken,
        // since AddComponent wakes only on an active object. Their Awake runs in each active copy
        // instead.
        o.SetActive(!prefab);
        return o;
    }

    /// <summary>The prefabs, inactive.</summary>
    public static void Prefabs()
    {
        Explosion = Make("Explosion", prefab: true);
        EnemyBullet = Make("EnemyBullet", "BulletEnemy", prefab: true);
        EnemyBullet.AddComponent<Rigidbody>();
        EnemyBullet.AddComponent<SphereCollider>();
        EnemyBullet.AddComponent<BulletBehaviour>().explosion = Explosion;
        Enemy = Make("Enemy", "Enemy", 9, true);
        Enemy.transform.localScale = new Vector3(1, 1.6f, 1);
        Enemy.AddComponent<BoxCollider>();
        Enemy.AddComponent<NavMeshAgent>();
        Enemy.AddComponent<Animator>();
        var ai = Enemy.AddComponent<EnemyAiTutorial>();
        ai.audioData = Enemy.AddComponent<AudioSource>();
        ai.health = 50;
        // 1 << 8 keeps only layer 8, the terrain's, and 1 << 7 only layer 7, the player's. The
        // physics queries test the bit at each collider's object layer.
        ai.whatIsGround = 1 << 8;
        ai.whatIsPlayer = 1 << 7;
        ai.walkPointRange = 5;
        ai.timeBetweenAttacks = 1;
        ai.sightRange = 12;
        ai.attackRange = 6;
        ai.projectile = EnemyBullet;
        ai.explosion = Explosion;
        Rocket = Make("Rocket", "Bullet", prefab: true);
        Rocket.AddComponent<Rigidbody>();
        Rocket.AddComponent<SphereCollider>().radius = 1;
        Rocket.AddComponent<BazookaLogic>().ExplosionTime = 50;
        // PlayerWeaponHandle holds the mine as a Rigidbody, so the prefab carries one.
        Mine = Make("Mine", "MineBomb", prefab: true);
        Mine.AddComponent<Rigidbody>();
        Mine.AddComponent<BoxCollider>();
        Mine.AddComponent<MineLogic>();
        Pellet = Make("Pellet", prefab: true);
        Pellet.AddComponent<Rigidbody>();
        Pellet.AddComponent<SphereCollider>().radius = 0.8f;
        Pellet.AddComponent<TrabucoLogic>();
        Katana = Make("Katana", "Katana", prefab: true);
        Katana.transform.localScale = new Vector3(2, 1, 2);
        Katana.AddComponent<Rigidbody>();
        Katana.AddComponent<BoxCollider>();
        Katana.AddComponent<KatanaLogic>();
        LootBox = Make("LootBox", "LootBox", prefab: true);
        LootBox.AddComponent<BoxCollider>();
        LootBox.AddComponent<PickUpItems>();
    }

    /// <summary>The ground (40 by 40, top at y 0.5) and four walls round it; returns the ground.</summary>
    public static Transform Ground()
    {
        // Layer 8 is the one whatIsGround selects. A scale of 40 by 1 by 40 at the origin spans
        // -20 to 20 in x and z, with its top at y 0.5.
        var terrain = Make("Terrain", layer: 8);
        terrain.transform.localScale = new Vector3(40, 1, 40);
        terrain.AddComponent<BoxCollider>();
        foreach (var (x, z) in new[] { (20.5f, 0f), (-20.5f, 0f), (0f, 20.5f), (0f, -20.5f) })
        {
            var wall = Make("Wall", "Wall", 6);
            wall.transform.position = new Vector3(x, 5, z);
            // x == 0 picks the two walls at z ±20.5, which run along x and so get their 42 units
            // there. Each wall's 1-unit thickness, from 20 to 21, sits against the ground's edge,
            // and the 42-unit length covers the corners.
            wall.transform.localScale = x == 0 ? new Vector3(42, 10, 1) : new Vector3(1, 10, 42);
            wall.AddComponent<BoxCollider>();
        }
        return terrain.transform;
    }

    public static GameObject Player(Vector3 position)
    {
        var player = Make("PlayerObj", "Player", 7);
        player.transform.position = position;
        player.transform.localScale = new Vector3(1, 2, 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.KatanaAttack = Katana.GetComponent<Rigidbody>();
        controller.audioData = player.AddComponent<AudioSource>();
        var bar = player.AddComponent<PlayerHealthBar>();
        bar.Player = controller;
        // healthSprite is not public, so reflection sets it; if no such field exists, GetField
        // returns null and the call throws. The Image sits on an object named HealthBar, which is
        // how the tests find it.
        typeof(PlayerHealthBar).GetField("healthSprite", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(bar, Make("HealthBar").AddComponent<Image>());
        var weapons = player.AddComponent<PlayerWeaponHandle>();
        weapons.BazookaBullet = Rocket.GetComponent<Rigidbody>();
        weapons.MineBomb = Mine.GetComponent<Rigidbody>();
        weapons.TrabucoBullet = Pellet.GetComponent<Rigidbody>();
        var rpg = Make("RPGPrfe");
        rpg.transform.SetParent(player.transform);
        var model = Make("default");
        model.transform.SetParent(rpg.transform);
        model.AddComponent<Renderer>().enabled = false;
        var katana = Make("KatanaModel");
        katana.transform.SetParent(player.transform);
        katana.AddComponent<KatanaRotation>();
        return player;
    }

    public static SpawnerController Spawner(GameObject spawned, Transform terrain, int count)
    {
        // The object is named after the prefab, e.g. EnemySpawner. It is active, so any Awake of
        // SpawnerController runs inside AddComponent before the fields below are set. Start waits
        // for the next Engine.Frame and sees them.
        var spawner = Make(spawned.name + "Spawner").AddComponent<SpawnerController>();
        spawner.Spawned = spawned;
        spawner.Terrain = terrain;
        spawner.BaseNumOfSpawns = count;
        return spawner;
    }
}
