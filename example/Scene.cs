/*
 * Resets the engine, seeds Random and fills Resources with blank assets: a clip for each name in
 * SOUNDS, and one prefab for each row of the enemy, enemy-shot, obstacle and skill tables, each
 * with a box collider and an Enemy, EnemySkill, Obstacle or Skill component. It then creates the
 * live objects and wires the tile, board and drop prefabs into the components that copy them.
 * Prefabs made by Engine.Prefab stay out of the frame loop and get no Awake, while each component
 * added to a new GameObject runs Awake at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GamePlay scene as its Unity scene and prefabs would hold it, with blank placeholders for the
/// art, registered in Resources under each path the code loads.
/// </summary>
public static class Scene
{
    static readonly string[] SOUNDS = { "get_coin", "a11", "a13", "a2", "ex", "hit0", "jump", "mydie", "mydie2", "my_hit",
        "my_hit2", "powerup", "ready", "shot0", "shot1", "shot2", "shot3", "shot4", "shot_enemy" };

    public static void Build()
    {
        Engine.Clear();
        // Seeding right after Clear makes each run repeat the same Random.Range results, so
        // TileInfo.Init's obstacle picks and positions are the same for the same input.
        Random.InitState(1);
        foreach (string s in SOUNDS) Resources.Register("fx/" + s, new AudioClip { name = s });
        foreach (string e in new[] { "hit0", "ex0", "ex1" }) Resources.Register("Effect/" + e, Engine.Prefab(e));
        foreach (st_enemy row in st_enemyTable.I.VALUE.Values)
            Resources.Register("enemy/" + row.prefap, Box(Engine.Prefab(row.prefap), 2, 2).gameObject.AddComponent<Enemy>().gameObject);
        foreach (st_skille row in st_skilleTable.I.VALUE.Values)
            Resources.Register("skille/" + row.prefap, Box(Engine.Prefab(row.prefap), 0.5f, 0.5f).gameObject.AddComponent<EnemySkill>().gameObject);
        foreach (st_obstacle row in st_obstacleTable.I.VALUE.Values)
            Resources.Register("obstacle/" + row.prefap, Box(Engine.Prefab(row.prefap), 1, 1).gameObject.AddComponent<Obstacle>().gameObject);
        foreach (st_skill row in st_skillTable.I.VALUE.Values)
        {
            GameObject skill = Box(Engine.Prefab(row.prefap), 1, 1).gameObject;
            skill.tag = "skill";
            skill.AddComponent<Skill>();
            // Without gravityScale 0 the stub's Step would pull the shot down by 9.81 per second
            // squared. Player.ReleaseAttack gives it only an x velocity, so it flies level.
            skill.AddComponent<Rigidbody2D>().gravityScale = 0;
            Resources.Register("skill/" + row.prefap, skill);
        }

        GameObject tile = Engine.Prefab("tile");
        tile.AddComponent<TileInfo>();
        // The ground is 20.4 wide, TileInfo.WIDTH, and 1 tall, with its centre half a unit below
        // the tile's origin, so its top lies at the origin, where TileInfo.Init stands obstacles.
        GameObject ground = Box(Engine.Prefab("ground", tile.transform), 20.4f, 1).gameObject;
        ground.tag = "ground";
        ground.transform.localPosition = new Vector3(0, -0.5f, 0);

        GameObject board = Engine.Prefab("board");
        TWBoard tw_board = board.AddComponent<TWBoard>();
        tw_board.TITLE = Engine.Prefab("title", board.transform).AddComponent<Text>();
        tw_board.MESSAGE = Engine.Prefab("message", board.transform).AddComponent<Text>();

        new GameObject("Main Camera").AddComponent<Camera>();
        GamePlay gameplay = new GameObject("GamePlay").AddComponent<GamePlay>();
        gameplay.Dead_Flolw = new GameObject("Dead_Flolw");
        gameplay.TEXT_COIN = new GameObject("coin").AddComponent<Text>();
        gameplay.TEXT_COIN.text = "0";

        Map map = new GameObject("Map").AddComponent<Map>();
        map.MAPOBJECTS = new Object[] { tile };
        map.MAPBODYTRANFORM = new GameObject("body").transform;
        // The start tile is a live clone, so its ground top is at y -2.5 and its ground centre at
        // -3.
        GameObject start_tile = Instantiate(tile);
        start_tile.transform.SetParent(map.MAPBODYTRANFORM);
        start_tile.transform.position = new Vector3(0, -2.5f, 0);
        map.start_tile = start_tile.GetComponent<TileInfo>();

        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        DropItemManager drops = new GameObject("DropItemManager").AddComponent<DropItemManager>();
        drops.object_demo = Drop("coin", DropItemType.COIN);
        drops.object_hearth = Drop("hearth", DropItemType.HEARTH);
        new GameObject("EffectManager").AddComponent<EffectManager>();
        new GameObject("SkillManager").AddComponent<SkillManager>();
        new GameObject("TW").AddComponent<TW>().BOARD = board;

        GameObject player = new GameObject("Player") { tag = "player" };
        // This puts x at about -8.89 × 0.6 = -5.33. The body's centre is at -1.7, and it meets the
        // ground when 2 × |y + 3| < 1.5 + 1, which is below y -1.75, so the player first falls
        // about 0.05 and then lands through Player.OnTriggerEnter2D.
        player.transform.position = new Vector3(-TO.WIDTH_HALF * 0.6f, -1.7f, 0);
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, 1.5f);
        // Player's Awake sets Player.I, which Program uses to find this object's InputController.
        player.AddComponent<InputController>().PLAYEAR = player.AddComponent<Player>();
    }

    /// <summary>
    /// Going through Object.Instantiate runs Awake on the clone's components, which the prefab
    /// never got.
    /// </summary>
    static GameObject Instantiate(Object o)
    {
        return Object.Instantiate(o) as GameObject;
    }

    /// <summary>
    /// The size is scaled by the object's lossyScale when IsTouching tests two boxes.
    /// </summary>
    static Collider2D Box(GameObject g, float width, float height)
    {
        Collider2D c = g.AddComponent<Collider2D>();
        c.size = new Vector2(width, height);
        return c;
    }

    /// <summary>
    /// The Rigidbody2D makes the dropped item fall under the stub's gravity until it is removed.
    /// </summary>
    static GameObject Drop(string name, DropItemType type)
    {
        GameObject g = Box(Engine.Prefab(name), 0.5f, 0.5f).gameObject;
        g.AddComponent<Rigidbody2D>();
        DropItem item = g.AddComponent<DropItem>();
        item.TYPE = type;
        item.IMAGE = g.AddComponent<SpriteRenderer>();
        item.ANIM = g.AddComponent<Animator>();
        return g;
    }
}
