// One short test for each thing the game does, played on the example's levels through its commands,
// then the rules that those rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    static string Play(params string[] lines)
    {
        // Each call gets a fresh writer, so the returned text holds only what these lines printed,
        // such as the OpenURL line checked by the rate test.
        var output = new StringWriter();
        Console.SetOut(output);
        // Lines run in the given order, and an empty string is passed on like any other command;
        // the tests use it as a single step.
        foreach (var line in lines) Host.Command(line);
        return output.ToString();
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// The implicit bool test skips destroyed animations. First throws if no live object has one.
    /// </summary>
    static Animation Model() => Engine.objects.Select(o => o.animation).First(a => a);

    static void UntilGone()
    {
        // The 900-step cap ends a run in which the player never dies, so a test cannot hang.
        // Callers then assert on what followed instead of trusting that the player is gone.
        for (int frame = 0; Find("Player") && frame < 900; frame++) Play("");
    }

    // Puts an obstacle 2 units ahead of the player, as the spawner would, in lane pos.
    static void Ahead(string name, int pos, float height)
    {
        var player = Find("Player").transform;
        var obs = Find("/Bombs/" + name);
        // Because of TransformDirection, two units along the player's own -x axis is a world point
        // that turns with the player on the circle.
        var at = player.position + player.TransformDirection(new Vector3(-2, 0, 0));
        // Only the height is forced, so each test picks a low or high obstacle while x and z stay
        // in front of the player.
        obs.transform.position = new Vector3(at.x, height, at.z);
        obs.GetComponent<Obstaculo>().pos = pos;
    }

    [Fact]
    public void FreeCharacterLoadsTheRunWithOnlyItsModel()
    {
        // Characters 1 and 3 are tried, and 2 is left to the locked test. Each pass reloads level
        // 0.
        foreach (int character in new[] { 1, 3 })
        {
            Play("load 0", "click pick" + character, "wait 14");
            // After the click the pick sound has played once, but the menu level is still loaded.
            Assert.Equal(1, Find("pick" + character).audio.plays);
            Assert.Equal(0, Application.loadedLevel);
            Play("wait 2", "");
            Assert.Equal(character, STATICS.CHARACTER);
            Assert.Equal(1, Application.loadedLevel);
            // Exactly one object with an animation exists in the run, and it is the chosen model.
            Assert.Equal(new[] { "model" + character }, Engine.objects.Where(o => o.animation).Select(o => o.name));
        }
    }

    [Fact]
    public void LockedCharacterShowsTheNoticeAndLoadsNothing()
    {
        Play("load 0", "click pick2", "wait 16");
        // The dark backdrop and the three text lines make up the notice that is checked together.
        var notice = new Behaviour[] { Find("black").guiTexture, Find("l1").guiText, Find("l2").guiText, Find("l3").guiText };
        Assert.All(notice, part => Assert.True(part.enabled));
        Assert.Equal(0.3f, Find("black").guiTexture.color.a);
        // After 94 more steps the notice is still up, and 3 steps later it is gone, which brackets
        // the moment it hides.
        Play("wait 94");
        Assert.All(notice, part => Assert.True(part.enabled));
        Play("wait 3");
        Assert.All(notice, part => Assert.False(part.enabled));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RateButtonOpensTheMarketFromItsCornerOnly()
    {
        // Touches at the lower left and the upper right both print nothing.
        Assert.DoesNotContain("OpenURL", Play("load 0", "touch 100 10", "", "touch 790 400", ""));
        // Only a touch near x 790 with a low y prints the market URL.
        Assert.Contains("OpenURL market://", Play("touch 790 10", ""));
    }

    [Fact]
    public void MusicOutlivesTheMenu()
    {
        Play("load 0", "click pick1", "wait 17");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Find("music"));
        // Menu objects are gone after the load, while music survives from the previous test line.
        Assert.False(Find("pick2") || Find("black") || Find("rate"));
    }

    [Fact]
    public void RunCirclesReferenciaAtItsRadius()
    {
        Play("load 1", "wait 30");
        var player = Find("Player").transform;
        // The run plays at double time scale.
        Assert.Equal(2, Time.timeScale);
        Assert.True(player.position.x < -10);
        Assert.InRange(Vector3.Distance(player.position, Vector3.zero), 20f, 21f);
        // The player is pushed 10% farther out in x and z at height 1. For example, radius 20.5
        // becomes about 22.55.
        player.position = new Vector3(player.position.x * 1.1f, 1, player.position.z * 1.1f);
        float drifted = Vector3.Distance(player.position, Vector3.zero);
        Play("");
        // One step later the distance has shrunk by only 0.4 to 0.6, so the pull back toward the
        // radius is gradual rather than a snap.
        Assert.InRange(drifted - Vector3.Distance(player.position, Vector3.zero), 0.4f, 0.6f);
    }

    [Fact]
    public void JumpFromKeyOrRightTouchRisesAndLands()
    {
        foreach (var input in new[] { "key w", "touch 700 200" })
        {
            // A second "key w" while still in the air must not start a new jump, which the single
            // play of the jump sound below confirms.
            Play("load 1", "wait 5", input, "", "wait 3", "key w", "");
            var player = Find("Player");
            Assert.Equal(1, player.audio.plays);
            Assert.True(player.transform.position.y > 2);
            Assert.Equal("Jump", Model().current);
            Play("wait 12");
            Assert.True(player.GetComponent<CharacterController>().isGrounded);
            // Landing puts the player back at height 1 to two decimals.
            Assert.Equal(1f, player.transform.position.y, 2);
            Assert.Equal("Run", Model().current);
        }
        Play("load 1", "wait 5", "touch 700 200", "touch 100 200", "", "wait 3"); // a left touch in the same frame keeps the jump
        Assert.True(Find("Player").transform.position.y > 2);
    }

    [Fact]
    public void SlideFromKeyOrLeftTouchCrouchesWhileItPlays()
    {
        foreach (var input in new[] { "key s", "touch 100 200" })
        {
            Play("load 1", "wait 5", input, "", "");
            var moving = Find("Player").GetComponent<movimiento>();
            // The slide sound plays on the model's source, not on the player's.
            Assert.Equal(1, Model().audio.plays);
            Assert.StartsWith("Slide", Model().current);
            Assert.True(moving.agachado);
            Play("wait 15");
            Assert.False(moving.agachado);
            Assert.Equal("Run", Model().current);
        }
    }

    [Fact]
    public void SpawnerSendsObs1To9InTurnToItsLanes()
    {
        // A fixed seed makes the random choices of the run repeat from one test run to the next.
        UnityEngine.Random.seed = 3;
        Play("load 1", "");
        var player = Find("Player").transform;
        player.GetComponent<movimiento>().enabled = false; // the player waits at the centre, out of harm
        player.position = new Vector3(0, 1, 0);
        var spawner = Find("spawner").transform;
        var obs = Enumerable.Range(1, 9).Select(i => Find("/Bombs/obs" + i).transform).ToArray();
        var placed = new System.Collections.Generic.List<string>();
        float last = 0;
        // The loop stops at ten placements, or after 400 steps so that a stalled spawner fails
        // instead of looping forever.
        for (int frame = 0; placed.Count < 10 && frame < 400; frame++)
        {
            var was = obs.Select(o => o.position).ToArray();
            Play("");
            Assert.InRange(Vector3.Distance(spawner.position, Vector3.zero), 19.99f, 21f);
            for (int i = 0; i < 9; i++)
            {
                // An obstacle counts as placed on any step where it moved. The asserts below then
                // require that every such move lands exactly on its lane point.
                if (Vector3.Distance(was[i], obs[i].position) == 0) continue;
                var lane = spawner.Find("spawner" + obs[i].GetComponent<Obstaculo>().pos);
                Assert.True(Vector3.Distance(lane.position, obs[i].position) < 0.001f);
                var toPlayer = player.position - obs[i].position;
                // A dot product above 0.999 means the obstacle's forward axis points almost
                // straight at the player.
                Assert.True(Vector3.Dot(obs[i].TransformDirection(new Vector3(0, 0, 1)), toPlayer * (1 / toPlayer.magnitude)) > 0.999f);
                // The shadow goes to lane 4's point whatever lane the obstacle uses.
                Assert.Equal(spawner.Find("spawner4").position, Find("/Bombs/sombra" + (i + 1)).transform.position);
                // The first gap is measured from time 0, so the first placement must also fall
                // between 1 and 2.4.
                Assert.InRange(Time.time - last, 1f, 2.4f);
                last = Time.time;
                placed.Add(obs[i].gameObject.name);
            }
        }
        // Nine obstacles in order and then obs1 again, so the turn wraps around after obs9.
        Assert.Equal(Enumerable.Range(1, 9).Append(1).Select(i => "obs" + i), placed);
    }

    [Fact]
    public void CrashKillsThePlayerAndRaisesTheGrave()
    {
        UnityEngine.Random.seed = 1;
        Play("load 1");
        var grave = Find("tumba").transform;
        var turn = grave.rotation;
        UntilGone();
        // Exactly one obstacle, the one hit, is destroyed by the crash.
        Assert.Single(Enumerable.Range(1, 9), i => !Find("/Bombs/obs" + i));
        Assert.False(Find("Enemy"));
        Assert.True(Find("bloodChunk") && Find("explosion"));
        // Camera and grave are detached so that they no longer move with the player.
        Assert.Null(Find("camera").transform.parent);
        Assert.Null(grave.parent);
        Assert.True(grave.renderer.enabled);
        float height = grave.position.y;
        Play("wait 30");
        Assert.False(grave.collider.isTrigger);
        // After 30 steps the grave is solid, lower than where it appeared, and has grown to
        // between 1 and 1.5 in height without turning.
        Assert.True(grave.position.y < height);
        Assert.InRange(grave.localScale.y, 1f, 1.5f);
        Assert.Equal(turn, grave.rotation);
    }

    [Fact]
    public void SlidingUnderLane1OrJumpingLane2LivesAndStandingInLane1Dies()
    {
        Play("load 1", "wait 3");
        // A high obstacle in lane 1 is cleared by sliding.
        Ahead("obs9", 1, 1.5f);
        Play("key s", "wait 13");
        Assert.True(Find("Player") && Find("/Bombs/obs9"));
        // A low obstacle in lane 2 is cleared by jumping.
        Ahead("obs8", 2, 0.25f);
        Play("key w", "wait 13");
        Assert.True(Find("Player") && Find("/Bombs/obs8"));
        Ahead("obs7", 1, 1.5f);
        Play("wait 8");
        // Standing still into the high lane-1 obstacle destroys both the player and the obstacle.
        Assert.False(Find("Player") || Find("/Bombs/obs7"));
    }

    [Fact]
    public void ScoreCountsWholeSecondsWhileThePlayerLives()
    {
        Play("load 1", "wait 39");
        var score = Find("score");
        Assert.Equal("1", score.guiText.text);
        // The score's counter tracks half of Time.time to three decimals.
        Assert.Equal(Time.time / 2, score.GetComponent<puntaje>().tiempo, 3);
        UntilGone();
        var final = score.guiText.text;
        // Once the player is gone, 30 more steps leave the text unchanged.
        Play("wait 30");
        Assert.Equal(final, score.guiText.text);
    }

    [Fact]
    public void ScoreScreenShowsScoreAndBestOnceThePlayerIsGone()
    {
        Play("load 1");
        var screen = Find("scoreScreen").guiTexture;
        GUIText score = Find("score").guiText, shown = Find("scoreText").guiText, best = Find("bestText").guiText;
        Assert.False(screen.enabled || shown.enabled || best.enabled);
        Assert.Equal(Screen.width, screen.pixelInset.width);
        Assert.Equal(0.6f, screen.color.a);
        // The record is read before the game so that it can be compared with the record after it.
        int record = PlayerPrefs.GetInt("max");
        UntilGone();
        Play("");
        Assert.True(screen.enabled && shown.enabled && best.enabled && !score.enabled);
        Assert.Equal("Score: " + score.text, shown.text);
        // The stored best becomes the larger of the old record and this score. For example, record
        // 5 and score 3 keep 5.
        Assert.Equal(Math.Max(record, int.Parse(score.text)), PlayerPrefs.GetInt("max"));
        Assert.Equal("Best: " + PlayerPrefs.GetInt("max"), best.text);
    }

    [Fact]
    public void RecordOnlyRisesAndFastGamesKeepTheirOwn()
    {
        // A record of 1000 is set first, which a short game here does not reach, so it must stay
        // 1000.
        PlayerPrefs.SetInt("max", 1000);
        Play("load 1");
        UntilGone();
        Play("");
        Assert.Equal(1000, PlayerPrefs.GetInt("max"));
        Assert.Equal("Best: 1000", Find("bestText").guiText.text);
        Play("load 1", "");
        // Raising the time scale to 4 makes this a fast game, which stores its result under "max2"
        // and leaves "max" alone.
        Time.timeScale = 4;
        UntilGone();
        Play("wait 2");
        Assert.Equal(1000, PlayerPrefs.GetInt("max"));
        Assert.Equal(int.Parse(Find("score").guiText.text), PlayerPrefs.GetInt("max2"));
        Assert.Equal("Best: " + PlayerPrefs.GetInt("max2"), Find("bestText").guiText.text);
    }

    [Fact]
    public void ShadowTextCopiesTheScoreAndTheScreen()
    {
        Play("load 1", "wait 39");
        var shadow = Find("scoreShadow");
        Assert.Equal("1", shadow.guiText.text);
        Assert.True(shadow.guiText.enabled && !shadow.guiTexture.enabled);
        UntilGone();
        Play("");
        Assert.Equal(Find("score").guiText.text, shadow.guiText.text);
        Assert.True(!shadow.guiText.enabled && shadow.guiTexture.enabled);
    }

    [Fact]
    public void BloodChunkLeavesAFadingDecalWhereItLands()
    {
        UnityEngine.Random.seed = 2;
        Play("load 1", "mouse 1", "");
        var chunk = Find("bloodChunk");
        // The first mouse step throws a chunk with a sideways speed.
        Assert.NotEqual(0f, chunk.rigidbody.velocity.x);
        GameObject decal = null;
        // The loop waits up to 15 steps for the decal to appear.
        for (int frame = 0; frame < 15 && !(decal = Find("decal")); frame++) Play("");
        Assert.False(chunk);
        Assert.Equal(Find("ground").transform, decal.transform.parent);
        Assert.Equal(0f, decal.transform.position.y, 3);
        Assert.Equal(1f, decal.transform.TransformDirection(Vector3.up).y, 3);
        Assert.InRange(decal.transform.localScale.x, 0.3f, 1f);
        // Red must be exactly 0.6 or 0.3.
        Assert.Contains(decal.renderer.material.color.r, new[] { 0.6f, 0.3f });
        // The decal fades in to nearly opaque over about 15 steps, then fades out slowly and is
        // destroyed 44 to 46 steps later.
        Play("");
        Assert.InRange(decal.renderer.material.color.a, 0f, 0.1f);
        Play("wait 15");
        Assert.InRange(decal.renderer.material.color.a, 0.99f, 1f);
        Play("wait 15");
        Assert.InRange(decal.renderer.material.color.a, 0.9f, 0.99f);
        Play("wait 44");
        Assert.True(decal);
        Play("wait 2");
        Assert.False(decal);
    }

    [Fact]
    public void ChunkThatMeetsNothingGoesAfterItsTimeToLive()
    {
        Play("load 1");
        // Lifting the blood source to height 50 leaves the chunk nothing to land on.
        Find("enemyBlood").transform.position = new Vector3(0, 50, 0);
        Play("mouse 1", "wait 14");
        var chunk = Find("bloodChunk");
        Assert.True(chunk);
        // The chunk goes between 14 and 16 steps after it was thrown, and it leaves no decal.
        Play("wait 2");
        Assert.False(chunk);
        Assert.False(Find("decal"));
    }

    [Fact]
    public void HoldingTheMouseWoundsTheEnemyUntilItDies()
    {
        UnityEngine.Random.seed = 4;
        Play("load 1", "mouse 1");
        var enemy = Find("Enemy").GetComponent<EnemyHealth>();
        // A single mouse step with seed 4 takes the enemy's HP into 96 to 99.
        Assert.InRange(enemy.HP, 96f, 99f);
        enemy.Invincible = true;
        float hp = enemy.HP;
        Play("mouse 5");
        Assert.Equal(hp, enemy.HP);
        // While invincible, the enemy still bleeds: one chunk for each of the 6 mouse steps.
        Assert.Equal(6, Engine.objects.Count(o => o.name == "bloodChunk"));
        enemy.Invincible = false;
        Play("mouse 50");
        Assert.False(Find("Enemy"));
        Assert.Equal(0f, Find("deadEnemy").transform.position.x, 3);
    }

    [Fact]
    public void OnlyThePlayerSpreadsTheEnvironment()
    {
        UnityEngine.Random.seed = 5;
        Play("load 1");
        // Blood placed on the trigger must not set off the environment, so tree1 stays at -5.
        Find("enemyBlood").transform.position = Find("envTrigger").transform.position;
        Play("mouse 1", "wait 2");
        Assert.Equal(-5f, Find("tree1").transform.position.y);
        Play("wait 30");
        foreach (var (thing, count, points, point, spread) in new[] {
            ("tree", 15, "arbolSpawners", "arbol", 20), ("shrub", 18, "bushSpawners", "bush", 25),
            ("mushroom", 6, "mushSpawners", "hongo", 9), ("stone", 4, "rockSpawners", "roca", 8) })
        {
            var spots = Enumerable.Range(1, spread).Select(i => Find($"/environment/{points}/{point}{i}").transform.position).ToList();
            // Each item must sit exactly on one of its kind's spawn points, for example 15 trees
            // on 20 points.
            var taken = Enumerable.Range(1, count).Select(i => spots.IndexOf(Find("/" + thing + i).transform.position)).ToList();
            Assert.DoesNotContain(-1, taken);
            // No two items of a kind share a point.
            Assert.Equal(count, taken.Distinct().Count());
        }
    }

    [Fact]
    public void CameraAndShadowFollowThePlayerWhileItLives()
    {
        Play("load 1", "wait 10");
        Transform player = Find("Player").transform, camera = Find("camera").transform, shadow = Find("sombra").transform;
        var look = camera.TransformDirection(new Vector3(0, 0, 1));
        var flat = player.position - camera.position;
        flat.y = 0;
        // Because the target direction is flattened, a dot of 1 means the camera looks level and
        // straight at the player.
        Assert.Equal(1f, Vector3.Dot(look, flat * (1 / flat.magnitude)), 3);
        // The shadow sits under the player at height 0.01.
        Assert.Equal(new Vector3(player.position.x, 0.01f, player.position.z), shadow.position);
        UntilGone();
        // After death the shadow's place and the camera's view are recorded and must stay fixed.
        Vector3 place = shadow.position, view = camera.TransformDirection(new Vector3(0, 0, 1));
        Play("wait 5");
        Assert.Equal(place, shadow.position);
        Assert.Equal(view, camera.TransformDirection(new Vector3(0, 0, 1)));
    }

    [Fact]
    public void BackgroundScrollsWithTime()
    {
        Play("load 1", "wait 10");
        // The texture offset in x moves at -0.5 per unit of Time.time.
        Assert.Equal(-Time.time * 0.5f, Find("background").renderer.material.GetTextureOffset("_MainTex").x, 4);
    }

    [Fact]
    public void StraightRunGoesAlongMinusXJumpingAndSliding()
    {
        Play("load 2", "wait 5");
        var runner = Find("Player");
        var start = runner.transform.position;
        Play("touch 700 200", "wait 3");
        Assert.True(runner.transform.position.y > 2);
        Assert.Equal(1, runner.audio.plays);
        Play("wait 12", "key s", "", "");
        // On level 2 the runner has moved more than 5 units toward -x, and z is unchanged to three
        // decimals.
        Assert.True(runner.transform.position.x < start.x - 5);
        Assert.Equal(start.z, runner.transform.position.z, 3);
        Assert.StartsWith("Slide", Model().current);
        Assert.True(runner.GetComponent<movimiento1>().agachado);
        // As on the circular run, a left touch in the same step as "key w" still leaves the runner
        // jumping.
        Play("wait 15", "key w", "touch 100 200", "", "wait 3");
        Assert.True(runner.transform.position.y > 2);
    }
}
