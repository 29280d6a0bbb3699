using UnityEngine;
using System.Collections.Generic;

public class st_enemy
{
		public int id;
		public string name;
		public string desc;
		public string prefap;
		public int hp;

		public int skill;
		public string effect_die;
}

public class st_enemyTable
{
	static st_enemyTable _instance;
	/// <summary>
	/// Only this getter calls load, so a table made with new starts empty. Calling load a second
	/// time throws ArgumentException, because Dictionary.Add rejects the repeated ids.
	/// </summary>
	public static st_enemyTable I {
		get{ if (null == _instance) {
				_instance = new st_enemyTable ();
				_instance.load ();
			}
			return _instance;
		}
	}
	public Dictionary<int,st_enemy> VALUE;
	public st_enemyTable ()
	{
		VALUE = new Dictionary<int,st_enemy> ();
	}

	public st_enemy Get (int id)
	{
		return VALUE [id];
	}

	/// <summary>
	/// Adds eight rows with ids 0 to 7; hp rises by 10 from 100 to 170, skill equals the id, and
	/// every row dies with effect "ex0".
	/// </summary>
	public void load ()
	{
		st_enemy d;
		d = new st_enemy ();	
		d.id = 0;
		d.name = "monster0";
		d.desc = "monster0";
		d.prefap = "m0";
		d.hp = 100;
		d.skill = 0;
		d.effect_die = "ex0";
	VALUE.Add(0,d);
		d = new st_enemy ();	
		d.id = 1;
		d.name = "monster1";
		d.desc = "monster1";
		d.prefap = "m1";
		d.hp = 110;
		d.skill = 1;
		d.effect_die = "ex0";
	VALUE.Add(1,d);
		d = new st_enemy ();	
		d.id = 2;
		d.name = "monster2";
		d.desc = "monster2";
		d.prefap = "m2";
		d.hp = 120;
		d.skill = 2;
		d.effect_die = "ex0";
	VALUE.Add(2,d);
		d = new st_enemy ();	
		d.id = 3;
		d.name = "monster3";
		d.desc = "monster3";
		d.prefap = "m3";
		d.hp = 130;
		d.skill = 3;
		d.effect_die = "ex0";
	VALUE.Add(3,d);
		d = new st_enemy ();	
		d.id = 4;
		d.name = "monster4";
		d.desc = "monster4";
		d.prefap = "m4";
		d.hp = 140;
		d.skill = 4;
		d.effect_die = "ex0";
	VALUE.Add(4,d);
		d = new st_enemy ();	
		d.id = 5;
		d.name = "monster5";
		d.desc = "monster5";
		d.prefap = "m5";
		d.hp = 150;
		d.skill = 5;
		d.effect_die = "ex0";
	VALUE.Add(5,d);
		d = new st_enemy ();	
		d.id = 6;
		d.name = "monster6";
		d.desc = "monster6";
		d.prefap = "m6";
		d.hp = 160;
		d.skill = 6;
		d.effect_die = "ex0";
	VALUE.Add(6,d);
		d = new st_enemy ();	
		d.id = 7;
		d.name = "monster7";
		d.desc = "monster7";
		d.prefap = "m7";
		d.hp = 170;
		d.skill = 7;
		d.effect_die = "ex0";
	VALUE.Add(7,d);
	}

    /// <summary>
    /// Reads through I, so the first call loads the table; an id outside 0 to 7 returns null.
    /// </summary>
    public static st_enemy getst_enemyByID(int id)
    {
		if (!I.VALUE.ContainsKey(id))
        {
			return null;
        }
		
		return I.VALUE[id];
    }
}

/// <summary>
/// Obstacle takes skill hits only on rows with hp above 0, and hurts the player only on rows with
/// dame above 0. An effect_die of "null" makes EffectManager.AddEffect spawn nothing.
/// </summary>
public class st_obstacle
{
		public int id;
		public string name;
		public string prefap;
		public int hp;
		public int dame;
		public string effect_die;
}

public class st_obstacleTable
{
	static st_obstacleTable _instance;
	public static st_obstacleTable I {
		get{ if (null == _instance) {
				_instance = new st_obstacleTable ();
				_instance.load ();
			}
			return _instance;
		}
	}
	public Dictionary<int,st_obstacle> VALUE;
	public st_obstacleTable ()
	{
		VALUE = new Dictionary<int,st_obstacle> ();
	}

	public st_obstacle Get (int id)
	{
		return VALUE [id];
	}

	/// <summary>
	/// Of the three rows, only id 1 can be broken (hp 15, effect "ex1"), and only id 2 damages the
	/// player, by 10.
	/// </summary>
	public void load ()
	{
		st_obstacle d;
		d = new st_obstacle ();	
		d.id = 0;
		d.name = "pine";
		d.prefap = "o0";
		d.hp = -1;
		d.dame = 0;
		d.effect_die = "null";
	VALUE.Add(0,d);
		d = new st_obstacle ();	
		d.id = 1;
		d.name = "box";
		d.prefap = "o1";
		d.hp = 15;
		d.dame = 0;
		d.effect_die = "ex1";
	VALUE.Add(1,d);
		d = new st_obstacle ();	
		d.id = 2;
		d.name = "gai";
		d.prefap = "o2";
		d.hp = -1;
		d.dame = 10;
		d.effect_die = "null";
	VALUE.Add(2,d);
	}

    /// <summary>
    /// Obstacle.Start calls this; an ID outside 0 to 2 yields null, and the HP line there then
    /// throws NullReferenceException.
    /// </summary>
    public static st_obstacle getst_obstacleByID(int id)
    {
		if (!I.VALUE.ContainsKey(id))
        {
			return null;
        }
		
		return I.VALUE[id];
    }
}

public class st_skill
{
		public int id;
		public string name;
		public string desc;
		public string prefap;
		public float from_scale;
		public float to_scale;
		public int time_powerup;
		public int dame;
		
		/// <summary>
		/// Obstacle destroys a skill object that hits it only when that object's LEVEL is below
		/// this value. With 3, levels 0 to 2 are destroyed and levels of 3 or more survive the hit.
		/// </summary>
		public int level_no_destroy;
		public string effect_hit;
}

public class st_skillTable
{
	static st_skillTable _instance;
	public static st_skillTable I {
		get{ if (null == _instance) {
				_instance = new st_skillTable ();
				_instance.load ();
			}
			return _instance;
		}
	}
	public Dictionary<int,st_skill> VALUE;
	public st_skillTable ()
	{
		VALUE = new Dictionary<int,st_skill> ();
	}

	public st_skill Get (int id)
	{
		return VALUE [id];
	}

	/// <summary>
	/// Holds a single row, id 0, whose level_no_destroy of 3 is the threshold Obstacle compares
	/// against.
	/// </summary>
	public void load ()
	{
		st_skill d;
		d = new st_skill ();	
		d.id = 0;
		d.name = "garen";
		d.desc = "garen";
		d.prefap = "a1";
		d.from_scale = 0.1f;
		d.to_scale = 0.9f;
		d.time_powerup = 3;
		d.dame = 10;
		d.level_no_destroy = 3;
		d.effect_hit = "hit0";
	VALUE.Add(0,d);
	}

    public static st_skill getst_skillByID(int id)
    {
		if (!I.VALUE.ContainsKey(id))
        {
			return null;
        }
		
		return I.VALUE[id];
    }
}

public class st_skille
{
		public int id;
		public string name;
		public string prefap;
		public int dame;
		public int movement;
		public float interval;
		public int time_out;
		public int speed;
		
}

public class st_skilleTable
{
	static st_skilleTable _instance;
	public static st_skilleTable I {
		get{ if (null == _instance) {
				_instance = new st_skilleTable ();
				_instance.load ();
			}
			return _instance;
		}
	}
	public Dictionary<int,st_skille> VALUE;
	public st_skilleTable ()
	{
		VALUE = new Dictionary<int,st_skille> ();
	}

	public st_skille Get (int id)
	{
		return VALUE [id];
	}

	/// <summary>
	/// Adds eight rows with ids 0 to 7; interval, time_out and speed are the same in all of them,
	/// while dame ranges from 10 to 18 and movement is 1 or 2.
	/// </summary>
	public void load ()
	{
		st_skille d;
		d = new st_skille ();	
		d.id = 0;
		d.name = "monster0";
		d.prefap = "m0";
		d.dame = 10;
		d.movement = 1;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(0,d);
		d = new st_skille ();	
		d.id = 1;
		d.name = "monster1";
		d.prefap = "m1";
		d.dame = 10;
		d.movement = 1;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(1,d);
		d = new st_skille ();	
		d.id = 2;
		d.name = "monster2";
		d.prefap = "m2";
		d.dame = 10;
		d.movement = 2;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(2,d);
		d = new st_skille ();	
		d.id = 3;
		d.name = "monster3";
		d.prefap = "m3";
		d.dame = 12;
		d.movement = 1;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(3,d);
		d = new st_skille ();	
		d.id = 4;
		d.name = "monster4";
		d.prefap = "m4";
		d.dame = 15;
		d.movement = 1;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(4,d);
		d = new st_skille ();	
		d.id = 5;
		d.name = "monster5";
		d.prefap = "m5";
		d.dame = 18;
		d.movement = 2;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(5,d);
		d = new st_skille ();	
		d.id = 6;
		d.name = "monster6";
		d.prefap = "m6";
		d.dame = 15;
		d.movement = 1;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(6,d);
		d = new st_skille ();	
		d.id = 7;
		d.name = "monster7";
		d.prefap = "m7";
		d.dame = 18;
		d.movement = 2;
		d.interval = 5f;
		d.time_out = 5;
		d.speed = 10;
	VALUE.Add(7,d);
	}

    /// <summary>
    /// Same lookup as the other tables: the first call loads the table through I, and ids outside 0
    /// to 7 return null.
    /// </summary>
    public static st_skille getst_skilleByID(int id)
    {
		if (!I.VALUE.ContainsKey(id))
        {
			return null;
        }
		
		return I.VALUE[id];
    }
}
