/*
 * Each test rebuilds one scene with Load, which registers the builders, resets the static score
 * and level on GCScript, queues the scene and runs Engine.Run(0f), so the builder and every Awake
 * and Start run without any frame. The test then drives frames through Engine.Run or Program.Act.
 * Afterwards it reads the static fields of GCScript and ObjectsSpawnScript and the objects of the
 * current scene. Those statics outlive a scene, so every test sets them through Load rather than
 * relying on an earlier test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine's static scene, never run at once.
public class GameTests
{
    /// <summary>
    /// The statics are set before LoadScene so they are already in place when Awake and Start run.
    /// </summary>
    static void Load(string scene, float score = 0f, int level = 1)
    {
        Scenes.Register();
        GCScript.pontos = score;
        GCScript.contLvl = level;
        SceneManager.LoadScene(scene);
        Engine.Run(0f);
    }

    /// <summary>
    /// Includes inactive objects, unlike FindGameObjectWithTag, and throws
    /// InvalidOperationException when no object has that name.
    /// </summary>
    static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    static string[] ListTexts()
    {
        Transform list = GameObject.FindGameObjectWithTag("ListaItens").transform;
        return Enumerable.Range(0, 4).Select(i => list.GetChild(i).GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// Found through Find, so it still works while the screen is inactive.
    /// </summary>
    static GameObject GameOverScreen()
    {
        return Find("GameController").transform.GetChild(0).gameObject;
    }

    [Fact]
    public void SplashScreenLoadsLevel1AfterThreeSeconds()
    {
        Load("SplashScreen");
        // 2.9 s runs 186 frames and 0.1 s adds 7 more: no load before about 2.906 s, and level1 by
        // 193 frames (3.015625 s).
        Engine.Run(2.9f);
        Assert.Equal("SplashScreen", Engine.sceneName);
        Engine.Run(0.1f);
        Assert.Equal("level1", Engine.sceneName);
    }

    [Fact]
    public void LayoutKeepsChildren0And1SpacesWideOnesAndListsThreeDistinctNames()
    {
        float[] slots = { -83f, 0f, 83f, 275f, 358f };
        // The load is repeated 80 times to sample many layouts.
        for (int round = 0; round < 80; round++)
        {
            Load("level1");
            Transform spawner = Find("Spawner").transform;
            Assert.Equal(-250f, spawner.GetChild(0).localPosition.x);
            Assert.Equal(-166f, spawner.GetChild(1).localPosition.x);
            List<string> listable = new List<string>();
            int shown = 0;
            for (int c = 0; c < 7; c++)
            {
                GameObject child = spawner.GetChild(c).gameObject;
                if (!child.activeSelf) continue;
                shown++;
                // Only children 0 to 3 count as listable, and every name in toList must be among
                // the active ones.
                if (c < 4) listable.Add(child.name);
                float x = child.transform.localPosition.x;
                if (c == 2) Assert.Contains(x, new[] { -33f, 15f, 325f, 408f });
                else if (c == 6) Assert.Contains(x, new[] { -33f, 50f, 325f, 408f });
                else if (c > 1) Assert.Contains(x, slots);
            }
            Assert.True(shown >= 5);
            Assert.False(spawner.GetChild(2).gameObject.activeSelf && spawner.GetChild(6).gameObject.activeSelf);
            Assert.Equal(3, ObjectsSpawnScript.toList.Distinct().Count());
            Assert.All(ObjectsSpawnScript.toList, name => Assert.Contains(name, listable));
        }
    }

    [Fact]
    public void ListShowsLevelAndNamesHidesAfterTwoSecondsThenTapsToggleIt()
    {
        // At level 3 the first slot reads "Level 3", followed by the listed names.
        Load("level1", 0f, 3);
        Assert.Equal(new[] { "Level 3" }.Concat(ObjectsSpawnScript.toList), ListTexts());
        Animator animator = GameObject.FindGameObjectWithTag("ListaItens").GetComponent<Animator>();
        Program.Act("tap");
        Assert.False(animator.GetBool("hide"));
        Program.Act("wait 2.1");
        Assert.True(animator.GetBool("hide"));
        Program.Act("tap");
        Assert.False(animator.GetBool("hide"));
    }

    [Fact]
    public void HoldingTheNextListedDeviceFillsItsBarAndScores25()
    {
        Load("level1");
        GameObject device = Find(ObjectsSpawnScript.toList[0]);
        GameObject progressbar = device.transform.GetChild(0).gameObject;
        device.SendMessage("OnMouseDown");
        // 5 s is 320 frames, half of a full hold; two decimals of tolerance allow for frame
        // rounding.
        Engine.Run(5f);
        Assert.True(progressbar.activeSelf);
        Assert.Equal(0.5f, progressbar.GetComponent<Image>().fillAmount, 2);
        Engine.Run(6f);
        device.SendMessage("OnMouseUp");
        Assert.Equal(25f, GCScript.pontos);
        Assert.False(progressbar.activeSelf);
    }

    [Fact]
    public void ListedDeviceOutOfOrderScores10AndOnlyOnce()
    {
        Load("level1");
        // The second listed device held first gives 10, and holding it again adds neither points
        // nor count.
        Program.Act("hold " + ObjectsSpawnScript.toList[1] + " 11");
        Program.Act("hold " + ObjectsSpawnScript.toList[1] + " 11");
        Assert.Equal(10f, GCScript.pontos);
        Assert.Equal(1, GCScript.cont);
    }

    [Fact]
    public void UnlistedDeviceCostsTenTimesTheLevelAndTheScoreStopsAtZero()
    {
        // At level 3 each unlisted hold costs 30: 50 becomes 20, and then 0 instead of -10.
        Load("level1", 50f, 3);
        string[] unlisted = Engine.objects
            .Where(o => o.activeInHierarchy && o.GetComponent<AparelhosScript>() != null && !ObjectsSpawnScript.toList.Contains(o.name))
            .Select(o => o.name).ToArray();
        Program.Act("hold " + unlisted[0] + " 11");
        Assert.Equal(20f, GCScript.pontos);
        Program.Act("hold " + unlisted[1] + " 11");
        Assert.Equal(0f, GCScript.pontos);
    }

    [Fact]
    public void ReleasingEarlyResetsTheHold()
    {
        Load("level1");
        // Two 6-second holds with a release between them never finish, so progress does not add up
        // across holds.
        Program.Act("hold " + ObjectsSpawnScript.toList[0] + " 6");
        Program.Act("hold " + ObjectsSpawnScript.toList[0] + " 6");
        Assert.Equal(0f, GCScript.pontos);
    }

    [Fact]
    public void PointsTextShowsTheScoreEveryFrame()
    {
        Load("level1");
        GCScript.pontos = 42f;
        // 0.01 s runs a single frame, because 1/64 already exceeds 0.01.
        Program.Act("wait 0.01");
        Assert.Equal("42", Find("Points").GetComponent<Text>().text);
    }

    [Fact]
    public void ThreeListedDevicesReloadLevel1OneLevelHigherWithAFasterTimer()
    {
        Load("level1", 5f);
        List<string> listed = ObjectsSpawnScript.toList;
        // The list is copied first, because toList is replaced during the loop, as the NotSame
        // check below shows. The score ends at 5 plus 3 times 25, which is 80.
        foreach (string name in listed.ToList()) Program.Act("hold " + name + " 11");
        Assert.Equal(2, GCScript.contLvl);
        Assert.Equal(80f, GCScript.pontos);
        Assert.NotSame(listed, ObjectsSpawnScript.toList);
        Assert.Equal(new[] { "Level 2" }.Concat(ObjectsSpawnScript.toList), ListTexts());
        // At level 2 the game-over screen appears between 58 and 60 s, against 119 to 121 s at
        // level 1 in the next test.
        Engine.Run(58f);
        Assert.False(GameOverScreen().activeSelf);
        Engine.Run(2f);
        Assert.True(GameOverScreen().activeSelf);
    }

    [Fact]
    public void TimeRunningOutShowsGameOverThenTheFinalScore()
    {
        Load("level1", 30f);
        Engine.Run(119f);
        Assert.False(GameOverScreen().activeSelf);
        Engine.Run(2f);
        Assert.True(GameOverScreen().activeSelf);
        // The 3-second clip is still playing right after the screen appears; four more seconds
        // reach the GameOver scene, which shows the kept score of 30.
        Assert.True(GameOverScreen().GetComponent<AudioSource>().isPlaying);
        Engine.Run(4f);
        Assert.Equal("GameOver", Engine.sceneName);
        Assert.Equal("30", Find("FinalPoints").GetComponent<Text>().text);
    }

    [Fact]
    public void BackReturnsToSplashScreenFromLevel1AndGameOver()
    {
        foreach (string scene in new[] { "level1", "GameOver" })
        {
            Load(scene);
            Program.Act("back");
            Assert.Equal("SplashScreen", Engine.sceneName);
        }
    }
}
