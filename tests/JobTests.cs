using System.IO;
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

// The scene and the scores are static, so every test starts from an empty scene.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Engine.Reset();
        System.Console.SetOut(output);
    }

    static int Count(string name) => Engine.Scene.Count(o => o.name == name);

    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

    [Fact]
    public void RocketIsThrownOnlyInTheFrameTheButtonGoesDown()
    {
        var camera = new GameObject("Main Camera");
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        var rocket = new GameObject("Rocket");
        rocket.SetActive(false);
        var thrower = camera.AddComponent<RocketThrow>();
        thrower.rocket = rocket.AddComponent<Rigidbody>();
        thrower.rocket.mass = 2;
        Engine.Frame(0.05f);
        Engine.PressMouseButton();
        Engine.Frame(0.05f);
        Engine.Frame(0.05f);
        Assert.Equal(1, Count("Rocket(Clone)"));
        Near(new Vector3(5, 0, 0), GameObject.Find("Rocket(Clone)").GetComponent<Rigidbody>().velocity);
    }
}
