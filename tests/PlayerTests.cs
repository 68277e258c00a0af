/*
 * Drives the test scene frame by frame through simulated input and checks the player's walking,
 * katana swing, crate pickup and firing. Each test sets axes or presses keys through Input and
 * advances time with Run. It then reads positions, animator flags and spawned objects from
 * Engine.Objects. Tests call Input.Release before switching to another input.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void AxesMoveAndTurnThePlayerOnTheGround()
    {
        player.transform.position = new Vector3(0, 3, 0);
        Input.SetAxis("Vertical", 1);
        Run(50);
        // At 0.2 units a frame, 50 frames carry the player 10 units toward -z, and the starting
        // height of 3 settles to the ground height of 1.5.
        Assert.True(Near(new Vector3(0, 1.5f, -10), player.transform.position));
        Assert.True(player.GetComponent<Animator>().GetBool("Walk"));
        Assert.False(player.GetComponent<AudioSource>().mute);
        Input.Release();
        // One frame of Mouse X at 18 turns the heading from -z to -x, since the next 5 frames move
        // the player 1 unit along -x.
        Input.SetAxis("Mouse X", 18);
        Run(1);
        Input.Release();
        Input.SetAxis("Vertical", 1);
        Run(5);
        Assert.True(Near(new Vector3(-1, 1.5f, -10), player.transform.position));
        Input.Release();
        // One frame without input is enough to clear Walk and mute the audio.
        Run(1);
        Assert.False(player.GetComponent<Animator>().GetBool("Walk"));
        Assert.True(player.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SpaceSwingsTheKatanaAndItsCopyHitsTheEnemyBehind()
    {
        var enemy = Spawn(Scene.Enemy, 0, 1, -2.5f).GetComponent<EnemyAiTutorial>();
        var model = player.transform.Find("KatanaModel");
        var animator = player.GetComponent<Animator>();
        Input.Press("space");
        Run(1);
        var rest = model.forward;
        Assert.True(animator.GetBool("Attack"));
        // No copy appears during frames 2 to 25, and the model stays at rest.
        Run(24);
        Assert.Empty(Named("Katana(Clone)"));
        Assert.True(Near(rest, model.forward));
        Run(1);
        // On frame 26 exactly one copy appears at (0, 1.5, -2), between the player and the enemy
        // at z -2.5, and the hit leaves the enemy at 40 health.
        Assert.True(Near(new Vector3(0, 1.5f, -2), Assert.Single(Named("Katana(Clone)")).transform.position));
        Assert.Equal(40, enemy.health);
        Run(6);
        Assert.Empty(Named("Katana(Clone)"));
        Run(9);
        // The model swings only after the copy is gone. Attack clears between frames 41 and 51,
        // and the model is back at rest by frame 61.
        Assert.False(Near(rest, model.forward));
        Assert.True(animator.GetBool("Attack"));
        Run(10);
        Assert.False(animator.GetBool("Attack"));
        Run(10);
        Assert.True(Near(rest, model.forward));
    }

    [Fact]
    public void WalkingOntoACrateTakesItsWeapon()
    {
        var crate = Spawn(Scene.LootBox, 0, 1, -3);
        Run(1);
        // WeaponId is private on the crate, so it is read by reflection after one frame has run.
        var id = typeof(PickUpItems).GetField("WeaponId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(crate.GetComponent<PickUpItems>());
        Input.SetAxis("Vertical", 1);
        // 15 frames at 0.2 units cover the 3 units to the crate.
        Run(15);
        Assert.Equal(id, player.GetComponent<PlayerWeaponHandle>().WeaponId);
        Assert.True(player.transform.Find("RPGPrfe").Find("default").GetComponent<Renderer>().enabled);
        Assert.DoesNotContain(crate, Engine.Objects);
    }

    [Fact]
    public void ACrateTouchedByAnythingElseStays()
    {
        var crate = Spawn(Scene.LootBox, 5, 1, 5);
        // The enemy overlaps the crate away from the player, so the crate is touched only by
        // something other than the player.
        Spawn(Scene.Enemy, 5, 1, 5);
        Run(2);
        Assert.Contains(crate, Engine.Objects);
        Assert.Equal(0, player.GetComponent<PlayerWeaponHandle>().WeaponId);
        Assert.False(player.transform.Find("RPGPrfe").Find("default").GetComponent<Renderer>().enabled);
    }

    [Theory]
    [InlineData(0, "", 0)]
    [InlineData(1, "Pellet(Clone)", 10)]
    [InlineData(2, "Rocket(Clone)", 1)]
    [InlineData(3, "Mine(Clone)", 1)]
    public void Fire1FiresTheHeldWeapon(int weaponId, string shot, int count)
    {
        player.GetComponent<PlayerWeaponHandle>().WeaponId = weaponId;
        int before = Engine.Objects.Count;
        Input.Press("Fire1");
        Run(1);
        // Comparing total growth with the named count shows the shot is the only thing spawned.
        // Weapon 0 spawns nothing.
        Assert.Equal(count, Engine.Objects.Count - before);
        Assert.Equal(count, Named(shot).Count);
    }
}
