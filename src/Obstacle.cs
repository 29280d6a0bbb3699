/*
 * Loads its stat row by ID at start; a breakable obstacle left of TO.WIDTH_HALF loses HP to
 * "skill" colliders and, once below zero, plays a sound, spawns a one-second death effect at its
 * world position and destroys itself. Touching a "player" collider subtracts the row's dame from
 * Player.I.HP.
 */
using UnityEngine;
 
public class Obstacle : MonoBehaviour {
	
	public int ID;
	public st_obstacle ST_OBSTACLE;
	float HP;
	// Use this for initialization
	void Start ()
	{
			ST_OBSTACLE = st_obstacleTable.getst_obstacleByID (ID);
            // HP grows with the time since GamePlay.TIME_START: a box row with hp 15, met 20
            // seconds in, gets 15 * (1 + 20/40) = 22.5.
            HP = ST_OBSTACLE.hp * (1 +  (Time.time - GamePlay.TIME_START)/40) ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "skill")
		{
			// Only a breakable obstacle that is still standing takes skill hits.
			if(ST_OBSTACLE.hp > 0 && HP >= 0)
			{
				if(this.transform.position.x < TO.WIDTH_HALF )
				{
					Skill Skillbullet = other.GetComponent<Skill>();
					if(Skillbullet != null)
					{
						 HP -=  Skillbullet.DAME * Player.I.transform.localScale.x ;
						
						if(HP < 0)
						{
							Die();
						}
						else
						{
							STSound.Instance.Play_hit0();
						}
						
						if(Skillbullet.LEVEL < Skillbullet.ST_SKILL.level_no_destroy )
						{
							Destroy (Skillbullet.gameObject);
						}
					}
				}
				
			}
				
		}
		else if(other.tag == "player"  )
		{
			if( ST_OBSTACLE.dame > 0 )
			{
				Player.I.HP -= ST_OBSTACLE.dame;
				Player.I.OnHitMe();
			}
		}
	}

	public void Die ()
	{
		STSound.Instance.Play_ex();
		EffectManager.I.AddEffect (ST_OBSTACLE.effect_die,this.transform.position, 1, false);

		Destroy (this.gameObject);
	}
}
