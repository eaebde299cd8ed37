// The start: the host's part of the engine. Scenes are not written, so the levels are built here in
// code, and the game is played from commands typed on standard input, one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// The player starts at (0, 1, -R), and the spawner, the environment trigger and the scenery
    /// rings in Run are all placed from R. With R = 20 the spawner point (-17.32, 0, -10) lies 20
    /// from the centre.
    /// </summary>
    const float R = 20; // the radius of the run around referencia

    /// <summary>
    /// Engine.Load builds every level through Application.levelBuilder, so the delegate must be set
    /// before the first load. The static constructor runs before Main's first line does.
    /// </summary>
    static Host() { Application.levelBuilder = Build; }

    public static void Main()
    {
        // Loading first means the menu exists and its first frame has run before any input is
        // read.
        Command("load 0");
        // Reads until standard input ends, when ReadLine returns null.
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    // Handles one command line, then prints the status line.
    public static void Command(string line)
    {
        // A count of 2 keeps all text after the first space as word[1], so "touch 10 20" gives "10
        // 20". A command with no argument makes word[1] throw IndexOutOfRangeException, which ends
        // in the usage line. A blank line trims to "" and runs one frame.
        var word = line.Trim().Split(' ', 2);
        try
        {
            switch (word[0])
            {
                case "": Frames(1); break;
                case "wait": Frames(int.Parse(word[1])); break;
                // Like touch, this runs no frame. Engine.Frame clears keys and touches at the end
                // of each frame, so the input reaches only the scripts of the next frame that a
                // later command runs.
                case "key": Input.keys.Add(word[1]); break;
                case "touch":
                    var xy = word[1].Split(' ').Select(float.Parse).ToArray();
                    Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(xy[0], xy[1]) });
                    break;
                case "mouse":
                    // The button reads as held for exactly N frames, then is released before the
                    // status line.
                    Input.mouse = true;
                    Frames(int.Parse(word[1]));
                    Input.mouse = false;
                    break;
                // Sends the message at once, between frames, instead of waiting for a frame.
                case "click": Named(word[1]).SendMessage("OnMouseDown"); break;
                case "show": Show(Named(word[1])); break;
                case "load":
                    int level = int.Parse(word[1]);
                    // Build treats every number other than 0 and 1 as level 2, so this check is
                    // what keeps typed levels to the three built. Out of range, it ends in the
                    // usage line.
                    if (level < 0 || level > 2) throw new FormatException();
                    Engine.Play(level);
                    Console.WriteLine("level " + level + " loaded");
                    // The new level's scripts get Awake, Start and their first Update only in this
                    // frame.
                    Frames(1);
                    break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine(e is ArgumentException ? e.Message : "usage: click NAME | key K | touch X Y | mouse N | wait N | load 0-2 | show NAME | (empty line)");
        }
        // Printed after every command, failed ones included.
        Console.WriteLine(Status());
    }

    /// <summary>
    /// Turns a lookup that finds nothing into the ArgumentException that Command prints as "no
    /// object NAME".
    /// </summary>
    static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // Level and player are sampled before each frame and compared after it. A level change
            // from Application.LoadLevel, applied at the end of Engine.Frame, or the player's
            // removal is therefore reported once, in the frame it happens.
            int level = Application.loadedLevel;
            bool player = GameObject.FindWithTag("Player");
            Engine.Frame();
            if (Application.loadedLevel != level) Console.WriteLine("level " + Application.loadedLevel + " loaded");
            if (player && !GameObject.FindWithTag("Player")) Console.WriteLine("the player is gone");
        }
    }

    static string Status()
    {
        // Time has two decimals, so after 45 frames at timeScale 1 it reads t=1.50.
        var s = $"t={Time.time:0.00} level={Application.loadedLevel}";
        var player = GameObject.FindWithTag("Player");
        if (!player) s += " player=gone";
        else
        {
            // Takes the first Animation, in Engine.objects order, on a direct child of the player.
            // In level 1 all three models have one, so this is whichever of them comes first
            // there.
            var model = Engine.objects.Select(o => o.animation).FirstOrDefault(a => a && a.transform.parent == player.transform);
            // Shows "-" when there is no model, no clip was played, or a clip with a set length
            // has run past it. A clip without a length keeps showing.
            var clip = model && model.current != null && model.IsPlaying(model.current) ? model.current : "-";
            // Both levels give their player a CharacterController, which this line relies on.
            s += $" player={player.transform.position} clip={clip} grounded={player.GetComponent<CharacterController>().isGrounded}";
            // Every Obstaculo counts, including ones parked below the ground. With none, as in
            // levels 0 and 2, the near part is left out.
            var near = Engine.objects.Select(o => o.GetComponent<Obstaculo>()).Where(o => o)
                .OrderBy(o => Vector3.Distance(o.transform.position, player.transform.position)).FirstOrDefault();
            if (near) s += $" near={near.gameObject.name} pos={near.pos} d={Vector3.Distance(near.transform.position, player.transform.position):0.0}";
        }
        // Only enabled labels are listed, joined by " | ", so a disabled one vanishes from the
        // list rather than showing empty.
        return s + " texts=[" + string.Join(" | ", Engine.objects.Select(o => o.guiText).Where(t => t && t.enabled).Select(t => t.text)) + "]";
    }

    static void Show(GameObject g)
    {
        var t = g.transform;
        Console.WriteLine($"{g.name}: place {t.position} turn {t.rotation.eulerAngles} scale {t.localScale} parent {(t.parent ? t.parent.gameObject.name : "-")}");
        if (g.renderer) Console.WriteLine($"  renderer shown={g.renderer.enabled} alpha={g.renderer.material.color.a:0.##} offset={g.renderer.material.GetTextureOffset("_MainTex")}");
        if (g.collider) Console.WriteLine("  collider " + (g.collider.isTrigger ? "trigger" : "solid"));
        // Lists, for each script, only the public instance fields that its own class declares, not
        // inherited ones, each formatted by Text.
        foreach (var b in g.GetComponents<MonoBehaviour>())
            Console.WriteLine($"  {b.GetType().Name}: " + string.Join(", ", b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + "=" + Text(f.GetValue(b)))));
    }

    /// <summary>
    /// An engine object prints as its GameObject's name, or "none" when it tests false. An array
    /// prints its length, e.g. "2 items" for SplatterMaterials. A plain null field matches no type
    /// and prints as an empty string.
    /// </summary>
    static string Text(object value) => value is UnityEngine.Object o ? (o ? (o as GameObject ?? ((Component)o).gameObject).name : "none")
        : value is Array a ? a.Length + " items" : value + "";

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are taken relative to the parent; with
    /// no parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The collider is an axis-aligned box of these sizes; trigger decides whether it blocks or
    /// only reports entry.
    /// </summary>
    static void Box(GameObject g, float x, float y, float z, bool trigger)
    {
        var c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
    }

    /// <summary>
    /// Each call makes a fresh opaque material, and the renderer is returned so callers can disable
    /// it or reach its GameObject.
    /// </summary>
    static Renderer Art(GameObject g, float r = 1, float gr = 1, float b = 1)
    {
        var renderer = g.AddComponent<Renderer>();
        renderer.material = new Material { color = new Color(r, gr, b, 1) };
        return renderer;
    }

    static GUIText Label(string name, string text)
    {
        var t = Make(name, 0, 0, 0).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Also runs for levels that scripts load with Application.LoadLevel, where no range check
    /// applies.
    /// </summary>
    static void Build(int level)
    {
        if (level == 0) Menu();
        else if (level == 1) Run();
        else Straight();
    }

    // Level 0: three picks sharing the notice, the rate button and the music.
    static void Menu()
    {
        // One opaque black texture and the three labels are shared: every pick receives the same
        // instances.
        var black = Make("black", 0, 0, 0).AddComponent<GUITexture>();
        black.color = new Color(0, 0, 0, 1);
        GUIText l1 = Label("l1", "l1"), l2 = Label("l2", "l2"), l3 = Label("l3", "l3");
        for (int i = 1; i <= 3; i++)
        {
            // i * 2 - 4 puts the picks at x = -2, 0 and 2.
            var pick = Make("pick" + i, i * 2 - 4, 0, 0);
            var select = pick.AddComponent<selectCharacter>();
            select.character = i;
            select.black = black;
            select.l1 = l1;
            select.l2 = l2;
            select.l3 = l3;
            Box(pick, 1, 1, 1, false);
            pick.AddComponent<AudioSource>();
        }
        var rate = Make("rate", 1, 0, 0);
        rate.AddComponent<GUITexture>().pixelInset = new Rect(-100, 0, 100, 60); // the bottom right corner
        rate.AddComponent<URL>();
        var music = Make("music", 0, 0, 0);
        music.AddComponent<musicController>();
        music.AddComponent<AudioSource>();
    }

    static void Clips(GameObject model)
    {
        var clips = model.AddComponent<Animation>();
        // Only the two slide clips end, after one second. Every other clip counts as playing until
        // another is played, which is what the status line's clip shows.
        clips.lengths["Slide"] = clips.lengths["Slide2"] = 1;
        model.AddComponent<AudioSource>();
    }

    // Level 1: the run around referencia.
    static void Run()
    {
        // Objects passed to Engine.Prefab leave the frame loop, so these templates run no scripts
        // and take no physics until copied. The decal is made a prefab before the chunk refers to
        // it.
        var decal = Make("decal", 0, 0, 0);
        Art(decal, 0.6f, 0, 0);
        decal.AddComponent<SplatterInitialization>();
        Engine.Prefab(decal);
        var chunk = Make("bloodChunk", 0, 0, 0);
        var splatter = chunk.AddComponent<BloodSplatter>();
        splatter.BloodSplatterPrefabSmall = decal.transform;
        splatter.SplatterMaterials = new[] { new Material { color = new Color(0.6f, 0, 0, 1) }, new Material { color = new Color(0.3f, 0, 0, 1) } };
        splatter.AllowedTags = new[] { "Ground" };
        splatter.ChunkSpeed = 200;
        chunk.AddComponent<Rigidbody>();
        Box(chunk, 0.2f, 0.2f, 0.2f, false);
        Engine.Prefab(chunk);
        var explosion = Make("explosion", 0, 0, 0);
        Art(explosion, 1, 0.5f, 0);
        Engine.Prefab(explosion);
        var dead = Make("deadEnemy", 0, 0, 0);
        Art(dead);
        Box(dead, 1, 2, 1, false);
        // The dead body's Rigidbody, not its GameObject, is what EnemyHealth receives as
        // DeadPrefab.
        var deadBody = dead.AddComponent<Rigidbody>();
        Engine.Prefab(dead);

        var centre = Make("referencia", 0, 0, 0).transform;
        // Centred at -0.5 with height 1, the ground's top is at y = 0. Its Ground tag is the one
        // AllowedTags lets splatter land on.
        var ground = Make("ground", 0, -0.5f, 0, null, "Ground");
        Box(ground, 200, 1, 200, false);
        Art(ground, 0.2f, 0.6f, 0.2f);

        // The player's box, 2 tall and centred at y = 1, spans 0 to 2. It therefore starts resting
        // on the ground top, at radius R from referencia.
        var player = Make("Player", 0, 1, -R, null, "Player");
        player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        player.AddComponent<movimiento>().referencia = centre;
        player.AddComponent<AudioSource>();
        for (int i = 1; i <= 3; i++)
        {
            // One model per character under the player, each given its number.
            var model = Make("model" + i, 0, 0, 0, player.transform);
            model.AddComponent<animacionPlayer>().character = i;
            Clips(model);
        }
        Make("camera", 0, 3, -6, player.transform, "MainCamera").AddComponent<cameraScript>();
        // The grave rides on the player at a fifth of its size, hidden and as a trigger. Its
        // Rigidbody has gravity off, so physics moves it only by its velocity, and the Rigidbody
        // also lets other triggers detect it.
        var grave = Make("tumba", 0, 0, 0, player.transform, "Respawn");
        grave.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        var tomb = grave.AddComponent<tumba>();
        tomb.targetScale = new Vector3(1, 1.5f, 0.3f);
        tomb.speed = 1;
        grave.AddComponent<Rigidbody>().useGravity = false;
        Box(grave, 1, 1, 1, true);
        Art(grave, 0.5f, 0.5f, 0.5f).enabled = false;
        var bloodPoint = Make("bloodPoint", 0, 0, 0, player.transform);

        // The shadow sits 0.01 above the ground top, under the player's start.
        Art(Make("sombra", 0, 0.01f, -R)).gameObject.AddComponent<sombra>();

        // At radius R, 20 × 0.866 = 17.32 and 20 × 0.5 = 10, so the point is (-17.32, 0, -10), 20
        // from the centre.
        var spawner = Make("spawner", -R * 0.866f, 0, -R * 0.5f); // 60 degrees ahead of the player
        var spawns = spawner.AddComponent<spawnersMovement>();
        spawns.referencia = centre;
        spawns.speed = 6;
        spawns.spawner1 = Make("spawner1", 0, 1.5f, 0, spawner.transform).transform; // head height: slide under it
        spawns.spawner2 = Make("spawner2", 0, 0.25f, 0, spawner.transform).transform; // low: jump over it
        spawns.spawner3 = Make("spawner3", 0, 0.3f, 0, spawner.transform).transform;
        spawns.spawner4 = Make("spawner4", 0, 0, 0, spawner.transform).transform;
        var bombs = Make("Bombs", 0, 0, 0).transform;
        // Nine obstacles and nine black shadows start parked at y = -10 under Bombs, below the
        // ground. All obstacles share the one chunk prefab, blood point and explosion.
        for (int i = 1; i <= 9; i++)
        {
            var obs = Make("obs" + i, 0, -10, 0, bombs);
            var rule = obs.AddComponent<Obstaculo>();
            rule.BloodChunk = new[] { chunk };
            rule.PositionOfBlood = new[] { bloodPoint };
            rule.explosion = explosion.transform;
            Box(obs, 1.5f, 0.5f, 1.5f, true);
            Art(obs, 0.3f, 0.3f, 0.3f);
            Art(Make("sombra" + i, 0, -10, 0, bombs), 0, 0, 0);
        }

        // The enemy stands at the centre of the run, with its blood point one unit above it.
        var enemy = Make("Enemy", 0, 1, 0, null, "Enemy");
        var health = enemy.AddComponent<EnemyHealth>();
        health.BloodChunk = new[] { chunk };
        health.PositionOfBlood = new[] { Make("enemyBlood", 0, 1, 0, enemy.transform) };
        health.DeadPrefab = deadBody;
        Art(enemy, 0.4f, 0, 0.4f);

        Art(Make("background", 0, 10, 60), 0.5f, 0.7f, 1).gameObject.AddComponent<tilling>();

        var score = Label("score", "0");
        score.gameObject.AddComponent<puntaje>();
        // An opaque black panel that scoreBar is given together with the two result labels and the
        // live score label.
        var screen = Make("scoreScreen", 0, 0, 0).AddComponent<GUITexture>();
        screen.color = new Color(0, 0, 0, 1);
        screen.pixelInset = new Rect(0, 0, 100, 120);
        var bar = screen.gameObject.AddComponent<scoreBar>();
        bar.score = Label("scoreText", "");
        bar.scoreBest = Label("bestText", "");
        bar.puntaje = score;
        bar.opacidad = 0.6f;
        // guitextReplica is given the score label and the panel as its originals, on an object
        // that has both a GUIText and a GUITexture of its own.
        var shadow = Make("scoreShadow", 0, 0, 0);
        shadow.AddComponent<GUIText>();
        shadow.AddComponent<GUITexture>();
        var copy = shadow.AddComponent<guitextReplica>();
        copy.original = score;
        copy.imagenOriginal = screen;

        var environment = Make("environment", 0, 0, 0);
        var trees = environment.AddComponent<environmentController>();
        // Each tuple gives a field prefix, how many objects to make, the group and point names,
        // the number of ring points and the object name prefix.
        foreach (var (field, count, points, point, spread, name) in new[] {
            ("arbol", 15, "arbolSpawners", "arbol", 20, "tree"), ("bush", 18, "bushSpawners", "bush", 25, "shrub"),
            ("hongo", 6, "mushSpawners", "hongo", 9, "mushroom"), ("rock", 4, "rockSpawners", "roca", 8, "stone") })
        {
            var group = Make(points, 0, 0, 0, environment.transform).transform;
            for (int i = 1; i <= spread; i++)
            {
                // Points sit on a ring of radius R + 6 + spread / 4 at equal steps, the last one
                // at a full turn. Trees, with spread 20, get radius 20 + 6 + 5 = 31 and steps of
                // 18 degrees, the twentieth at (31, 0, 0).
                float angle = i * 2 * MathF.PI / spread;
                Make(point + i, (R + 6 + spread / 4f) * MathF.Cos(angle), 0, (R + 6 + spread / 4f) * MathF.Sin(angle), group);
            }
            for (int i = 1; i <= count; i++)
            {
                // The objects start at y = -5, unparented, below the ground top.
                var thing = Make(name + i, 0, -5, 0);
                Art(thing, 0.2f, 0.5f, 0.1f);
                // environmentController must have a public field for every name built here, such
                // as arbol1 to arbol15. If one is missing, GetField returns null and SetValue
                // throws.
                typeof(environmentController).GetField(field + i).SetValue(trees, thing.transform);
            }
        }
        // At radius R this is (-10, 1, -17.32): a tall trigger box standing on the track.
        var trigger = Make("envTrigger", -R * 0.5f, 1, -R * 0.866f); // 30 degrees ahead, on the track
        Box(trigger, 2, 4, 2, true);
        trigger.AddComponent<triggerEnvironment>().activar = environment.transform;
    }

    // Level 2: the straight run along -x.
    static void Straight()
    {
        // Level 2's ground is bigger, 400 by 400, and has no renderer. Its player starts at the
        // origin, and its camera has no script.
        Box(Make("ground", 0, -0.5f, 0, null, "Ground"), 400, 1, 400, false);
        var runner = Make("Player", 0, 1, 0, null, "Player");
        runner.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        runner.AddComponent<movimiento1>();
        runner.AddComponent<AudioSource>();
        var model = Make("model", 0, 0, 0, runner.transform);
        model.AddComponent<animacionPlayer1>();
        Clips(model);
        Make("camera", 0, 3, -6, runner.transform, "MainCamera");
    }
}
