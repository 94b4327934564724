using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    readonly System.IO.StringWriter log = new();

    public JobTests()
    {
        Engine.NewScene();
        // PlayClipAtPoint and Debug.Log both print, so this writer collects every sound and log
        // line of the test.
        Console.SetOut(log);
    }

    static void Frames(int count, float step = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(step);
    }

    static GameObject Put(string tag, float z)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<Collider>();
        return go;
    }

    static int Count(string name) => Engine.objects.Count(o => o.name == name);

    static void Press(OVRInput.Controller hand) => OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger, hand);

    // A gun at the origin aiming along z.
    static void Gun<T>(string balaString) where T : Component, new()
    {
        // Only the path "bala" is registered, so a test passing another balaString leaves the gun
        // with no bullet prefab to load.
        Engine.Prefab(new GameObject("bala"), "bala").AddComponent<bala>();
        dynamic script = new GameObject("gun").AddComponent<T>();
        script.balaString = balaString;
        // The muzzle stays at the origin, which is why the shot sound is printed at (0.00, 0.00,
        // 0.00).
        script.balaPosicion = new GameObject("muzzle").transform;
        script.disparo = new AudioClip { name = "disparo" };
        script.impactoArma = Engine.Prefab(new GameObject("impacto"));
    }

    [Fact]
    public void BulletFlies40UnitsASecondAlongItsForwardAndIsGoneAfter2Seconds()
    {
        var bullet = new GameObject("bala");
        // A 90-degree turn about y: the stub's rotation maps (0,0,1) to (1,0,0), so the bullet
        // flies along x.
        bullet.transform.rotation = new Quaternion(0, MathF.Sqrt(0.5f), 0, MathF.Sqrt(0.5f));
        bullet.AddComponent<bala>();
        // Four 0.5 s frames at 40 units a second give 80 along x. The fifth frame begins at time
        // 2.0 and removes the bullet.
        Frames(4, 0.5f);
        Assert.Equal("(80.00, 0.00, 0.00)", bullet.transform.position.ToString());
        Frames(1, 0.5f);
        Assert.Equal(0, Count("bala"));
    }

    [Fact]
    public void BarrierDestroysEnemiesThatEnterAndKeepsOtherTags()
    {
        var barrier = new GameObject("barrera");
        barrier.AddComponent<Collider>().isTrigger = true;
        barrier.AddComponent<barrera>();
        var enemy = Put("enemigo", 3);
        var other = Put("amigo", -3);
        Frames(1);
        // The first frame only starts the barrier, with both colliders 3 away. At z 0.5 each is
        // 0.5 from the barrier, below the radius sum of 1, so both enter and "dentro" prints
        // twice.
        enemy.transform.position = other.transform.position = new Vector3(0, 0, 0.5f);
        Frames(1);
        Assert.Equal(0, Count("enemigo"));
        Assert.Equal(1, Count("amigo"));
        Assert.Equal(2, log.ToString().Split("dentro").Length - 1);
    }

    [Fact]
    public void RightGunFiresOncePerRightPressAndKillsTheEnemyInLine()
    {
        Gun<dispara>("bala");
        Put("enemigo", 10);
        Press(OVRInput.Controller.LTouch);
        Frames(2);
        // A left press means nothing to the right gun, so nothing is printed.
        Assert.Equal("", log.ToString());
        Press(OVRInput.Controller.RTouch);
        Frames(1);
        Assert.Contains("sound disparo at (0.00, 0.00, 0.00)", log.ToString());
        Assert.Equal(1, Count("enemigo"));
        Frames(1);
        Assert.Equal(1, Count("bala"));
        Assert.Equal(0, Count("enemigo"));
        // The ray from the origin meets the enemy's 0.5-radius sphere at 10 - 0.5 = 9.5 along z,
        // where the impact lands.
        Assert.Equal("(0.00, 0.00, 9.50)", Engine.objects.Single(o => o.name == "impacto").transform.position.ToString());
        Frames(38);
        // The impact survives the 38 frames after its check and disappears in the next.
        Assert.Equal(1, Count("impacto"));
        Frames(1);
        Assert.Equal(0, Count("impacto"));
    }

    [Fact]
    public void LeftGunFiresOnTheLeftPressAndKillsTheEnemyInLine()
    {
        Gun<disparaLeft>("bala");
        Put("enemigo", 10);
        Press(OVRInput.Controller.LTouch);
        Frames(2);
        Assert.Equal(0, Count("enemigo"));
    }

    [Fact]
    public void GunKillsNothingWithoutPrefabOrWhenTheNearestHitIsNotAnEnemy()
    {
        // "nada" names no registered prefab, so the sound still plays but no bullet appears and
        // the enemy survives.
        Gun<dispara>("nada");
        Put("enemigo", 10);
        Press(OVRInput.Controller.RTouch);
        Frames(2);
        Assert.Contains("sound disparo", log.ToString());
        Assert.Equal(0, Count("bala"));
        Assert.Equal(1, Count("enemigo"));
        // Clears the first gun and enemy so the second setup starts from an empty scene.
        Engine.NewScene();
        Gun<dispara>("bala");
        // The wall at z 5 is the nearest hit on the ray, so the enemy behind it is spared.
        Put("pared", 5);
        Put("enemigo", 10);
        Press(OVRInput.Controller.RTouch);
        Frames(2);
        Assert.Equal(2, Count("pared") + Count("enemigo"));
    }

    [Fact]
    public void SwapHappens300SecondsAfterTheSceneStarts()
    {
        var spawns = new GameObject("gestorSpawns").AddComponent<gestorSpawns>();
        spawns.setaborra1 = new GameObject("borra");
        spawns.ojoborra1 = new GameObject("borra");
        (spawns.setamuestra1 = new GameObject("muestra")).SetActive(false);
        (spawns.ojomuestra1 = new GameObject("muestra")).SetActive(false);
        // Thirty 10 s frames run at times 0 through 290; the thirty-first starts at time 300 and
        // makes the swap.
        Frames(30, 10);
        Assert.Equal(2, Count("borra"));
        Assert.False(spawns.setamuestra1.activeSelf || spawns.ojomuestra1.activeSelf);
        Frames(1, 10);
        Assert.Equal(0, Count("borra"));
        Assert.True(spawns.setamuestra1.activeSelf && spawns.ojomuestra1.activeSelf);
    }

    [Fact]
    public void DeviceLockQuitsWhenNoListedSerialMatchesTheHeadset()
    {
        new GameObject("serial").AddComponent<getSerialGroup>().deviceSerial = new[] { "1WMHH815K10542", "1WMHH815K10977" };
        // Frame returns false once Application.Quit has been called, here already in the first
        // frame.
        Assert.False(Engine.Frame(0.1f));
    }
}
