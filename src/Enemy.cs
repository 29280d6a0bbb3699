/*
 * Holds one enemy's table data and health, shoots on a timer and reacts to hits. EnemyManager
 * calls Init on spawn, and iTween calls OnRectPos when the entry move ends, which starts
 * auto_shot. Skill collisions lower HP, and HP below zero runs Die, which unregisters the enemy
 * and drops pickups.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
    public st_enemy ST_ENEMY;
    public st_skille ST_SKILL;
    public float HP = 100;
    void Start()
    {
        
    }
	public void Init(st_enemy Stenemy, float scale){
        ST_ENEMY = Stenemy;
        ST_SKILL = st_skilleTable.getst_skilleByID(ST_ENEMY.skill);
        // HP grows with scale and with play time: a 100 hp entry at scale 0.5, 60 s into the game,
        // gets 100 × 0.5 × 1.5 = 75.
        HP = ST_ENEMY.hp * scale*(1+((Time.time-GamePlay.TIME_START)/120f));
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void OnRectPos()
    {
        StartCoroutine(auto_shot());
    }

    public IEnumerator auto_shot()
    {
        // The first shot comes after 0.5 to 1 interval and later ones every 0.9 to 1.1 intervals,
        // so enemies drift out of step.
        yield return new WaitForSeconds(Random.Range(0.5f, 1) * ST_SKILL.interval);
        while (true)
        {          
            SkillManager.I.AddEnemySkill(this);            
            yield return new WaitForSeconds(Random.Range(0.9f, 1.1f) * ST_SKILL.interval);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A killed enemy stays until the end of the step; later hits in that step miss it.
        if (HP < 0)
        {
            return;
        }
        Skill skill = other.GetComponent<Skill>();
        if (skill != null)
        {
            
            // Damage scales with the player's horizontal scale.
            HP -= skill.DAME * Player.I.transform.localScale.x;
            if (HP < 0)
            {
                Die();
            }
            else
            {
                STSound.Instance.Play_hit0();
            }
            EffectManager.I.AddEffect(skill.ST_SKILL.effect_hit, transform.position, 1);
            // Skills at or above level_no_destroy pass through and keep hitting.
            if (skill.LEVEL < skill.ST_SKILL.level_no_destroy)
            {
                Destroy(skill.gameObject);
            }
        }
        else
        {
            Debug.Log(other.tag);
        }
    }

    public void Die()
    {
        STSound.Instance.Play_ex();
        EnemyManager.I.OnMeDie(this);
        EffectManager.I.AddEffect(ST_ENEMY.effect_die, transform.position, 1);
        Destroy(gameObject);
        // Integer division: level 20 drops one coin, level 60 drops five.
        int num_dis = (GamePlay.GAMELEVEL-10) / 10;
        for (int i = 0; i < num_dis; i++)
        {
            DropItemManager.I.AddDropItem(transform.position);
        }
        // One chance in nine, since the int range excludes 9.
        if(Random.Range(0,9)==0)
        {
            DropItemManager.I.AddDropItem_Hearth(transform.position);
        }
    }
}
