/*
 * Drives Program through Load and Run just as lines typed on standard input would, then checks
 * fields of the returned status line or reads objects straight from the scene. Every test begins
 * with Play, which reloads scene 0 and clears the held axes; Time.time, which Load never resets,
 * carries over from test to test. The scripted line arrays build on each other: they reach the
 * first gate, then the fake keys, then the second gate, so later tests replay each earlier stage
 * before their own steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the stand-in keeps the scene in statics
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static readonly string[] firstGate = { "keys W A S D", "frames 60", "hit Key", "hit Gate" };
    static readonly string[] fakeKeys = firstGate.Append("frames 60").ToArray();
    /// <summary>
    /// Field initializers run in textual order, so fakeKeys is set before Touch reads it here;
    /// placed above fakeKeys, this line would make Touch concatenate onto null and throw.
    /// </summary>
    static readonly string[] secondGate = Touch(35).Concat(new[] { "enter MudaFase0", "hit Key", "hit Gate" }).ToArray();

    // a new scene 0, then the lines typed
    static string Play(params string[] lines)
    {
        // Input.axes is static and Load leaves it alone, so otherwise an axis held in an earlier
        // test would carry over.
        Input.axes.Clear();
        string status = Program.Load();
        foreach (string line in lines)
        {
            status = Program.Run(line);
        }
        return status;
    }

    static void Has(string status, params string[] parts)
    {
        foreach (string part in parts)
        {
            // The trailing space makes each part end at a field boundary, so keys=1 does not match
            // keys=12; the space added to status lets its last field match as well.
            Assert.Contains(part + " ", status + " ");
        }
    }

    static GameObject Find(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag);
    }

    static string[] Touch(int touches)
    {
        return fakeKeys.Concat(Enumerable.Repeat("hit FakeKey", touches)).ToArray();
    }

    [Fact]
    public void OpeningNarration()
    {
        Has(Play(), "clip=01 playing=True music=00");
        Assert.True(Find("MainCamera").GetComponent<Roteiro>().audioSource1.isPlaying);
    }

    [Theory]
    [InlineData("axis 1 0", "pos=(0.02, 0.00, 0.00) vel=(1.00, 0.00)")]
    [InlineData("axis -1 1", "pos=(-0.01, 0.01, 0.00) vel=(-0.70, 0.70)")]
    public void Walking(string axis, string moved)
    {
        // With velocity 1, pos 0.02 after two frames is a single 0.02 s step, because the host
        // moves bodies before Update in each frame.
        Has(Play(axis, "frames 2"), moved);
    }

    [Theory]
    [InlineData("keys W S A D", "clip=02", "keys=1")]
    [InlineData("keys UpArrow DownArrow LeftArrow RightArrow", "clip=02", "keys=1")]
    [InlineData("keys W S A", "clip=01", "keys=0")]
    public void MovementCheckAndFirstKey(string keys, string clip, string key1)
    {
        Has(Play(keys, "frames 60"), clip, key1);
    }

    [Fact]
    public void PickingUpAKey()
    {
        Has(Play("keys W A S D", "frames 60", "hit Key", "axis 1 0", "frames 3"), "key=True");
        Transform player = Find("Player").transform;
        // Index 1 because the untagged object built as the player's child holds index 0.
        Transform key = player.GetChild(1);
        Assert.Equal("Key", key.gameObject.tag);
        Assert.True(key.GetComponent<Rigidbody2D>().isKinematic);
        // Two frames of movement at velocity 1, 0.02 each, give x 0.04, and the key sits exactly
        // on the player.
        Assert.Equal(0.04f, key.position.x, 3);
        Assert.Equal(player.position, key.position);
    }

    [Fact]
    public void OpeningAGate()
    {
        Has(Play("hit Gate"), "estagio=0", "gates=0.00/0.00");
        // Debug.Log writes to Console, so swapping Console.Out captures the log; the old writer is
        // put back before the assertions.
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        string status = Play(firstGate);
        Console.SetOut(output);
        Has(status, "estagio=1 clip=03", "key=False", "keys=0", "gates=0.00/0.00");
        Assert.Contains("Abriu", log.ToString());
        // 190 frames are 3.8 s, after which only the first gate has moved, to x -2.80.
        Has(Program.Run("frames 190"), "gates=-2.80/0.00");
    }

    [Fact]
    public void Stage1Narration()
    {
        Has(Play(fakeKeys), "estagio=1 clip=04", "fakes=2");
    }

    [Fact]
    public void LeavingTheFirstRoom()
    {
        Has(Play(fakeKeys.Append("enter MudaFase0").ToArray()), "gates=0.00/0.00", "camera=(0.00, 2.00, -10.00)");
        Has(Program.Run("frames 200"), "gates=0.00/0.00");
        Assert.NotNull(Find("OldGate"));
        Assert.Null(Find("MudaFase0"));
    }

    [Theory]
    [InlineData(1, "clip=05", "keys=0", "fakes=3")]
    [InlineData(10, "clip=06", "keys=0", "fakes=12")]
    [InlineData(20, "clip=07", "keys=0", "fakes=18")]
    [InlineData(35, "clip=08", "keys=1", "fakes=0")]
    public void FakeKeys(int touches, string clip, string keys, string fakes)
    {
        Has(Play(Touch(touches)), clip, "enganado=" + touches, keys, fakes);
    }

    [Fact]
    public void ClosingNarration()
    {
        Has(Play(secondGate), "estagio=2");
        // 50 frames are one second, the length of every clip; from here each second moves estagio
        // and clip on together, with estagio equal to clip minus 6, so clip 10 comes at estagio 4.
        Has(Program.Run("frames 50"), "estagio=3 clip=09", "music=21");
        AudioSource music = Find("MainCamera").GetComponent<Roteiro>().audioSource1;
        Assert.False(music.isPlaying);
        for (int clip = 10; clip <= 20; clip++)
        {
            Has(Program.Run("frames 50"), $"estagio={clip - 6} clip={clip}");
        }
        Has(Program.Run("frames 25"), "end=False", "gates=0.00/-2.80");
        Assert.True(music.isPlaying);
        Has(Program.Run("frames 40"), "end=True");
    }

    [Fact]
    public void TheBossComesDown()
    {
        Has(Play(secondGate), "boss=6.00");
        Has(Program.Run("frames 50"), "boss=5.96");
    }

    [Fact]
    public void TheBossRoom()
    {
        Has(Play("axis 1 0", "frames 2", "enter MudaFase3"), "pos=(0.00, 4.00, 0.00) vel=(1.00, 0.00)", "camera=(0.00, 4.50, -10.00) size=1.40");
        Has(Program.Run("frames 5"), "pos=(0.00, 4.00, 0.00) vel=(0.00, 0.00)");
    }

    [Fact]
    public void CameraFollow()
    {
        Play("axis 1 0", "frames 30");
        Transform mainCamera = Find("MainCamera").transform;
        Assert.InRange(mainCamera.position.x, 0.1f, 0.5f);
        mainCamera.GetComponent<CameraFollow>().target = null;
        Vector3 stayed = mainCamera.position;
        Program.Run("frames 30");
        Assert.Equal(stayed, mainCamera.position);
    }

    [Fact]
    public void Restart()
    {
        // Whole status lines are compared, so restart after the first gate must bring every
        // reported field back to its freshly loaded value.
        Assert.Equal(Play(), Play(firstGate.Append("restart").ToArray()));
    }
}
