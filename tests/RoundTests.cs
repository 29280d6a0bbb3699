/*
 * Plays whole rounds in the scene that Scene.Build makes and checks them by what the engine
 * records: sound lines in Engine.said, the scene named in Engine.loadedLevel, objects found by
 * type, and fields of the singletons. Round builds the scene and runs one second so the player has
 * landed. The helpers then place enemies and obstacles a given distance right of the player and
 * fire skills by holding attack. Time moves only through Engine.Run and Engine.Step, so each
 * assertion comes after the run that the behavior needs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What a round does, through the scene that the start builds.
/// </summary>
public class RoundTests
{
    static bool Heard(string line) { return Engine.said.Contains(line); }

    internal static int Count(string line) { return Engine.said.Count(s => s == line); }

    static int Effects(string name) { return EffectManager.I.transform.children.Count(t => t.gameObject.name == name); }

    static GameObject Spawn(string path, float dx)
    {
        // The prefab is loaded by path and placed dx to the right of the player, at the player's
        // height and z.
        GameObject g = (GameObject)Object.Instantiate(Resources.Load(path));
        g.transform.position = Player.I.transform.position + new Vector3(dx, 0, 0);
        return g;
    }

    static Enemy SpawnEnemy(float dx, float scale)
    {
        Enemy e = Spawn("enemy/m0", dx).GetComponent<Enemy>();
        e.Init(st_enemyTable.I.Get(0), scale);
        return e;
    }

    static Obstacle SpawnObstacle(int id, float dx)
    {
        // The prefab name comes from the row's prefap field. A single Step lets the new obstacle
        // take part in one frame before the test goes on, which is what lets a spike placed at dx
        // 0 hurt the player at once.
        Obstacle o = Spawn("obstacle/" + st_obstacleTable.I.Get(id).prefap, dx).GetComponent<Obstacle>();
        o.ID = id;
        Engine.Step();
        return o;
    }

    /// <summary>Presses attack, holds it for hold seconds and lets go.</summary>
    static Skill Fire(float hold)
    {
        InputController input = Player.I.GetComponent<InputController>();
        input.OnPushAttack();
        Engine.Run(hold);
        input.OnUnPushAttack();
        // The skill fired last is taken as the last Skill that FindObjectsOfType returns.
        return Object.FindObjectsOfType<Skill>().Last();
    }

    /// <summary>A round whose player has landed.</summary>
    static void Round()
    {
        GamePlay.GAMELEVEL = 50;
        Scene.Build();
        Engine.Run(1);
    }

    [Fact]
    public void RoundStartsAndTrackScrolls()
    {
        Round();
        // The 50 set in Round has been replaced by 20 once the round starts.
        Assert.Equal(20, GamePlay.GAMELEVEL);
        Assert.True(Heard("sound: ready"));
        Engine.Run(1);
        Assert.Equal(3f, GamePlay.SPEED);
        float x = Map.I.MAPBODYTRANFORM.position.x;
        Engine.Run(1);
        // One second at SPEED 3 moves the track body 6 to the left on x, compared to two decimal
        // places.
        Assert.Equal(x - 6, Map.I.MAPBODYTRANFORM.position.x, 2);
    }

    [Fact]
    public void EndlessTrackRaisesLevelEveryThirdTile()
    {
        Round();
        Engine.Run(10.5f);
        TileInfo[] tiles = Object.FindObjectsOfType<TileInfo>();
        Assert.Equal(3, tiles.Length);
        // After 10.5 s there are three tiles and the level has risen once, from 20 to 21, and each
        // tile holds one obstacle child tagged "object".
        Assert.Equal(21, GamePlay.GAMELEVEL);
        Assert.All(tiles, t => Assert.Equal("object", t.transform.children.Single(c => c.GetComponent<Obstacle>() != null).tag));

        GamePlay.GAMELEVEL = 60;
        // With the level at 60, three tile removals leave it at 60.
        for (int i = 0; i < 3; i++) Map.I.OnRemovingTile();
        Assert.Equal(60, GamePlay.GAMELEVEL);
    }

    [Fact]
    public void EnemiesComeInWavesAndShoot()
    {
        Round();
        EnemyManager.I.AddMonster();
        Engine.Run(0.1f);
        // 0.1 s after AddMonster there is one enemy. Within 2 s more it is inside the THREAH_MIN
        // to THREAH_MAX range on x, and after 5 s more there are further enemies and enemy shot
        // sounds.
        Enemy e = Assert.Single(EnemyManager.I.ENEMIES);
        Engine.Run(2);
        Assert.InRange(e.transform.position.x, EnemyManager.I.THREAH_MIN.x, EnemyManager.I.THREAH_MAX.x);
        Engine.Run(5);
        Assert.True(EnemyManager.I.ENEMIES.Count > 1);
        Assert.True(Heard("sound: shot_enemy"));
    }

    [Fact]
    public void EnemyShotLowersPlayerHp()
    {
        Round();
        SkillManager.I.AddEnemySkill(SpawnEnemy(3, 0.5f));
        Engine.Run(0.5f);
        // The player starts at 100 HP and loses exactly row 0's dame from the enemy skill table,
        // and the shot object is gone afterwards.
        Assert.Equal(100 - st_skilleTable.I.Get(0).dame, Player.I.HP);
        Assert.True(Heard("sound: my_hit"));
        Assert.Empty(Object.FindObjectsOfType<EnemySkill>());
    }

    [Fact]
    public void HeldJumpLeavesGroundAndJumpsAgainOnLanding()
    {
        Round();
        float y = Player.I.transform.position.y;
        InputController input = Player.I.GetComponent<InputController>();
        input.OnPushJump();
        Engine.Run(0.3f);
        Assert.True(Player.I.transform.position.y > y + 1);
        Engine.Run(2.5f);
        input.OnUnPushJump();
        Engine.Run(2.5f);
        // Held for 2.5 s, the jump fires at least twice, and 2.5 s after release the player is
        // back at the landing height, compared to whole units.
        Assert.Equal(y, Player.I.transform.position.y, 0);
        Assert.True(Count("sound: jump") >= 2);
    }

    [Fact]
    public void LongerPressFiresBiggerStrongerSkill()
    {
        Round();
        st_skill row = st_skillTable.I.Get(0);
        Skill weak = Fire(0.02f);
        Assert.Equal(0, weak.LEVEL);
        Assert.True(Heard("sound: shot0"));
        Skill strong = Fire(row.time_powerup + 1);
        Assert.Equal(4, strong.LEVEL);
        // A hold of time_powerup + 1 reaches level 4 and deals dame × 5, which is (4 + 1) × dame.
        // A 0.02 s hold stays at level 0, and the strong shot's scale reaches to_scale.
        Assert.Equal(row.dame * 5, strong.DAME);
        Assert.Equal(row.to_scale, strong.transform.localScale.x, 3);
        Assert.True(weak.transform.localScale.x < strong.transform.localScale.x);
        Assert.True(Heard("sound: shot4"));
        Engine.Run(2);
        Assert.Empty(Object.FindObjectsOfType<Skill>());
    }

    [Fact]
    public void SkillHitsAndKillsEnemy()
    {
        Round();
        Enemy e = SpawnEnemy(3, 0.3f);
        float hp = e.HP;
        Fire(0.02f);
        Engine.Run(0.5f);
        // The weak shot takes off exactly one dame from the HP, plays hit0, leaves one hit0 effect
        // and is itself removed.
        Assert.Equal(hp - st_skillTable.I.Get(0).dame, e.HP, 3);
        Assert.True(Heard("sound: hit0"));
        Assert.Equal(1, Effects("hit0"));
        Assert.Empty(Object.FindObjectsOfType<Skill>());

        Fire(3);
        Engine.Run(0.4f);
        Assert.True(e == null);
        Assert.True(Heard("sound: ex"));
        Assert.Equal(1, Effects("ex0"));
        Assert.Equal(1, Object.FindObjectsOfType<DropItem>().Count(d => d.TYPE == DropItemType.COIN));
        // A 3 s shot kills the enemy, leaving an ex0 effect and one coin drop, and the shot itself
        // stays in play.
        Assert.Single(Object.FindObjectsOfType<Skill>());
    }

    [Fact]
    public void BoxBreaksPineStandsSpikeHurts()
    {
        Round();
        Obstacle box = SpawnObstacle(1, 3);
        Fire(3);
        Engine.Run(0.5f);
        // Obstacle 1, whose row PartsTests reads as "box", breaks under a 3 s shot and leaves an
        // ex1 effect. Obstacle 0 survives the same shot.
        Assert.True(box == null);
        Assert.Equal(1, Effects("ex1"));

        Obstacle pine = SpawnObstacle(0, 3);
        Fire(3);
        Engine.Run(0.5f);
        Assert.False(pine == null);

        SpawnObstacle(2, 0);
        // Obstacle 2, spawned right at the player, takes its row's dame off the player's 100 HP.
        Assert.Equal(100 - st_obstacleTable.I.Get(2).dame, Player.I.HP);
        Assert.True(Heard("sound: my_hit"));
    }

    [Fact]
    public void DropsLandRideAndArePicked()
    {
        Round();
        DropItemManager.I.AddDropItem(Player.I.transform.position + new Vector3(4, 1, 0));
        DropItemManager.I.AddDropItem_Hearth(Player.I.transform.position + new Vector3(6, 1, 0));
        // Velocities are zeroed so both drops fall straight down onto the track.
        foreach (DropItem d in Object.FindObjectsOfType<DropItem>()) d.rigidbody2D.velocity = Vector2.zero;
        Engine.Run(0.6f);
        Assert.All(Object.FindObjectsOfType<DropItem>(), d => Assert.Equal("ground", d.transform.parent.tag));
        Engine.Run(2);
        Assert.Equal(1, GamePlay.I.COIN);
        Assert.Equal("1", GamePlay.I.TEXT_COIN.text);
        Assert.True(Heard("sound: get_coin"));
        // After 2.6 s both drops have landed on ground-tagged parents and been picked up: one
        // coin, shown as "1", and the heart raising HP from 100 to 135.
        Assert.Equal(135, Player.I.HP);
        Assert.True(Heard("sound: a13"));
    }

    [Fact]
    public void RulesOfHits()
    {
        Round();
        // HP of exactly 0 kills neither an enemy nor a box.
        Enemy e = SpawnEnemy(3, 1);
        // HP set to exactly one weak shot's damage, so the hit leaves it at 0 and the enemy lives.
        e.HP = st_skillTable.I.Get(0).dame;
        Fire(0.02f);
        Engine.Run(0.5f);
        Assert.Equal(0, e.HP);
        Assert.False(e == null);
        Object.Destroy(e.gameObject);
        Obstacle box = SpawnObstacle(1, 3);
        // The box's HP is a non-public field. At 10, the weak shot's damage of 10 that PartsTests
        // reads leaves it at 0, so the box stays and no ex is heard.
        typeof(Obstacle).GetField("HP", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(box, 10f);
        Fire(0.02f);
        Engine.Run(0.5f);
        Assert.False(box == null);
        Assert.False(Heard("sound: ex"));

        // A skill at level_no_destroy passes through, one below it is removed.
        Skill skill = Fire(st_skillTable.I.Get(0).time_powerup * 0.8f);
        Assert.Equal(st_skillTable.I.Get(0).level_no_destroy, skill.LEVEL);
        Engine.Run(0.5f);
        Assert.False(skill == null);

        // The box takes no damage right of TO.WIDTH_HALF.
        Obstacle far_box = SpawnObstacle(1, 0);
        // The box sits 0.5 past TO.WIDTH_HALF on x, and the strong shot is put right on it for one
        // step, yet the box stays.
        far_box.transform.position = new Vector3(TO.WIDTH_HALF + 0.5f, Player.I.transform.position.y, 0);
        Skill passing = Fire(3);
        passing.transform.position = far_box.transform.position;
        Engine.Step();
        Assert.False(far_box == null);

        // A drop ignores the ground in its first 0.1 s.
        DropItemManager.I.AddDropItem(new Vector3(0, -2.5f, 0));
        DropItem drop = Object.FindObjectsOfType<DropItem>().Last();
        drop.rigidbody2D.velocity = Vector2.zero;
        Engine.Run(0.5f);
        Assert.Equal(1, drop.rigidbody2D.gravityScale);

        // A dead player dies once.
        Player.I.HP = 0;
        Player.I.OnHitMe();
        // At HP 0 two hits give one mydie line, and one step later a single board is up.
        Player.I.OnHitMe();
        Assert.Equal(1, Count("sound: mydie"));
        Engine.Step();
        Assert.Single(Object.FindObjectsOfType<TWBoard>());
    }

    [Fact]
    public void EscapeThenYesLoadsMainMenu()
    {
        Round();
        Input.Press(KeyCode.Escape);
        Engine.Step();
        TWBoard board = Assert.Single(Object.FindObjectsOfType<TWBoard>());
        // Escape, after one step, opens one board asking to exit, and Yes loads MainMenu.
        Assert.Equal("Do you want to exit this game", board.MESSAGE.text);
        board.OnClickYes();
        Assert.Equal("MainMenu", Engine.loadedLevel);
    }

    [Fact]
    public void EscapeThenNoClosesBoardAndRoundGoesOn()
    {
        Round();
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Object.FindObjectsOfType<TWBoard>().Single().OnClickNo();
        Engine.Run(1);
        Assert.Empty(Object.FindObjectsOfType<TWBoard>());
        Assert.Null(Engine.loadedLevel);
        Assert.Equal(GameStage.PLAYING, GamePlay.GAMESTAGE);
        // No closes the board, and a second later nothing has been loaded, the stage is PLAYING
        // and SPEED is back to 3.
        Assert.Equal(3f, GamePlay.SPEED);
    }

    /// <summary>Plays a round with coins coins to the player's death; returns the lose board's message.</summary>
    static string Lose(int coins)
    {
        // Each call starts its own round, so the coins count from zero, while PlayerInfo's best
        // and total carry over between calls.
        Round();
        for (int i = 0; i < coins; i++) GamePlay.I.AddACoin();
        Player.I.HP = 0;
        Player.I.OnHitMe();
        Engine.Run(1.1f);
        Assert.Equal(GameStage.LOSE, GamePlay.GAMESTAGE);
        Assert.Equal(0f, GamePlay.SPEED);
        return Object.FindObjectsOfType<TWBoard>().Single().MESSAGE.text;
    }

    [Fact]
    public void DeathShowsLoseBoardAndSavesBestAndTotal()
    {
        int best = PlayerInfo.SCORE_BEST.Get(), total = PlayerInfo.COIN.Get();
        // With best b and total t, a round of b + 2 coins sets Best to b + 2 and Total to t + b +
        // 2. A following round of 1 coin keeps Best at b + 2 and brings Total to t + b + 3.
        Assert.Equal("Coins " + (best + 2) + "  Best " + (best + 2) + "  Total " + (total + best + 2), Lose(best + 2));
        Assert.Equal("Coins 1  Best " + (best + 2) + "  Total " + (total + best + 3), Lose(1));
    }
}
