/*
 * Spawns enemies in waves and tracks the living ones. auto_thresh runs from Start: every 3 to 4
 * seconds, while the game is PLAYING and at most 10 enemies are listed, it starts one to three
 * AddMonsterF coroutines. Each one loads a prefab, places the enemy to the right of the field and
 * tweens it to a random post. Enemy.Die removes it again through OnMeDie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
    public Vector3 THREAH_MIN, THREAH_MAX;
    public static EnemyManager I;
    public List<Enemy> ENEMIES = new List<Enemy>();
    void Awake()
    {
        I = this;
    }
	// Use this for initialization
	void Start () {
        // Posts lie between 0.6 and 0.95 of the half width in x, and between -0.2 and 0.8 of the
        // half height in y.
        THREAH_MIN = new Vector3(TO.WIDTH_HALF * 0.6f, TO.HEIGHT_HALF * 0.8f, 0);
        THREAH_MAX = new Vector3(TO.WIDTH_HALF * 0.95f, -TO.HEIGHT_HALF * 0.2f, 0);
        StartCoroutine(auto_thresh()); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Adds one enemy as a wave adds each: a random id at the level's base scale.
    /// </summary>
    public void AddMonster()
    {
        StartCoroutine(AddMonsterF(Random.Range(0, 8), GamePlay.GAMELEVEL / 60f));
    }

    IEnumerator auto_thresh()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(3,4f));
            if (GamePlay.GAMESTAGE!=GameStage.PLAYING)
            {
                continue;
            }     
            // Scale follows the level: level 20 gives about 0.33 and level 60 gives 1.
            float scale_base =  GamePlay.GAMELEVEL / 60f;
            if (ENEMIES.Count > 10)
            {
                continue;
            }
            int num = Random.Range(1, 4);
            while (num > 0)
            {
                float scale_new = scale_base;
                // One enemy in seven is enlarged by a further 1 to 2 times.
                if (Random.Range(0, 7) == 0)
                {
                    scale_new *= Random.Range(1, 2f);
                }
                num--;
                StartCoroutine(AddMonsterF(Random.Range(0, 8), scale_new));
            }
        }
    }

    IEnumerator AddMonsterF(int id, float scale)
    {
        st_enemy ST_ENEMY = st_enemyTable.getst_enemyByID(id);
        ResourceRequest rs = Resources.LoadAsync("enemy/"+ST_ENEMY.prefap);
        yield return rs;
        GameObject g = Instantiate(rs.asset) as GameObject;
        g.transform.SetParent(transform);
        
        Vector3 tar_pos = Vector3.zero;
        tar_pos.x = Random.Range(THREAH_MIN.x, THREAH_MAX.x);
        tar_pos.y = Random.Range(THREAH_MAX.y, THREAH_MIN.y);
        Vector3 init_pos = Vector3.zero;
        // The start is 10.5 units right of a random post column, so the enemy enters from the
        // right.
        init_pos.x = Random.Range(THREAH_MIN.x, THREAH_MAX.x)+10.5f;
        init_pos.y = Random.Range(THREAH_MAX.y, THREAH_MIN.y);  
          
        g.transform.localScale = Vector3.one*scale;
        g.transform.position = init_pos;
        Enemy enemy = g.GetComponent<Enemy>();
        if (enemy == null)
        {
            // Prefabs without an Enemy component get one added, so ENEMIES and Init always have an
            // Enemy to work with.
            enemy = g.AddComponent<Enemy>();
        }
        ENEMIES.Add(enemy);
        enemy.Init(ST_ENEMY, scale);
        // OnRectPos is the oncomplete message, so the enemy starts firing only after it arrives.
        iTween.MoveTo(g, iTween.Hash("position", tar_pos, "oncomplete", "OnRectPos", "time", Random.Range(1.3f, 1.7f)));
    }

    public void OnMeDie(Enemy e)
    {
        ENEMIES.Remove(e);
    }
}
