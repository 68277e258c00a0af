using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests : SceneTest
{
    EnemyAiTutorial Enemy(float x, float z) => Spawn(Scene.Enemy, x, 1, z).GetComponent<EnemyAiTutorial>();

    /// <summary>
    /// Picks the weapon by number and presses Fire1 for one frame only, since the engine clears
    /// presses at the end of each frame.
    /// </summary>
    void Fire(int weaponId)
    {
        player.GetComponent<PlayerWeaponHandle>().WeaponId = weaponId;
        Input.Press("Fire1");
        Run(1);
    }

    [Fact]
    public void PelletsHurtTheEnemyTheyTouchAndGo()
    {
        var enemy = Enemy(0, -4);
        Fire(1);
        Run(20);
        Assert.Empty(Named("Pellet(Clone)"));
        Assert.Equal(-50, enemy.health);
    }

    [Fact]
    public void PelletsPassOtherLayersStopAtWallsAndExpire()
    {
        var pellet = Scene.Pellet.GetComponent<Rigidbody>();
        var onPlayer = Object.Instantiate(pellet, new Vector3(0, 1.5f, 0), Quaternion.identity);
        onPlayer.velocity = new Vector3(1, 0, 0);
        var atWall = Spawn(Scene.Pellet, 19.8f, 3, 0);
        var alone = Spawn(Scene.Pellet, 10, 5, 10);
        Run(1);
        Assert.DoesNotContain(atWall, Engine.Objects);
        Run(45);
        // 0.92 is 46 frames at velocity 1 and 0.02 seconds each, so the pellet starting inside the
        // player was not stopped by it.
        Assert.True(Near(new Vector3(0.92f, 1.5f, 0), onPlayer.transform.position));
        Assert.Contains(alone, Engine.Objects);
        Run(5);
        Assert.DoesNotContain(onPlayer.gameObject, Engine.Objects);
        Assert.DoesNotContain(alone, Engine.Objects);
    }

    [Fact]
    public void ARocketStopsAndGrowsOnTheEnemyItHurts()
    {
        var enemy = Enemy(0, -5);
        Enemy(3, -5);
        Fire(2);
        var rocket = Assert.Single(Named("Rocket(Clone)"));
        Run(20);
        Assert.Equal(40, enemy.health);
        Assert.True(Near(Vector3.zero, rocket.GetComponent<Rigidbody>().velocity));
        Assert.Equal(5, rocket.GetComponent<SphereCollider>().radius);
    }

    [Fact]
    public void ARocketAtAWallHurtsNobodyAndGoesAfterItsTime()
    {
        player.transform.position = new Vector3(0, 1.5f, -15);
        Fire(2);
        var rocket = Named("Rocket(Clone)")[0].GetComponent<Rigidbody>();
        while (rocket.velocity.magnitude > 0) Run(1);
        Assert.Equal(5, rocket.GetComponent<SphereCollider>().radius);
        Run(48);
        Assert.Contains(rocket.gameObject, Engine.Objects);
        Run(4);
        // Still present 48 frames after stopping and gone after 52, the stopped rocket lasts about
        // 50 frames, one second.
        Assert.DoesNotContain(rocket.gameObject, Engine.Objects);
        Assert.Equal(100, player.GetComponent<PlayerController>().health);
    }

    [Fact]
    public void AMineBlowsUpAfterItsTime()
    {
        var enemy = Enemy(0, -5);
        Fire(3);
        var mine = Named("Mine(Clone)")[0];
        Run(95);
        // At 95 frames the mine is unchanged and the enemy unhurt. By 105 frames it has grown
        // tenfold and dealt 100 damage, and by 120 it is gone, so it goes off about 100 frames
        // after it is laid.
        Assert.True(Near(new Vector3(1, 1, 1), mine.transform.localScale));
        Assert.Equal(50, enemy.health);
        Run(10);
        Assert.True(Near(new Vector3(10, 10, 10), mine.transform.localScale));
        Assert.Equal(-50, enemy.health);
        Run(15);
        Assert.DoesNotContain(mine, Engine.Objects);
    }

    [Fact]
    public void AnEnemyPatrolsToPointsOverTheGround()
    {
        var enemy = Enemy(15, 15);
        var lost = Enemy(100, 100);
        Run(1);
        var point = enemy.walkPoint;
        Assert.True(System.Math.Abs(point.x - 15) <= 5 && System.Math.Abs(point.z - 15) <= 5);
        var before = (point - enemy.transform.position).magnitude;
        Run(10);
        Assert.True((point - enemy.transform.position).magnitude < before - 0.6f || Near(point, enemy.transform.position));
        Assert.True(Near(new Vector3(100, 1, 100), lost.transform.position));
    }

    [Fact]
    public void AnEnemyInSightChasesThePlayer()
    {
        var enemy = Enemy(0, -9);
        Run(10);
        var toPlayer = (new Vector3(0, 1.5f, 0) - new Vector3(0, 1, -9)).normalized;
        // Ten frames at the agent's default speed of 3.5 give 10 × 0.02 × 3.5 = 0.7 units straight
        // toward the player.
        Assert.True(Near(new Vector3(0, 1, -9) + toPlayer * 0.7f, enemy.transform.position));
        Assert.True(enemy.GetComponent<Animator>().GetBool("Walk"));
    }

    [Fact]
    public void AnEnemyInRangeHoldsAndShootsOncePerTimeBetweenAttacks()
    {
        var enemy = Enemy(0, -5);
        var shots = new System.Collections.Generic.HashSet<GameObject>();
        Run(1);
        var bullet = Assert.Single(Named("EnemyBullet(Clone)")).GetComponent<Rigidbody>();
        Assert.True(Near(enemy.transform.forward * 32, bullet.velocity));
        // With one second between attacks, only one distinct bullet appears over the first 50
        // frames. By frame 52 a new one has replaced it.
        for (int i = 0; i < 49; i++, Run(1)) shots.UnionWith(Named("EnemyBullet(Clone)"));
        Assert.Single(shots);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Idle"));
        Run(2);
        Assert.Single(Named("EnemyBullet(Clone)"));
        Assert.DoesNotContain(Named("EnemyBullet(Clone)")[0], shots);
        Assert.True(Near(new Vector3(0, 1, -5), enemy.transform.position));
    }

    [Fact]
    public void AnEnemyHitToZeroIsRemovedHalfASecondLater()
    {
        var enemy = Enemy(5, 5);
        enemy.health = 10;
        Spawn(Scene.Katana, 5, 1.5f, 5);
        Run(1);
        Assert.Equal(0, enemy.health);
        Assert.False(enemy.GetComponent<AudioSource>().mute);
        Assert.Single(Named("Explosion(Clone)"));
        // Half a second is 25 frames: after 24 frames the dead enemy is still present, and after
        // 27 it has been removed.
        Run(23);
        Assert.Contains(enemy.gameObject, Engine.Objects);
        Run(3);
        Assert.DoesNotContain(enemy.gameObject, Engine.Objects);
    }

    static Image Bar => GameObject.Find("HealthBar").GetComponent<Image>();

    [Fact]
    public void AnEnemyBulletHurtsThePlayerAndLeavesAnExplosion()
    {
        var bullet = Object.Instantiate(Scene.EnemyBullet.GetComponent<Rigidbody>(), new Vector3(0, 1.5f, -3), Quaternion.identity);
        bullet.velocity = new Vector3(0, 0, 10);
        while (player.GetComponent<PlayerController>().health == 100) Run(1);
        Assert.Equal(90, player.GetComponent<PlayerController>().health);
        Assert.Equal(0.9f, Bar.fillAmount, 3);
        var at = bullet.transform.position;
        Run(1);
        Assert.DoesNotContain(bullet.gameObject, Engine.Objects);
        Assert.True(Near(at - new Vector3(0, 0, 2), Named("Explosion(Clone)")[0].transform.position));
    }

    [Fact]
    public void TheHealthBarStopsAtZeroAndEnemiesThemselvesDoNoHarm()
    {
        // A bare Enemy-tagged box standing on the player leaves health at 100, so harm comes from
        // bullets, not from touching an enemy.
        new GameObject("Body") { tag = "Enemy" }.AddComponent<BoxCollider>().transform.position = new Vector3(0, 1.5f, 0);
        Run(1);
        Assert.Equal(100, player.GetComponent<PlayerController>().health);
        Spawn(Scene.EnemyBullet, 0, 1.5f, 0).GetComponent<BulletBehaviour>().damage = 500;
        Run(1);
        // A 500-damage bullet drives health to 0 rather than below it, and the bar empties with
        // it.
        Assert.Equal(0, player.GetComponent<PlayerController>().health);
        Assert.Equal(0, Bar.fillAmount);
    }

    [Fact]
    public void SpawnersBringGrowingRoundsOverTheTerrain()
    {
        var spawner = Scene.Spawner(Scene.Enemy, terrain, 1);
        spawner.SapawnedMul = 2;
        spawner.RoundTime = 0.1f;
        spawner.RoundMul = 2;
        Run(1);
        // A RoundTime of 0.1 seconds is 5 frames. The asserted totals of 1, 3 and 7 enemies mean
        // each round adds twice what the one before it added.
        var first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy")).transform.position;
        Assert.True(System.Math.Abs(first.x) <= 20 && first.y == 1 && System.Math.Abs(first.z) <= 20);
        Run(7);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Run(5);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Run(5);
        Assert.Equal(7, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void SpawnersKeepToTheRoomAndToAPresentCrate()
    {
        for (int i = 0; i < 4; i++) Enemy(-15, 4 * i);
        var enemies = Scene.Spawner(Scene.Enemy, terrain, 3);
        enemies.Limit = 5;
        enemies.ByRound = false;
        Spawn(Scene.LootBox, 15, 1, 15);
        var crates = Scene.Spawner(Scene.LootBox, terrain, 1);
        crates.ByRound = false;
        crates.WhenNone = true;
        Run(3);
        // The four placed enemies plus a spawner base of 3 would make 7, but the Limit of 5 caps
        // the count. The crate spawner adds nothing while a crate is present.
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Single(GameObject.FindGameObjectsWithTag("LootBox"));
    }
}
