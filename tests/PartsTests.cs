/*
 * Checks the game's side systems through the scene that Scene.Build sets up. It covers effects
 * spawned by EffectManager and removed after their timeout, sounds from STSound and
 * GameSoundEffect read back as lines in Engine.said, PlayerInfo data that must survive two fresh
 * loads of its assembly, the coin total as PlayerPrefs keeps it, and row lookups by id in the four
 * data tables. Sound lines are counted with RoundTests.Count, which both test classes share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

/// <summary>
/// Effects, sounds, saved player data and the data tables.
/// </summary>
public class PartsTests
{
    [Fact]
    public void EffectSpawnsNearerAndGoesAfterTimeout()
    {
        Scene.Build();
        EffectManager.I.AddEffect("hit0", new Vector3(1, 2, 0), 1);
        // Its timeout of -1 keeps ex0 in place, so after the run ex0 is the single child left
        // while hit0, timed at 1 s, is gone.
        EffectManager.I.AddEffect("ex0", new Vector3(1, 2, 0), -1, false);
        Transform hit = EffectManager.I.transform.children.Single(t => t.gameObject.name == "hit0");
        // The effect was asked for at z 0 and sits at z -1.
        Assert.Equal(-1, hit.position.z);
        Engine.Run(1.1f);
        Assert.True(hit == null);
        Assert.Single(EffectManager.I.transform.children);
    }

    [Fact]
    public void EffectNullSpawnsNothingAndMissingThrows()
    {
        Scene.Build();
        // The name "null" spawns no effect, while an unknown name with the default arguments
        // throws ArgumentException.
        EffectManager.I.AddEffect("null", Vector3.zero, 1);
        Assert.Empty(EffectManager.I.transform.children);
        Assert.Throws<ArgumentException>(() => EffectManager.I.AddEffect("nothing", Vector3.zero));
    }

    [Fact]
    public void SoundsPlayLoopAndRepeat()
    {
        Scene.Build();
        STSound.Instance.Play_jump();
        Assert.Equal(1, RoundTests.Count("sound: jump"));
        STSound.Instance.playMusic(STSound.Instance._a2);
        Assert.Equal(1, RoundTests.Count("sound: a2 (loop)"));
        // With an interval of 1, a run of 2.1 s gives three a11 lines: one at once and one after
        // each full second.
        STSound.Instance.playLoopSingle(STSound.Instance._a11, 1);
        Engine.Run(2.1f);
        Assert.Equal(3, RoundTests.Count("sound: a11"));
    }

    [Fact]
    public void SoundSkippedWithinItsTimeOfSameClipOnly()
    {
        Scene.Build();
        Engine.Run(1);
        // The second ex within 0.5 s is dropped, but hit0 in the same instant is still heard, so
        // the window is kept per clip; after 0.6 s more, ex plays again.
        STSound.Instance.Play_ex(0.5f);
        STSound.Instance.Play_ex(0.5f);
        STSound.Instance.Play_hit0(0.5f);
        Assert.Equal(1, RoundTests.Count("sound: ex"));
        Assert.Equal(1, RoundTests.Count("sound: hit0"));
        Engine.Run(0.6f);
        STSound.Instance.Play_ex(0.5f);
        Assert.Equal(2, RoundTests.Count("sound: ex"));
    }

    /// <summary>
    /// Builds a scene and an object holding an AudioSource and a GameSoundEffect, with two clips
    /// registered under audioclip/ by name.
    /// </summary>
    static GameSoundEffect SoundEffects()
    {
        Scene.Build();
        GameObject g = new GameObject();
        g.AddComponent<AudioSource>();
        Resources.Register("audioclip/boom", new AudioClip { name = "boom" });
        Resources.Register("audioclip/bell", new AudioClip { name = "bell" });
        return g.AddComponent<GameSoundEffect>();
    }

    [Fact]
    public void NamedSoundEffectPlays()
    {
        GameSoundEffect sounds = SoundEffects();
        sounds.PlayEffect("boom");
        // The name "null" plays nothing, so Engine.said holds only the boom line.
        sounds.PlayEffect("null");
        Assert.Equal(new[] { "sound: boom" }, Engine.said);
    }

    [Fact]
    public void NamedSoundEffectRules()
    {
        GameSoundEffect sounds = SoundEffects();
        Engine.Run(1);
        // The throttled form shares one last time across names.
        sounds.PlayEffect("boom", 0.5f);
        sounds.PlayEffect("bell", 0.5f);
        Assert.Equal(0, RoundTests.Count("sound: bell"));
        // Only within 2 of the camera on x/y.
        sounds.PlayEffect_Inside("bell", new Vector3(1.5f, 1.5f, 0));
        // If the camera sits at the x/y origin, (1.5, 1.5) lies about 2.12 away and is skipped,
        // while (1, 1) lies about 1.41 away and plays despite its z of 9, which gives the single
        // bell line.
        sounds.PlayEffect_Inside("bell", new Vector3(1, 1, 9));
        Assert.Equal(1, RoundTests.Count("sound: bell"));
        // Each clip is looked up once, a missing one too.
        Resources.Register("audioclip/boom", null);
        sounds.PlayEffect("boom");
        Assert.Null(sounds.get("gone"));
        Resources.Register("audioclip/gone", new AudioClip { name = "gone" });
        Assert.Null(sounds.get("gone"));
        // Two boom lines: the first test call and the one made after boom was re-registered as
        // null, which the clip fetched earlier outlives.
        Assert.Equal(2, RoundTests.Count("sound: boom"));
    }

    /// <summary>PlayerInfo as a new run of the game sees it: its assembly loaded afresh, the prefs read from the file.</summary>
    static Type NewRun()
    {
        // Loading the same file into a new collectible context gives a second PlayerInfo type
        // whose static fields start over, apart from the copy in the default context.
        return new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(PlayerInfo).Assembly.Location).GetType("PlayerInfo");
    }

    static int Get(Type info, string field, params object[] index)
    {
        // Reflection is needed because the loaded type is not the compile-time PlayerInfo; the
        // field's own Get is found by name, called with any index arguments and its result cast to
        // int.
        object value = info.GetField(field).GetValue(null);
        return (int)value.GetType().GetMethod("Get").Invoke(value, index);
    }

    [Fact]
    public void PlayerInfoKeepsDataAcrossRuns()
    {
        // With the prefs cleared, the first load counts one opening and the second load two, so
        // each load adds one and saves it.
        PlayerPrefs.DeleteAll();
        Type first = NewRun();
        Assert.Equal(1, Get(first, "NUM_OPEN_GAME"));
        Type second = NewRun();
        Assert.Equal(2, Get(second, "NUM_OPEN_GAME"));
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 0 }, Enumerable.Range(0, 8).Select(i => Get(second, "HEROS_LEVEL_T", i)));
        Assert.Equal(new[] { 0, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(i => Get(second, "HEROS_ID", i)));
    }

    [Fact]
    public void CoinTotalIsKeptEncoded()
    {
        PlayerInfo.COIN.PlusAndSave(7);
        int total = PlayerInfo.COIN.Get();
        PlayerPrefs.Load();
        // The saved string under that key does not contain the total's digits, yet a new
        // SuperIntEncryption on the same key reads the total back.
        Assert.DoesNotContain(total.ToString(), PlayerPrefs.GetString("dkfjkj", ""));
        Assert.Equal(total, new SuperIntEncryption(0, "dkfjkj").Get());
    }

    [Fact]
    public void TablesGiveRowsById()
    {
        Assert.Equal("m7", st_enemyTable.getst_enemyByID(7).prefap);
        Assert.Equal("box", st_obstacleTable.getst_obstacleByID(1).name);
        Assert.Equal(10, st_skillTable.getst_skillByID(0).dame);
        Assert.Equal(18, st_skilleTable.getst_skilleByID(7).dame);
    }

    [Fact]
    public void UnknownIdGivesNullOrThrows()
    {
        // The ByID lookups answer null for ids with no row, while I.Get on the same ids throws
        // KeyNotFoundException.
        Assert.Null(st_enemyTable.getst_enemyByID(8));
        Assert.Null(st_obstacleTable.getst_obstacleByID(3));
        Assert.Null(st_skillTable.getst_skillByID(1));
        Assert.Null(st_skilleTable.getst_skilleByID(-1));
        Assert.Throws<KeyNotFoundException>(() => st_enemyTable.I.Get(8));
        Assert.Throws<KeyNotFoundException>(() => st_obstacleTable.I.Get(3));
        Assert.Throws<KeyNotFoundException>(() => st_skillTable.I.Get(1));
        Assert.Throws<KeyNotFoundException>(() => st_skilleTable.I.Get(-1));
    }
}
