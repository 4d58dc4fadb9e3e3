/*
 * Checks the game's behaviour end to end. Each test gets a fresh scene from Program.Build, drives
 * it with Engine.Frame, Engine.Touch and Engine.Part, and reads the results off the scene's
 * objects and scripts. The helpers find objects by name or tag, run frames with keys held, and
 * copy prefabs into the scene at y -2. Find returns the first match in scene order, so a name such
 * as FakerHead means the earliest copy still present. Each frame is 1/60 of a second, so 60 frames
 * are one second of game time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, each part run through the scene that the example builds.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly built scene;
    /// the scene lives in static fields, which is why the assembly turns off parallel runs.
    /// </summary>
    public JobTests() => Program.Build();

    static GameObject Find(string name) => GameObject.Find(name);

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// The same keys are held for every frame. Engine.Frame is called directly, so Program's frame
    /// counter does not move here.
    /// </summary>
    static void Frames(int count, params string[] keys)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    /// <summary>
    /// The first space removes the title and the second removes the start screen, as TitleAndStart
    /// checks.
    /// </summary>
    static void StartGame() => Frames(2, "space");

    static Score Score() => Find("Score").GetComponent<Score>();

    static SpawnFakers Spawner() => Find("Sky").GetComponent<SpawnFakers>();

    static Damage Damage() => Find("Viking").GetComponent<Damage>();

    /// <summary>
    /// Program.Sounds names each sound's object after its field, so this works for names such as
    /// damage or dead3.
    /// </summary>
    static int Plays(string sound) => Find(sound).GetComponent<AudioSource>().plays;

    /// <summary>
    /// The clone keeps the prefab's children, so its FakerFeet and FakerHead can be found by name.
    /// </summary>
    static GameObject Copy(GameObject prefab) => Object.Instantiate(prefab, new Vector3(0, -2, 0), Quaternion.identity);

    static float X(GameObject obj) => obj.transform.position.x;

    /// <summary>
    /// An enemy with no FakerMoveLeft falls back to FakerMoveRight, and one with neither throws.
    /// </summary>
    static bool Grounded(GameObject enemy) =>
        enemy.GetComponent<FakerMoveLeft>()?.grounded ?? enemy.GetComponent<FakerMoveRight>().grounded;

    [Fact]
    public void TitleAndStart()
    {
        Frames(1, "space");
        Assert.Null(Find("Title"));
        Assert.NotNull(Find("Start"));
        // Frames run before the start screen is left add nothing to the score.
        Frames(3);
        Assert.Equal("", Text("Score"));
        Frames(1, "space");
        Assert.Null(Find("Start"));
        // Five frames after starting, the score reads 5.
        Frames(5);
        Assert.Equal("5", Text("Score"));
    }

    [Fact]
    public void PlayerControl()
    {
        var viking = Find("Viking");
        Frames(3, "right");
        Assert.Equal(0.25f, X(viking), 3);
        Frames(1, "space");
        // Space, pressed before any ground contact, leaves the vertical velocity at 0.
        Assert.Equal(0, viking.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Touch(Find("VikingFeet"), Find("Ground"));
        Frames(1, "w");
        // The stub body has mass 1 and no gravity, so the jump force of 500 shows unchanged as
        // velocity.
        Assert.Equal(500, viking.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Part(Find("VikingFeet"), Find("Ground"));
        Frames(1, "up");
        // Once the feet have parted from the ground, up adds nothing more.
        Assert.Equal(500, viking.GetComponent<Rigidbody2D>().velocity.y);
        viking.GetComponent<Move>().dead = true;
        Frames(1, "left");
        // A dead viking does not move.
        Assert.Equal(0.25f, X(viking), 3);
    }

    [Fact]
    public void GroundContactOfAnEnemy()
    {
        StartGame();
        var enemy = GameObject.FindWithTag("Damage");
        Engine.Touch(Find("FakerFeet"), Find("Ground"));
        Assert.True(Grounded(enemy));
        // The feet's contact goes to the enemy that owns them and not to the viking.
        Assert.False(Find("Viking").GetComponent<Move>().grounded);
        Engine.Part(Find("FakerFeet"), Find("Ground"));
        Assert.False(Grounded(enemy));
    }

    [Fact]
    public void ScreenWrap()
    {
        Frames(88, "left");
        // Moving left carries the viking past the left edge to 4.47 on the right; one step right
        // from there puts it at -7.25.
        Assert.Equal(4.47f, X(Find("Viking")), 2);
        Frames(1, "right");
        Assert.Equal(-7.25f, X(Find("Viking")), 2);
    }

    [Fact]
    public void ScoreStopsOnDeathAndKeepsTheHighest()
    {
        StartGame();
        Frames(5);
        Assert.Equal("5", Text("EndScore"));
        Find("Viking").GetComponent<Damage>().health = 0;
        Frames(3);
        Assert.Equal("5", Text("Score"));
        // The score stops at death and the high score takes its value.
        Assert.Equal("5", Text("Highscore"));
        Frames(1, "r");
        Frames(3);
        Find("Viking").GetComponent<Damage>().health = 0;
        Frames(3);
        Assert.Equal("3", Text("Score"));
        // A lower score after a restart leaves the high score at 5.
        Assert.Equal("5", Text("Highscore"));
    }

    [Fact]
    public void EnemyWaves()
    {
        StartGame();
        Frames(345);
        var enemies = GameObject.FindGameObjectsWithTag("Damage");
        Assert.Equal(2, enemies.Length);
        var enemy = enemies[1];
        // The second enemy is at -7.3 if it was copied from the left prefab, whose copies move
        // right, or at 4.5 if it came from the right one.
        Assert.Equal(enemy.name == "FakerLeft(Clone)" ? -7.3f : 4.5f, X(enemy));
        Assert.NotNull(enemy.name == "FakerLeft(Clone)" ? enemy.GetComponent<FakerMoveRight>() : enemy.GetComponent<FakerMoveLeft>());
        // By this point the rate has dropped from 350 to 340 and the speed has risen from 1 to
        // 1.2.
        Assert.Equal(340, Spawner().rate);
        Assert.Equal(1.2f, Spawner().FakerRight.GetComponent<FakerMoveLeft>().movementSpeed, 3);
    }

    [Fact]
    public void WavesStopSpeedingUpAtSevenAndRateAtFive()
    {
        StartGame();
        Spawner().rate = 10;
        Spawner().FakerLeft.GetComponent<FakerMoveRight>().movementSpeed = 6.95f;
        Score().score = 8;
        Frames(7);
        Assert.Equal(5, Spawner().rate);
        // The speed ends one rise of 0.1 above 6.95, past 7, and the rate ends at 5.
        Assert.Equal(7.05f, Spawner().FakerLeft.GetComponent<FakerMoveRight>().movementSpeed, 3);
    }

    [Fact]
    public void EnemiesRunFallAndLeave()
    {
        StartGame();
        var enemy = GameObject.FindWithTag("Damage");
        var start = X(enemy);
        Frames(300);
        // 300 frames are five seconds, and the enemy covers 5 units, one a second; with no gravity
        // its vertical velocity stays 0.
        Assert.Equal(5, System.Math.Abs(X(enemy) - start), 3);
        Assert.Equal(0, enemy.GetComponent<Rigidbody2D>().velocity.y);
        Frames(420);
        Assert.DoesNotContain(enemy, GameObject.FindGameObjectsWithTag("Damage"));
        var next = GameObject.FindWithTag("Damage");
        // FakerHead now finds the next enemy's head, because the first enemy has left; that head
        // touching the ground stops the enemy where it is.
        Engine.Touch(Find("FakerHead"), Find("Ground"));
        var fallenAt = X(next);
        Frames(5);
        Assert.Equal(fallenAt, X(next));
    }

    [Fact]
    public void PickupSpawnsDriftsAndLeaves()
    {
        StartGame();
        Score().score = 998;
        Frames(2);
        // With health as built, the pickup that appears at score 998 is a helmet or a fish, not a
        // heart.
        Assert.Null(GameObject.FindWithTag("Heart"));
        var pickup = GameObject.FindWithTag("Helmet") ?? GameObject.FindWithTag("Fish");
        var start = X(pickup);
        // Pickups appear at one of the two spawn points, at y -0.75, and drift 1.5 units a second.
        Assert.Contains(start, new[] { -7.3f, 4.5f });
        Assert.Equal(-0.75f, pickup.transform.position.y);
        Frames(60);
        Assert.Equal(1.5f, System.Math.Abs(X(pickup) - start), 3);
        Frames(420);
        Assert.DoesNotContain(pickup, GameObject.FindGameObjectsWithTag(pickup.tag));
        Find("Viking").GetComponent<Damage>().health = 2;
        Score().score = 1998;
        Frames(2);
        // With health at 2 and the score at 1998, a heart does appear.
        Assert.NotNull(GameObject.FindWithTag("Heart"));
    }

    [Fact]
    public void PickupEffects()
    {
        var viking = Find("Viking");
        Engine.Touch(viking, Copy(Spawner().fish));
        // A fish doubles the scale and raises the jump force to 700 for exactly 700 frames.
        Assert.Equal(2, viking.transform.localScale.x);
        Assert.Equal(700, viking.GetComponent<Move>().jumpForce);
        Frames(699);
        Assert.Equal(2, viking.transform.localScale.x);
        Frames(1);
        Assert.Equal(1, viking.transform.localScale.x);
        Assert.Equal(500, viking.GetComponent<Move>().jumpForce);
        Assert.Null(GameObject.FindWithTag("Fish"));
        Engine.Touch(viking, Copy(Spawner().helmet));
        // A helmet shows the helmet sprite and makes the viking invincible for 700 frames.
        Assert.True(Find("HelmetSprite").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(700, Damage().invincibility);
        Frames(700);
        Assert.False(Find("HelmetSprite").GetComponent<SpriteRenderer>().enabled);
        Engine.Touch(viking, Copy(Spawner().heart));
        Frames(1);
        // A heart raises health from 3 to 4 and is used up.
        Assert.Equal(4, Damage().health);
        Assert.Null(GameObject.FindWithTag("Heart"));
        // Each of the three pickups played its own sound once.
        Assert.Equal(3, Plays("fish") + Plays("helmet") + Plays("heart"));
    }

    [Fact]
    public void DamageAndInvincibility()
    {
        var enemy = Copy(Spawner().FakerLeft);
        Engine.Touch(Find("Viking"), enemy);
        Assert.Equal(2, Damage().health);
        // A hit costs one health, gives 120 frames of invincibility, plays the damage sound and
        // sets the Damage trigger.
        Assert.Equal(120, Damage().invincibility);
        Assert.Equal(1, Plays("damage"));
        Assert.True((bool)Find("Viking").GetComponent<Animator>().values["Damage"]);
        Frames(119);
        Engine.Touch(Find("Viking"), enemy);
        // After 119 frames the viking is still invincible; after 120 frames it can be hit again.
        Assert.Equal(2, Damage().health);
        Frames(1);
        Engine.Touch(Find("Viking"), enemy);
        Assert.Equal(1, Damage().health);
    }

    [Fact]
    public void Death()
    {
        StartGame();
        Frames(345);
        Damage().health = 0;
        Frames(1);
        Frames(3, "left");
        Assert.True((bool)Find("Viking").GetComponent<Animator>().values["Dead"]);
        // A dead viking stays at x 0 despite the left key, the score stops at 345, and GameOver
        // and Restart move to y 0.
        Assert.Equal(0, X(Find("Viking")));
        Assert.Equal("345", Text("Score"));
        Assert.Equal("345", Text("Highscore"));
        Assert.Equal(0, Find("GameOver").transform.position.y);
        Assert.Equal(0, Find("Restart").transform.position.y);
        // Death resets the enemy speed to 1 and the rate to 350.
        Assert.Equal(1, Spawner().FakerLeft.GetComponent<FakerMoveRight>().movementSpeed);
        Assert.Equal(350, Spawner().rate);
        Frames(1, "r");
        Score().score = 999;
        Frames(1);
        Damage().health = 0;
        Frames(60);
        // No heart appears in the 60 frames after this death.
        Assert.Null(GameObject.FindWithTag("Heart"));
        Frames(1, "r");
        Frames(1000);
        // After a restart and 1000 frames, the spawner's score is 1000 and some pickup is present.
        Assert.Equal(1000, Spawner().score);
        Assert.NotNull(GameObject.FindWithTag("Heart") ?? GameObject.FindWithTag("Helmet") ?? GameObject.FindWithTag("Fish"));
    }

    [Fact]
    public void StompWithSoundCooldown()
    {
        var first = Copy(Spawner().FakerLeft);
        Copy(Spawner().FakerRight);
        Copy(Spawner().FakerLeft);
        int DeathSounds() => Plays("dead1") + Plays("dead2") + Plays("dead3") + Plays("dead4")
            + Plays("dead5") + Plays("dead6") + Plays("dead7") + Plays("dead8");
        // FakerHead finds the first copy's head, which is first in scene order.
        Engine.Touch(Find("VikingFeet"), Find("FakerHead"));
        Assert.True((bool)first.GetComponent<Animator>().values["Dead"]);
        Assert.Equal(-2.5f, first.transform.position.y);
        // A stomp kills that enemy, drops it to y -2.5, gives the viking 60 frames of
        // invincibility and plays one of the eight death sounds.
        Assert.Equal(60, Damage().invincibility);
        Assert.Equal(1, DeathSounds());
        Frames(17);
        Assert.Contains(first, GameObject.FindGameObjectsWithTag("Damage"));
        Frames(3);
        // The stomped enemy is still present after 17 frames and gone within 20.
        Assert.DoesNotContain(first, GameObject.FindGameObjectsWithTag("Damage"));
        Damage().invincibility = 700;
        Engine.Touch(Find("VikingFeet"), Find("FakerHead"));
        // With invincibility at 700, a stomp changes neither the invincibility nor the sound
        // count.
        Assert.Equal(700, Damage().invincibility);
        Assert.Equal(1, DeathSounds());
        Frames(30);
        Engine.Touch(Find("VikingFeet"), Find("FakerHead"));
        Assert.Equal(2, DeathSounds());
    }

    [Fact]
    public void HealthDisplay()
    {
        Damage().health = 2;
        Frames(1);
        // The health display's animator receives the health as a float.
        Assert.Equal(2f, Find("Health").GetComponent<Animator>().values["Health"]);
    }

    [Fact]
    public void RestartAndQuit()
    {
        StartGame();
        Frames(345);
        Frames(1, "r");
        // Pressing r mid-game clears the enemies and resets the score, the rate and the speed.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Damage"));
        Assert.Equal(0, Score().score);
        Assert.Equal(350, Spawner().rate);
        Assert.Equal(1, Spawner().FakerRight.GetComponent<FakerMoveLeft>().movementSpeed);
        Damage().health = 0;
        Frames(1);
        Frames(1, "r");
        Assert.Equal(3, Damage().health);
        Assert.False(Find("Viking").GetComponent<Move>().dead);
        // Just after a restart EndScore is at 0; one frame later it is back at 4.
        Assert.Equal(0, Find("EndScore").transform.position.y);
        Frames(1);
        Assert.Equal(4, Find("EndScore").transform.position.y);
        Assert.False((bool)Find("Viking").GetComponent<Animator>().values["Dead"]);
        Assert.False(Engine.quit);
        Frames(1, "escape");
        // The Escape key code reaches the input as the key name escape and sets Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheVKey()
    {
        Frames(1, "v");
        // One V brings Fur to 0, and after three presses Wasteland is at 0 as well.
        Assert.Equal(0, Find("Fur").transform.position.y);
        Assert.Equal(3, Find("Wasteland").transform.position.y);
        Frames(1, "v");
        Frames(1, "v");
        Assert.Equal(0, Find("Fur").transform.position.y);
        Assert.Equal(0, Find("Wasteland").transform.position.y);
    }
}
