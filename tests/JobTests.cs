/*
 * Checks the example scene under the stub engine with xUnit. The constructor resets the engine
 * clock, the scene and static game state, sends console output, and so every Debug.Log line, to a
 * StringWriter, and rebuilds the scene. Each test then presses the button or calls event methods,
 * runs frames of 1/16 s and asserts on objects, positions and the captured log.
 */
using System.IO;
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

// Each test builds the example's scene anew; the scene and scores are static.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Reset has to run before BuildScene, because the scene list is static and the previous
        // test's objects would otherwise remain.
        Engine.Reset();
        GameManager.gameOver = false;
        GameManager.gameScore = SpawnPoint.enemyCount = 0;
        System.Console.SetOut(output);
        Example.BuildScene();
    }

    static GameObject Get(string name) => Engine.Scene.Find(o => o.name == name);
    static int Count(string name) => Engine.Scene.Count(o => o.name == name);
    /// <summary>
    /// A tolerance of 1e-4 absorbs float error from quaternion rotations.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0, 1e-4f);

    // Frames of a sixteenth of a second keep the game clock exact.
    string Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(1 / 16f);
        // Returns everything logged since the constructor, not only these frames.
        return output.ToString();
    }

    [Fact]
    public void RocketIsThrownOnlyWhenTheButtonGoesDown()
    {
        var camera = Get("Main Camera");
        // A 90 degree turn about y points the camera's forward, +z, along +x, so the expected
        // velocity lies on x.
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        camera.GetComponent<RocketThrow>().rocket.mass = 2;
        Engine.PressMouseButton();
        // The press is cleared after the first frame, so a single clone after two frames shows
        // that the second frame threw nothing.
        Run(2);
        Assert.Equal(1, Count("Rocket(Clone)"));
        Near(new Vector3(5, 0, 0), Get("Rocket(Clone)").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void RocketSetsOffOneBarrelWhoseBlastKillsForScoreAndClearsDebris()
    {
        Engine.PressMouseButton();
        Assert.Contains("barrel hit", Run(15));
        Assert.Equal((1, 1), (Count("Barrel"), Count("Explosion(Clone)")));
        var push = Get("Enemy1").GetComponent<Rigidbody>().velocity;
        // Enemy1 at (3, 0, 10) sits on the +x side of the barrels at (0, 0, 10), so the blast
        // pushes it toward +x and up.
        Assert.True(push.X > 0 && push.Y > 0);
        var log = Run(16);
        // Times are frame counts over 16: 1.44s is frame 23 (1.4375 s), and 1.94s is frame 31, the
        // last of the 15 + 16 frames run so far.
        Assert.Contains("Enemy1 destroyed at 1.44s", log);
        Assert.Contains("Prop destroyed at 1.94s", log);
        // enemyCount starts at zero in the constructor, so one kill leaves -1.
        Assert.Equal((-1, 1, 1), (SpawnPoint.enemyCount, GameManager.gameScore, Count("Puff(Clone)")));
        Engine.Reset();
        // After Reset no camera exists, so this passes only if adding a Barrel does not throw
        // while Camera.main is null.
        new GameObject("Barrel").AddComponent<Barrel>();
    }

    [Fact]
    public void EnemiesWalkToTreasureFireInRangeIdleOnGameOverAndDieToARocketHitWithoutScore()
    {
        // Puts Enemy1 between the camera at the origin and the barrels at z = 10.
        Get("Enemy1").transform.position = new Vector3(0, 0, 5);
        Engine.PressMouseButton();
        Assert.Contains("Enemy2 trigger Fire", Run(48));
        Assert.DoesNotContain("Enemy1 trigger", output.ToString());
        // Enemy2 walks 10 units at 3.5 units per second, about 2.86 s, which fits within the 3 s
        // of 48 frames. The last step is capped, so it stops exactly on the target.
        Assert.Equal(new Vector3(0, 0, 40), Get("Enemy2").transform.position);
        Assert.Equal((-1, 0, 1, 0), (SpawnPoint.enemyCount, GameManager.gameScore, Count("Puff(Clone)"), Count("Enemy1")));
        GameManager.gameOver = true;
        Assert.Contains("Enemy2 trigger Idle", Run(1));
    }

    [Fact]
    public void BulletsFlyFromSpawnPointForTwoSecondsOrToTreasure()
    {
        var treasure = Get("Treasure");
        var enemy = Get("Enemy2").transform;
        // An inactive treasure is left out of the overlap checks. The 180 degree turn points
        // Enemy2 toward -z, back toward the barrels.
        treasure.SetActive(false);
        enemy.rotation = Quaternion.Euler(0, 180, 0);
        enemy.GetComponent<CallFire>().FireBullet();
        Run(1);
        Near(new Vector3(0, 0, 20), Get("Bullet(Clone)").transform.position);
        var log = Run(32);
        // 2.06s is frame 33 (2.0625 s), counting the 1 + 32 frames run so far.
        Assert.Contains("Bullet(Clone) destroyed at 2.06s", log);
        Assert.DoesNotContain("barrel hit", log);
        Assert.Equal(new Vector3(0, 0, 30), Get("Enemy2").transform.position);
        treasure.SetActive(true);
        enemy.rotation = Quaternion.identity;
        enemy.GetComponent<CallFire>().FireBullet();
        Run(1);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Assert.Matches(@"Bullet\(Clone\) plays Shot[12]", output.ToString());
    }

    [Fact]
    public void TrainMovesTurnsAndLoopsItsSoundWhileActive()
    {
        var train = Get("Train");
        var move = train.GetComponent<AutoMoveAndRotate>();
        move.moveUnitsPerSecond.space = Space.World;
        train.transform.rotation = Quaternion.Euler(0, 0, 90);
        // Sixteen frames make one second: 5 units along world z despite the roll about z, and 10
        // degrees of turn applied in the train's own space.
        Assert.Contains("Train plays TrainLoop (loop)", Run(16));
        Assert.Equal(new Vector3(50, 0, 5), train.transform.position);
        Near(Quaternion.Euler(0, 0, 90) * Quaternion.Euler(0, 10, 0) * Vector3.forward, train.transform.rotation * Vector3.forward);
        // With timeScale 0 the stub's deltaTime is zero, so any gain in z must come through the
        // ignoreTimescale path.
        Time.timeScale = 0;
        move.ignoreTimescale = true;
        Run(1);
        Assert.True(train.transform.position.Z > 5);
        train.SetActive(false);
        Run(1);
        Assert.False(train.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void DustEmitsOnCallsOneFiveAndNine()
    {
        Run(1);
        var dust = Get("Train").GetComponent<DustEmit>();
        // Select is lazy: ToArray below makes the calls in order and reads the count right after
        // each one.
        var counts = Enumerable.Range(1, 9).Select(_ => { dust.EmitDust(); return Count("Dust(Clone)"); });
        Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 2, 2, 3 }, counts.ToArray());
    }

    [Fact]
    public void PlayRandomNeverPlaysClipZero()
    {
        Run(1);
        var play = Get("Train").GetComponent<AudioPlay>();
        for (int i = 0; i < 20; i++)
            play.PlayRandom();
        Assert.DoesNotContain("Horn", output.ToString());
        play.PlayAudiobyIndex();
        Assert.Contains("Train plays Horn", output.ToString());
    }
}
