// The start: builds the scene that the scripts find by tag, then runs frames from typed input and
// prints one status line after each line of input. It does the Unity host's part and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every AudioSource made by Sounds, in order of creation. Status matches these by index
    /// against the play counts taken before each input line, so the list must not change between
    /// the two.
    /// </summary>
    static List<AudioSource> sounds = new List<AudioSource>();
    /// <summary>
    /// Counts the frames run through Main since the last Build; tests that call Engine.Frame
    /// directly do not move it.
    /// </summary>
    static int frame;

    /// <summary>
    /// Builds the whole scene afresh: every object that a script finds by tag or reads off its object.
    /// </summary>
    public static void Build()
    {
        // Engine.Clear empties the scene and resets time and quit, but the sound list and the
        // frame counter belong to Program, so they are reset here too; the tests call Build once
        // per test.
        Engine.Clear();
        sounds.Clear();
        frame = 0;
        // Engine reports a touch only when both objects have a Collider2D, so the ground needs one
        // before feet or heads can touch it.
        Make("Ground", "Ground").AddComponent<Collider2D>();

        var viking = Make("Viking", "Viking", -2);
        viking.AddComponent<Animator>();
        viking.AddComponent<Rigidbody2D>();
        viking.AddComponent<Collider2D>();
        viking.AddComponent<Move>();
        // Each name must equal a public field of the script, because Sounds sets that field by
        // reflection.
        Sounds(viking.AddComponent<Damage>(), "damage");
        Sounds(viking.AddComponent<PickUp>(), "heart", "fish", "helmet");
        viking.AddComponent<ScreenWrap>();
        // A child at the viking's own height, so its offset is zero and it moves with the viking.
        var feet = Make("VikingFeet", "Untagged", -2, viking);
        feet.AddComponent<Collider2D>();
        feet.AddComponent<GroundCheck>();
        Sounds(feet.AddComponent<Stomp>(), "dead1", "dead2", "dead3", "dead4", "dead5", "dead6", "dead7", "dead8");
        // Starts hidden; Status prints it as on or off.
        Make("HelmetSprite", "HelmetSprite", -2, viking).AddComponent<SpriteRenderer>().enabled = false;

        var score = Make("Score", "Score");
        score.AddComponent<Text>();
        score.AddComponent<Score>();
        // These start at y 4; Status prints GameOver's height, and the tests expect GameOver and
        // Restart at 0 after death.
        Make("EndScore", "EndScore", 4).AddComponent<Text>();
        Make("Highscore", "Highscore", 4).AddComponent<Text>();
        Make("GameOver", "GameOver", 4);
        Make("Restart", "Restart", 4).AddComponent<Restart>();
        var health = Make("Health", "Untagged");
        health.AddComponent<Animator>();
        health.AddComponent<Health>();
        Make("Title", "Untagged").AddComponent<StartIsh>();
        Make("Start", "Untagged").AddComponent<Start>();

        // The left spawn point gets the enemy that moves right and expires right, and the right
        // spawn point gets the reverse.
        var spawner = Make("Sky", "Sky").AddComponent<SpawnFakers>();
        spawner.FakerLeft = Faker<FakerMoveRight, FakerExpireRight>("FakerLeft");
        spawner.FakerRight = Faker<FakerMoveLeft, FakerExpireLeft>("FakerRight");
        spawner.heart = Pickup("Heart");
        spawner.helmet = Pickup("Helmet");
        spawner.fish = Pickup("Fish");

        Make("Fur", "Fur", 3);
        Make("Wasteland", "Wasteland", 3);
        Make("FunnyText", "Untagged").AddComponent<FunnyText>();
    }

    /// <summary>
    /// The GameObject constructor adds the object to the scene. The parent is set before the
    /// position because the stub transform stores position as an offset from its parent: a parent
    /// at -2 and y -2 give offset 0 and world y -2, while the other order would keep offset -2 and
    /// put the child at -4.
    /// </summary>
    static GameObject Make(string name, string tag, float y = 0, GameObject parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            obj.transform.parent = parent.transform;
        }
        obj.transform.position = new Vector3(0, y, 0);
        return obj;
    }

    /// <summary>
    /// One object with an AudioSource for each named sound field, set into that field of the script.
    /// </summary>
    static void Sounds(MonoBehaviour script, params string[] fields)
    {
        // Each sound gets its own object named after its field, which is how the tests and Status
        // name it. A name with no matching public field makes GetField return null, and SetValue
        // then throws.
        foreach (var field in fields)
        {
            var sound = Make(field, "Untagged").AddComponent<AudioSource>();
            script.GetType().GetField(field).SetValue(script, sound);
            sounds.Add(sound);
        }
    }

    /// <summary>
    /// Builds an enemy tagged Damage with two children: feet that check the ground and a head
    /// tagged Stomp that checks for falls.
    /// </summary>
    static GameObject Faker<TMove, TExpire>(string name) where TMove : MonoBehaviour, new() where TExpire : MonoBehaviour, new()
    {
        var faker = Make(name, "Damage", -2);
        faker.AddComponent<Animator>();
        faker.AddComponent<Rigidbody2D>();
        faker.AddComponent<Collider2D>();
        faker.AddComponent<TMove>();
        faker.AddComponent<TExpire>();
        var feet = Make("FakerFeet", "Untagged", -2, faker);
        feet.AddComponent<Collider2D>();
        feet.AddComponent<GroundCheck>();
        var head = Make("FakerHead", "Stomp", -2, faker);
        head.AddComponent<Collider2D>();
        head.AddComponent<FallCheck>();
        // Taken out of the scene, so only copies made by Instantiate are found, updated or listed.
        Engine.Prefab(faker);
        return faker;
    }

    static GameObject Pickup(string name)
    {
        // The tag equals the name, so Heart, Helmet and Fish can be found by tag in Status and the
        // tests.
        var pickup = Make(name, name);
        pickup.AddComponent<Collider2D>();
        Engine.Prefab(pickup);
        return pickup;
    }

    /// <summary>
    /// Reads commands, one a line: "[N] [key ...]" runs N frames with those keys down,
    /// "touch A B" and "part A B" make the first objects named A and B touch or part.
    /// </summary>
    public static void Main()
    {
        // Invariant culture makes the status line use a point for decimals on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Play counts taken before this command, so the sounds part of Status lists only what
            // played during it.
            var played = sounds.Select(s => s.plays).ToList();
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only a three-word line is a touch or a part; "touch Viking" falls through and runs
            // one frame with the keys touch and Viking held.
            if (words.Length == 3 && (words[0] == "touch" || words[0] == "part"))
            {
                var a = GameObject.Find(words[1]);
                var b = GameObject.Find(words[2]);
                // An unknown name prints a message and no status line, and nothing is touched.
                if (a == null || b == null)
                {
                    Console.WriteLine("no object named " + (a == null ? words[1] : words[2]));
                    continue;
                }
                if (words[0] == "touch")
                {
                    Engine.Touch(a, b);
                }
                else
                {
                    Engine.Part(a, b);
                }
            }
            else
            {
                // "10 right" runs ten frames with right down, "right" runs one frame, and an empty
                // line runs one frame with no keys. "0" or a negative count runs none, though a
                // status line still follows.
                var counted = int.TryParse(words.FirstOrDefault(), out var frames);
                for (var i = 0; i < (counted ? frames : 1); i++)
                {
                    Engine.Frame(words.Skip(counted ? 1 : 0).ToArray());
                    frame++;
                    // Quitting ends the program at once, skipping any frames left and the status
                    // line.
                    if (Engine.quit)
                    {
                        Console.WriteLine("quit");
                        return;
                    }
                }
            }
            Console.WriteLine(Status(played));
        }
    }

    /// <summary>
    /// Every object read here must still be in the scene, or Find gives null and this throws. Title
    /// and Start are the exceptions and are reported only as present or not.
    /// </summary>
    static string Status(List<int> played)
    {
        var viking = GameObject.Find("Viking");
        var damage = viking.GetComponent<Damage>();
        var move = viking.GetComponent<Move>();
        var spawner = GameObject.Find("Sky").GetComponent<SpawnFakers>();
        // Copies of enemies and pickups in scene order, each with its name and x to two decimals;
        // the prefabs are out of the scene and so are not listed.
        var things = new[] { "Damage", "Heart", "Helmet", "Fish" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Select(o => $" {o.name} {o.transform.position.x:0.##}{Marks(o)}");
        return $"frame {frame} | score {Text("Score")} end {Text("EndScore")} high {Text("Highscore")}"
            + $" | health {damage.health} inv {damage.invincibility} dead {move.dead} x {viking.transform.position.x:0.##}"
            + $" y {viking.transform.position.y:0.##} scale {viking.transform.localScale.x} jump {move.jumpForce}"
            + $" vy {viking.GetComponent<Rigidbody2D>().velocity.y} grounded {move.grounded}"
            + $" | display {GameObject.Find("Health").GetComponent<Animator>().values.GetValueOrDefault("Health", "-")}"
            + $" |{string.Concat(things)} | rate {spawner.rate} speeds {spawner.FakerLeft.GetComponent<FakerMoveRight>().movementSpeed:0.##}"
            + $" {spawner.FakerRight.GetComponent<FakerMoveLeft>().movementSpeed:0.##} | gameover {GameObject.Find("GameOver").transform.position.y}"
            + $" | title {GameObject.Find("Title") != null} start {GameObject.Find("Start") != null}"
            + $" | fur {GameObject.Find("Fur").transform.position.y} wasteland {GameObject.Find("Wasteland").transform.position.y}"
            + $" | helmet {(GameObject.Find("HelmetSprite").GetComponent<SpriteRenderer>().enabled ? "on" : "off")}"
            + $" | sounds{string.Concat(sounds.Where((s, i) => s.plays > played[i]).Select(s => " " + s.gameObject.name))}";
    }

    /// <summary>
    /// Throws if the object has left the scene or has no Text.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Marks an enemy that stands on the ground or has fallen.
    /// </summary>
    static string Marks(GameObject enemy)
    {
        // An enemy carries one of the two move scripts; comparing with true counts a missing one
        // as false.
        var left = enemy.GetComponent<FakerMoveLeft>();
        var right = enemy.GetComponent<FakerMoveRight>();
        return (left?.grounded == true || right?.grounded == true ? " grounded" : "")
            + (left?.fallen == true || right?.fallen == true ? " fallen" : "");
    }
}
