// The start: does Unity's part and no more. It builds the levels in code, the way their scenes would
// hold them (placeholder art: no sprites are drawn; sounds and death clips are named blanks), and
// runs the frames in real time on the engine stand-in, with the controllers on ./COM3 and ./COM4.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Arena
{
    /// <summary>
    /// Set by each arena build. After a level change they still refer to objects that Load
    /// destroyed, which Object's bool conversion reads as false.
    /// </summary>
    public static GameObject toaster, shoes, gameOverPanel;
    public static Text timerText, gameOverText;
    public static Text[] scoreTexts;
    public static TimedGameOverCheck timedRound;
    /// <summary>
    /// Keeps the game-over text to one print per level; the wrapper in Add clears it on every load.
    /// </summary>
    static bool gameOverShown;

    // The levels in build order.
    public static void AddLevels()
    {
        // Position in this list is the build index, and LoadLevel by name takes the first match.
        // Calling AddLevels again appends duplicates rather than replacing entries.
        Add("Title", BuildTitle);
        Add("TestScene", () => BuildArena(false));
        Add("Knockout", () => BuildArena(true));
    }

    static void Main(string[] args)
    {
        AddLevels();
        // The first argument names the starting level. An unknown name resolves to -1, so
        // pendingLevel stays unset and the loop runs with nothing built.
        Application.LoadLevel(args.Length > 0 ? args[0] : "Title");
        // Engine.Run paces frames at 20 ms, so printing every 50th frame gives about one status
        // line per second.
        int frames = 0;
        Engine.Run(() =>
        {
            // False while the players are null (before any arena) or destroyed (after leaving
            // one), so the Title level prints nothing.
            if (++frames % 50 == 0 && toaster && shoes)
            {
                Console.WriteLine(Describe(toaster) + " | " + Describe(shoes) + " | " + scoreTexts[0].text + " | " + scoreTexts[1].text + " | " + timerText.text);
            }
            // The panel is built active with empty text, so the text test keeps a freshly built
            // panel from counting as a game over.
            if (gameOverPanel && gameOverPanel.activeSelf && gameOverText.text != "" && !gameOverShown)
            {
                gameOverShown = true;
                Console.WriteLine(gameOverText.text);
            }
        });
    }

    static void Add(string name, Action build)
    {
        // Each load first prints the level name and re-arms the game-over message, then builds the
        // level.
        Engine.levels.Add((name, () =>
        {
            Console.WriteLine(name);
            gameOverShown = false;
            build();
        }));
    }

    /// <summary>
    /// Needs the HealthComponent and RespawnableComponent that Player adds. Toaster at (-4, 0.5)
    /// prints as "Toaster (-4.0, 0.5)", with one decimal per coordinate.
    /// </summary>
    static string Describe(GameObject player)
    {
        var p = player.transform.position;
        return string.Format("{0} ({1:0.0}, {2:0.0}) health {3} lives {4}", player.name, p.x, p.y,
            player.GetComponent<HealthComponent>().getHealth(), player.GetComponent<RespawnableComponent>().numLives);
    }

    static void BuildTitle()
    {
        var title = new GameObject("Title");
        var loadScene = title.AddComponent<LoadScene>();
        title.AddComponent<StartGameOnToasterInput>().loadScene = loadScene;
        var pulse = Label("TitleText", "TOASTER VS SHOES").gameObject.AddComponent<ScaleUpAndDown>();
        pulse.minScale = 0.9f;
        pulse.maxScale = 1.1f;
        pulse.scaleRate = 0.05f;
    }

    // One builder serves both arena levels; Knockout ends its round by GameOverCheck.
    static void BuildArena(bool knockout)
    {
        var cameraShake = Make("Camera", 0, 0).AddComponent<CameraShake>();
        cameraShake.shake_decay = 0.02f;
        cameraShake.shake_intensity = 0.5f;
        // The floor, centred at y -0.5 with height 1, has its top at y 0 across x -10..10. The
        // walls, centred at x ±10.5 with width 1, have inner faces at ±10 and span y -1..11.
        Solid("Floor", 0, -0.5f, 20, 1);
        Solid("LeftWall", -10.5f, 5, 1, 12);
        Solid("RightWall", 10.5f, 5, 1, 12);
        var spawnPoints = new[] { Make("LeftSpawn", -6, 1).transform, Make("MidSpawn", 0, 4).transform, Make("RightSpawn", 6, 1).transform };

        var scoreManager = Make("ScoreManager", 0, 0).AddComponent<ScoreManager>();
        // Index 0 is Toaster's score and 1 is Shoes'. Each player's enemyScoreIndex below is the
        // other player's index.
        scoreTexts = new[] { Label("ToasterScore", "Toaster: 0"), Label("ShoesScore", "Shoes: 0") };
        scoreManager.scoreTexts = scoreTexts;
        scoreManager.scorePrefixes = new[] { "Toaster: ", "Shoes: " };
        timerText = Label("Timer", "0:30");
        var timerShake = timerText.gameObject.AddComponent<SlowlyIncreaseShakeOverTime>();
        timerShake.shake_increase = 0.01f;
        timerShake.shake_duration = 5;
        timerShake.scale_increase = 0.2f;
        gameOverPanel = Make("GameOverPanel", 0, 0);
        gameOverPanel.AddComponent<DisableOnStart>();
        gameOverText = Label("GameOverText", "");
        // Parented to the panel, so while the panel is inactive the text is inactive in the
        // hierarchy too.
        gameOverText.transform.parent = gameOverPanel.transform;

        var deathEffect = Prefab("DeathEffect", "Untagged");
        deathEffect.AddComponent<SpriteRenderer>();

        // Captures spawnPoints, scoreManager, deathEffect and cameraShake, so both players share
        // those objects and differ only in name, x and enemy score index.
        GameObject Player(string name, float x, int enemyScoreIndex)
        {
            // With the default 1x1 BoxCollider2D, y 0.5 puts the body's bottom at 0, exactly on
            // the floor's top. Overlap compares strictly, so the two start out not overlapping.
            var player = Make(name, x, 0.5f);
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<CharacterFacingComponent>();
            player.AddComponent<JumpCounter>();
            player.AddComponent<CharacterIsGroundedComponent>();
            player.AddComponent<StopHorizontalMovementOnGrounded>();
            player.AddComponent<HealthComponent>();
            var respawnable = player.AddComponent<RespawnableComponent>();
            respawnable.numLives = 3;
            respawnable.spawnPoints = spawnPoints;
            respawnable.respawnTime = 2;
            respawnable.scoreManager = scoreManager;
            respawnable.enemyScoreIndex = enemyScoreIndex;
            respawnable.deathObject = deathEffect;
            respawnable.cameraShake = cameraShake;
            respawnable.deathClip = new AudioClip { name = name + "Death" };
            respawnable.respawnClip = new AudioClip { name = name + "Respawn" };
            return player;
        }

        toaster = Player("Toaster", -4, 1);
        toaster.AddComponent<ToasterMovementScript>().mHorizontalSpeed = 4;
        toaster.AddComponent<ToasterJumpComponent>().jumpForce = 400;
        // A child at local (0.8, 0). With Toaster's scale of 1 its world position starts at (-3.2,
        // 0.5), and it follows Toaster as Toaster moves.
        var projectilePosition = Make("ProjectilePosition", 0.8f, 0, toaster.transform);
        projectilePosition.AddComponent<SpriteRenderer>().enabled = false;
        var charged = toaster.AddComponent<ChargedAttackComponent>();
        charged.projectileType = Beam();
        charged.TOTAL_TIME_TO_CHARGE_IN_SECONDS = 1;
        charged.HowManyFramesToCancelCharge = 10;
        charged.projectilePosition = projectilePosition.transform;
        charged.chargingAttackClip = new AudioClip { name = "Charging" };
        charged.firingAttackClip = new AudioClip { name = "Firing" };

        shoes = Player("Shoes", 4, 0);
        shoes.AddComponent<ShoesUpdater>();
        var jump = shoes.AddComponent<ShoesJumpComponent>();
        jump.jumpForce = 500;
        jump.maxJumps = 2;
        jump.frameDelay = 5;
        var attack = shoes.AddComponent<StandardAttackComponent>();
        attack.projectileType = Shot();
        attack.frameCooldown = 25;

        var round = Make("Round", 0, 0);
        // Knockout ends the round on the two healths; TestScene instead runs a 30-second timer
        // into the same panel and text.
        if (knockout)
        {
            var check = round.AddComponent<GameOverCheck>();
            check.healths = new[] { toaster.GetComponent<HealthComponent>(), shoes.GetComponent<HealthComponent>() };
            check.gameOverScreen = gameOverText;
            check.gameOverObject = gameOverPanel;
        }
        else
        {
            timedRound = round.AddComponent<TimedGameOverCheck>();
            timedRound.gameOverScreen = gameOverText;
            timedRound.gameOverObject = gameOverPanel;
            timedRound.roundTimeInSeconds = 30;
            timedRound.timerText = timerText;
        }
        round.AddComponent<ResetOnSpace>();
    }

    // The Toaster's beam flies straight and dies on any trigger contact.
    static GameObject Beam()
    {
        var beam = Projectile("Beam", 10, 0);
        var box = beam.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        // As a trigger, it reports contact through OnTriggerEnter2D and is never pushed out of the
        // floor or walls by Physics2D.Step.
        box.size = new Vector2(0.6f, 0.3f);
        beam.AddComponent<DestroyOnTriggerComponent>();
        return beam;
    }

    // The Shoes' shot falls and dies after its bounces.
    static GameObject Shot()
    {
        var shot = Projectile("Shot", 8, 1);
        // Not a trigger, so it gets OnCollisionEnter2D, is pushed out of the floor and walls, and
        // loses its velocity on the pushed axis; physics treats it as a 0.4 square.
        shot.AddComponent<CircleCollider2D>().radius = 0.2f;
        var bounces = shot.AddComponent<DestroyAfterMaxBouncesComponent>();
        bounces.maxBounces = 2;
        bounces.bounceSound = new AudioClip { name = "Bounce" };
        shot.AddComponent<AudioSource>();
        return shot;
    }

    // What both projectiles hold: a body, the flight script, their damage and a death animation.
    static GameObject Projectile(string name, float speed, float gravityScale)
    {
        // The copies keep this tag, so Tagged("Projectile") finds spawned shots but not this
        // inactive prefab.
        var projectile = Prefab(name, "Projectile");
        projectile.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        projectile.AddComponent<TestToasterProjectileScript>().speed = speed;
        projectile.AddComponent<ProjectileDamageComponent>().damage = 25;
        projectile.AddComponent<DestroyAfterDeathAnimation>().deathAnimation = new AnimationClip { name = name + "Death", length = 0.3f };
        projectile.AddComponent<Animator>();
        return projectile;
    }

    /// <summary>
    /// Sets localPosition, so x and y are relative to the parent when one is given and are world
    /// coordinates otherwise.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static void Solid(string name, float x, float y, float width, float height)
    {
        Make(name, x, y).AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static Text Label(string name, string text)
    {
        var label = Make(name, 0, 0).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A level keeps its prefabs as inactive objects.
    static GameObject Prefab(string name, string tag)
    {
        // Inactive, so Awake, the frame scripts, physics and tag searches all pass it over, since
        // each filters on activeInHierarchy.
        var prefab = Make(name, 0, 0);
        prefab.tag = tag;
        prefab.SetActive(false);
        return prefab;
    }
}
