/*
 * Checks walking, jumping, kicks, weapons, health, the enemy and the spawner by playing the level
 * through Engine and reading the scene. Engine, Input and Time keep static state, so the tests run
 * one at a time and each constructor reloads the level; the helpers look objects up on every call
 * because a reload replaces them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's level, whose first frame drops an enemy at x 8, then holds keys for frames of 0.02 s.
public class GameTests
{
    static GameTests() => Application.levels.Add(Level.Build);

    public GameTests()
    {
        Application.LoadLevel(0);
        Play(1);
    }

    static void Play(int frames, params string[] keys)
    {
        // A mouse press counts only on the first frame it is held, since Engine copies the held
        // keys into Input.before after every frame.
        Input.held = new HashSet<string>(keys);
        for (int i = 0; i < frames; i++)
        {
            Engine.Play(0.02f);
        }
    }

    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static Movement Hero => Player.GetComponent<Movement>();
    static string Sprite => Player.GetComponent<SpriteRenderer>().sprite.name;
    static List<GameObject> Tagged(string tag) => Engine.Objects().FindAll(o => o.tag == tag);
    static AI Enemy => Tagged("Enemy")[0].GetComponent<AI>();
    static bool Shown(string weapon, string part = null) => (part == null ? Player.transform.Find(weapon) : Player.transform.Find(weapon).Find(part)).GetComponent<SpriteRenderer>().enabled;

    [Fact]
    public void WalkTurnsHimAndWhatHeHolds()
    {
        // At 5 units/s, 10 frames (0.2 s) take him from 0 to 1, and 20 frames take him back to -1;
        // turning swings the children, so the barrel, 0.9 ahead, ends near -1.9.
        Play(10, "d");
        Assert.Equal(1, Player.transform.position.x, 3);
        Assert.True(Player.transform.Find("Kick").position.x > 1);
        Play(20, "a");
        Assert.Equal(-1, Player.transform.position.x, 3);
        Assert.True(Player.transform.Find("UZI").Find("Barrel").position.x < -1);
    }

    [Fact]
    public void JumpRisesLandsAndWaitsASecond()
    {
        // Jumping at 5 units/s against 9.81 of gravity, he rises for about 0.51 s, about 25
        // frames, and falls through the next 24.
        Play(25, "w");
        Assert.True(Player.transform.position.y > 1.5f);
        Play(24, "w");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < 0);
        Play(10);
        Assert.Equal(0.5f, Player.transform.position.y, 3);
        Play(1, "w");
        Assert.Equal(5, Player.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void KickHitsAnEnemyInReachOnceThenTheSpriteComesBack()
    {
        Play(47, "d");
        Play(1, "mouse");
        Assert.Equal("kickright", Sprite);
        Play(10);
        Assert.Equal(80, Enemy.hp);
        Play(43);
        Assert.Equal("kickright", Sprite);
        Play(2);
        Assert.Equal("sprite", Sprite);
    }

    [Fact]
    public void KickWindowClosesAfterTwoTenths()
    {
        Play(43, "d");
        Play(1, "mouse");
        Play(20);
        Assert.True(Enemy.transform.position.x - Player.transform.position.x < 1.4f);
        Assert.Equal(100, Enemy.hp);
    }

    [Fact]
    public void ChoosingAWeaponHidesTheOtherAndItsFlash()
    {
        Play(1, "1");
        Assert.True(Shown("UZI"));
        Assert.Equal("holdsprite", Sprite);
        Play(1, "mouse");
        Assert.True(Shown("UZI", "Fire"));
        Play(1, "2");
        Assert.Equal("AK", Hero.GetComponent<WeaponChange>().lastwpn);
        Assert.Equal("HoldAK", Sprite);
        Assert.True(Shown("AK"));
        Assert.False(Shown("UZI") || Shown("UZI", "Fire"));
    }

    [Fact]
    public void DroppingTakesEffectOnlyWithAWeaponAndLeavesTheChoiceFree()
    {
        Play(1, "z");
        Assert.Equal("sprite", Sprite);
        Play(1, "1");
        Play(1, "z");
        Assert.False(Shown("UZI") || Hero.GetComponent<WeaponChange>().holdingwpn);
        Assert.Equal("lookright", Sprite);
        Play(1, "1");
        Assert.True(Shown("UZI"));
    }

    [Fact]
    public void FireSendsABulletFromTheBarrelForTwoSecondsWithAFlash()
    {
        Play(1, "a");
        Play(1, "1");
        Play(1, "mouse");
        GameObject bullet = Tagged("UZI")[0];
        Assert.Equal(Player.transform.Find("UZI").Find("Barrel").position.x, bullet.transform.position.x, 3);
        Assert.Equal(-70, bullet.GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.True(Shown("UZI", "Fire"));
        Play(10);
        Assert.False(Shown("UZI", "Fire"));
        // Destroy with 2 s removes the bullet at the end of the frame 2.00 s after firing: 99
        // frames after the shot it is still there, and the 100th removes it.
        Play(89);
        Assert.Single(Tagged("UZI"));
        Play(1);
        Assert.Empty(Tagged("UZI"));
    }

    [Fact]
    public void UziFiresFarFasterThanAk()
    {
        Play(1, "a");
        Play(1, "2");
        Play(50, "mouse");
        Assert.Equal(2, Tagged("AK").Count);
        Play(1, "1");
        Play(50, "mouse");
        Assert.Equal(13, Tagged("UZI").Count);
    }

    [Fact]
    public void BulletsHurtByTheirWeaponAndAreRemoved()
    {
        Play(1, "1");
        Play(1, "mouse");
        // The enemy is about 7 units past the barrel, which a bullet at 70 units/s covers in about
        // 5 frames; the UZI takes 10 hp and the AK 25 more.
        Play(8);
        Assert.Equal(90, Enemy.hp);
        Play(1, "2");
        Play(1, "mouse");
        Play(8);
        Assert.Equal(65, Enemy.hp);
        Assert.Empty(Tagged("UZI"));
        Assert.Empty(Tagged("AK"));
    }

    [Fact]
    public void EnemyWalksAtThePlayerSwappingSprites()
    {
        float x = Enemy.transform.position.x;
        Play(69);
        // 2.76 = 69 frames × 0.04, the enemy's speed of 2 units/s.
        Assert.Equal(x - 2.76f, Enemy.transform.position.x, 3);
        Assert.Equal("s1", Enemy.GetComponent<SpriteRenderer>().sprite.name);
        Play(10);
        Assert.Equal("s2", Enemy.GetComponent<SpriteRenderer>().sprite.name);
        Play(70);
        Assert.Equal("s2", Enemy.GetComponent<SpriteRenderer>().sprite.name);
        Play(10);
        Assert.Equal("s1", Enemy.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void EnemyTurnsAtMostEveryHalfSecond()
    {
        Play(60, "d");
        float x = Enemy.transform.position.x;
        // Closing at 0.14 a frame from 8 apart, they pass after about 57 frames; the enemy keeps
        // going left for 15 more frames and has turned within 10 after that.
        Assert.True(x < Player.transform.position.x);
        Play(15);
        Assert.True(Enemy.transform.position.x < x);
        x = Enemy.transform.position.x;
        Play(10);
        Assert.True(Enemy.transform.position.x > x);
    }

    [Fact]
    public void EnemyWithNoHpStopsAndIsRemovedTwoSecondsLater()
    {
        Enemy.hp = 0;
        float x = Enemy.transform.position.x;
        // The 2 s wait starts on the first frame, when hp 0 is seen, so the removal comes at the
        // end of the 101st frame.
        Play(100);
        Assert.Equal(x, Enemy.transform.position.x);
        Assert.False(Enemy.GetComponent<BoxCollider2D>().enabled);
        Play(1);
        Assert.Empty(Tagged("Enemy"));
    }

    [Fact]
    public void ContactHurtsThePlayerOncePerOneAndAHalfSeconds()
    {
        // The enemy's 1.2-unit catcher touches the player's 1-unit box once they are 1.1 apart,
        // about 173 frames after the drop at 8; the next 10-point hit comes 1.5 s, 75 frames,
        // after the first.
        Play(170);
        Assert.Equal(100, Hero.Health);
        Play(10);
        Assert.Equal(90, Hero.Health);
        Play(65);
        Assert.Equal(90, Hero.Health);
        Play(15);
        Assert.Equal(80, Hero.Health);
    }

    [Fact]
    public void DeathTurnsOffHisColliderAndReloadsTheLevel()
    {
        Play(5, "d");
        Hero.Health = 0;
        Play(76);
        Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
        Play(1);
        Assert.Equal(100, Hero.Health);
        // Load runs at the start of a frame, before Move, and the spawner drops its first enemy in
        // that same frame, so both still stand exactly at 0 and 8.
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(8, Tagged("Enemy")[0].transform.position.x);
    }

    [Fact]
    public void PlayerBarFollowsHealthAndStaysAtZero()
    {
        Transform bar = Engine.Objects().Find(o => o.GetComponent<ShowHP>() != null).transform;
        Hero.Health = 30;
        Play(1);
        // The bar's x scale is Health over maxHP: 30 / 100 = 0.3.
        Assert.Equal(0.3f, bar.localScale.x, 3);
        Hero.Health = -20;
        Play(1);
        Assert.Equal(0, bar.localScale.x);
    }

    [Fact]
    public void EnemyBarFollowsHpAndStaysAtZero()
    {
        Transform bar = Enemy.GetComponentInChildren<ShowEnemyHP>().transform;
        Enemy.hp = 45;
        Play(1);
        Assert.Equal(0.45f, bar.localScale.x, 3);
        Enemy.hp = -10;
        Play(1);
        Assert.Equal(0, bar.localScale.x);
    }

    [Fact]
    public void SpawnerDropsAnEnemyAtOnceThenEveryFiveSeconds()
    {
        Assert.Single(Tagged("Enemy"));
        Play(249);
        Assert.Single(Tagged("Enemy"));
        Play(5);
        // Index 1 is the newer enemy, since Objects lists roots in the order they were added;
        // dropped within the last 5 frames, it has moved at most 0.2 from 8.
        Assert.True(Tagged("Enemy")[1].transform.position.x > 7.8f);
    }
}
