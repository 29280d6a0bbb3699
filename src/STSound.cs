/*
 * Provides one persistent sound player with a lazily loaded property for each clip in the
 * Resources folder "fx" and a Play_ method per clip. Instance creates a GameObject carrying an
 * AudioSource and this component on first access and marks it DontDestroyOnLoad, so it survives
 * scene changes. Each Play_ method checks its own timestamp field to optionally throttle repeats,
 * then hands the clip to PLayOneShot, which plays it on the shared AudioSource. playMusic loops a
 * clip on that same source, and playLoopSingle repeats a clip through a self-restarting coroutine.
 */
using UnityEngine;
using System.Collections;

public class STSound : MonoBehaviour {

	static STSound _instance;

	/// <summary>
	/// Unity's overloaded null check also treats a destroyed instance as null, so a new object is
	/// built if the old one was destroyed.
	/// </summary>
	public static STSound Instance{
		get{
			if(_instance==null){
				GameObject g = new GameObject ();
				g.AddComponent<AudioSource>();
				g.AddComponent<STSound>();
				_instance = g.GetComponent<STSound> ();
				DontDestroyOnLoad(g.gameObject);
			}
			return _instance;
		}
	}

	 /// <summary>
	 /// Backing caches for the clip properties below; each stays null until its property is first
	 /// read.
	 /// </summary>
	 AudioClip get_coin_;
	 AudioClip a11_;
	 AudioClip a13_;
	 AudioClip a2_;
	 AudioClip ex_;
	 AudioClip hit0_;
	 AudioClip jump_;
	 AudioClip mydie_;
	 AudioClip mydie2_;
	 AudioClip my_hit_;
	 AudioClip my_hit2_;
	 AudioClip powerup_;
	 AudioClip ready_;
	 AudioClip shot0_;
	 AudioClip shot1_;
	 AudioClip shot2_;
	 AudioClip shot3_;
	 AudioClip shot4_;
	 AudioClip shot_enemy_;
	public AudioClip _get_coin{
		get{
			// A clip that fails to load stays null, so every read retries Resources.Load; the same
			// pattern repeats in each property below.
			if(get_coin_==null){
				get_coin_= Resources.Load<AudioClip>(path_inclass+"/"+"get_coin");
			}
			return get_coin_;
		}
	}
	public AudioClip _a11{
		get{
			if(a11_==null){
				a11_= Resources.Load<AudioClip>(path_inclass+"/"+"a11");
			}
			return a11_;
		}
	}
	public AudioClip _a13{
		get{
			if(a13_==null){
				a13_= Resources.Load<AudioClip>(path_inclass+"/"+"a13");
			}
			return a13_;
		}
	}
	public AudioClip _a2{
		get{
			if(a2_==null){
				a2_= Resources.Load<AudioClip>(path_inclass+"/"+"a2");
			}
			return a2_;
		}
	}
	public AudioClip _ex{
		get{
			if(ex_==null){
				ex_= Resources.Load<AudioClip>(path_inclass+"/"+"ex");
			}
			return ex_;
		}
	}
	public AudioClip _hit0{
		get{
			if(hit0_==null){
				hit0_= Resources.Load<AudioClip>(path_inclass+"/"+"hit0");
			}
			return hit0_;
		}
	}
	public AudioClip _jump{
		get{
			if(jump_==null){
				jump_= Resources.Load<AudioClip>(path_inclass+"/"+"jump");
			}
			return jump_;
		}
	}
	public AudioClip _mydie{
		get{
			if(mydie_==null){
				mydie_= Resources.Load<AudioClip>(path_inclass+"/"+"mydie");
			}
			return mydie_;
		}
	}
	public AudioClip _mydie2{
		get{
			if(mydie2_==null){
				mydie2_= Resources.Load<AudioClip>(path_inclass+"/"+"mydie2");
			}
			return mydie2_;
		}
	}
	public AudioClip _my_hit{
		get{
			if(my_hit_==null){
				my_hit_= Resources.Load<AudioClip>(path_inclass+"/"+"my_hit");
			}
			return my_hit_;
		}
	}
	public AudioClip _my_hit2{
		get{
			if(my_hit2_==null){
				my_hit2_= Resources.Load<AudioClip>(path_inclass+"/"+"my_hit2");
			}
			return my_hit2_;
		}
	}
	public AudioClip _powerup{
		get{
			if(powerup_==null){
				powerup_= Resources.Load<AudioClip>(path_inclass+"/"+"powerup");
			}
			return powerup_;
		}
	}
	public AudioClip _ready{
		get{
			if(ready_==null){
				ready_= Resources.Load<AudioClip>(path_inclass+"/"+"ready");
			}
			return ready_;
		}
	}
	public AudioClip _shot0{
		get{
			if(shot0_==null){
				shot0_= Resources.Load<AudioClip>(path_inclass+"/"+"shot0");
			}
			return shot0_;
		}
	}
	public AudioClip _shot1{
		get{
			if(shot1_==null){
				shot1_= Resources.Load<AudioClip>(path_inclass+"/"+"shot1");
			}
			return shot1_;
		}
	}
	public AudioClip _shot2{
		get{
			if(shot2_==null){
				shot2_= Resources.Load<AudioClip>(path_inclass+"/"+"shot2");
			}
			return shot2_;
		}
	}
	public AudioClip _shot3{
		get{
			if(shot3_==null){
				shot3_= Resources.Load<AudioClip>(path_inclass+"/"+"shot3");
			}
			return shot3_;
		}
	}
	public AudioClip _shot4{
		get{
			if(shot4_==null){
				shot4_= Resources.Load<AudioClip>(path_inclass+"/"+"shot4");
			}
			return shot4_;
		}
	}
	public AudioClip _shot_enemy{
		get{
			if(shot_enemy_==null){
				shot_enemy_= Resources.Load<AudioClip>(path_inclass+"/"+"shot_enemy");
			}
			return shot_enemy_;
		}
	}
	/// <summary>
	/// Last play time of each clip, compared against Time.time by the matching Play_ method;
	/// starting at 0 means a throttled call made earlier than its interval after game start is
	/// skipped, e.g. time 0.1 at Time.time 0.05.
	/// </summary>
	float get_coin_time=0;
	float a11_time=0;
	float a13_time=0;
	float a2_time=0;
	float ex_time=0;
	float hit0_time=0;
	float jump_time=0;
	float mydie_time=0;
	float mydie2_time=0;
	float my_hit_time=0;
	float my_hit2_time=0;
	float powerup_time=0;
	float ready_time=0;
	float shot0_time=0;
	float shot1_time=0;
	float shot2_time=0;
	float shot3_time=0;
	float shot4_time=0;
	float shot_enemy_time=0;
	/// <summary>
	/// A time of 0 or less, including the default -1, skips throttling but still records the play
	/// time; every Play_ method below works the same way.
	/// </summary>
	public void Play_get_coin(float time = -1){
		// Example with time 0.1: plays at 5.00, a call at 5.05 returns, one at 5.12 plays and
		// resets the timestamp.
		if(time>0) if(Time.time - get_coin_time < time) return;
		get_coin_time = Time.time;
		PLayOneShot(_get_coin);
	}

	public void Play_a11(float time = -1){
		if(time>0) if(Time.time - a11_time < time) return;
		a11_time = Time.time;
		PLayOneShot(_a11);
	}

	public void Play_a13(float time = -1){
		if(time>0) if(Time.time - a13_time < time) return;
		a13_time = Time.time;
		PLayOneShot(_a13);
	}

	public void Play_a2(float time = -1){
		if(time>0) if(Time.time - a2_time < time) return;
		a2_time = Time.time;
		PLayOneShot(_a2);
	}

	public void Play_ex(float time = -1){
		if(time>0) if(Time.time - ex_time < time) return;
		ex_time = Time.time;
		PLayOneShot(_ex);
	}

	public void Play_hit0(float time = -1){
		if(time>0) if(Time.time - hit0_time < time) return;
		hit0_time = Time.time;
		PLayOneShot(_hit0);
	}

	public void Play_jump(float time = -1){
		if(time>0) if(Time.time - jump_time < time) return;
		jump_time = Time.time;
		PLayOneShot(_jump);
	}

	public void Play_mydie(float time = -1){
		if(time>0) if(Time.time - mydie_time < time) return;
		mydie_time = Time.time;
		PLayOneShot(_mydie);
	}

	public void Play_mydie2(float time = -1){
		if(time>0) if(Time.time - mydie2_time < time) return;
		mydie2_time = Time.time;
		PLayOneShot(_mydie2);
	}

	public void Play_my_hit(float time = -1){
		if(time>0) if(Time.time - my_hit_time < time) return;
		my_hit_time = Time.time;
		PLayOneShot(_my_hit);
	}

	public void Play_my_hit2(float time = -1){
		if(time>0) if(Time.time - my_hit2_time < time) return;
		my_hit2_time = Time.time;
		PLayOneShot(_my_hit2);
	}

	public void Play_powerup(float time = -1){
		if(time>0) if(Time.time - powerup_time < time) return;
		powerup_time = Time.time;
		PLayOneShot(_powerup);
	}

	public void Play_ready(float time = -1){
		if(time>0) if(Time.time - ready_time < time) return;
		ready_time = Time.time;
		PLayOneShot(_ready);
	}

	public void Play_shot0(float time = -1){
		if(time>0) if(Time.time - shot0_time < time) return;
		shot0_time = Time.time;
		PLayOneShot(_shot0);
	}

	public void Play_shot1(float time = -1){
		if(time>0) if(Time.time - shot1_time < time) return;
		shot1_time = Time.time;
		PLayOneShot(_shot1);
	}

	public void Play_shot2(float time = -1){
		if(time>0) if(Time.time - shot2_time < time) return;
		shot2_time = Time.time;
		PLayOneShot(_shot2);
	}

	public void Play_shot3(float time = -1){
		if(time>0) if(Time.time - shot3_time < time) return;
		shot3_time = Time.time;
		PLayOneShot(_shot3);
	}

	public void Play_shot4(float time = -1){
		if(time>0) if(Time.time - shot4_time < time) return;
		shot4_time = Time.time;
		PLayOneShot(_shot4);
	}

	public void Play_shot_enemy(float time = -1){
		if(time>0) if(Time.time - shot_enemy_time < time) return;
		shot_enemy_time = Time.time;
		PLayOneShot(_shot_enemy);
	}

	/// <summary>
	/// Folder inside Resources that every clip property loads from.
	/// </summary>
	string path_inclass = "fx";
	public AudioSource audio;
	/// <summary>
	/// Finds the AudioSource lazily, so it also works on a component not created through Instance;
	/// overlapping one-shots mix on that single source.
	/// </summary>
	public void PLayOneShot(AudioClip c, float delta_time = -1){
		if(audio==null){
			audio = GetComponent<AudioSource>();
		}
		if(audio==null)
			Debug.LogError("Can phai add AudioSource vao gameobject nay");
		audio.PlayOneShot (c);
	}

	public void playMusic(AudioClip sound)
	{
		// Reading Instance builds the shared object if it is missing; playback still uses this
		// component's own AudioSource.
		if(STSound.Instance!=null)
		{
			if(audio==null){
				audio = GetComponent<AudioSource>();
			}

			if(audio==null)
				Debug.LogError("Can phai add AudioSource vao gameobject nay");
			
			// Replaces whatever clip the source held and loops it until another call changes it;
			// one-shots from PLayOneShot play over it on the same source.
			audio.clip = sound;
			audio.loop = true;
			audio.Play();
		}
	}


	 /// <summary>
	 /// Clip read by every running singgleloop chain on each pass.
	 /// </summary>
	 AudioClip currentloop;
	/// <summary>
	/// Each call starts a new coroutine chain; because currentloop is shared, a second call
	/// switches every running chain to the new clip and adds one more chain.
	/// </summary>
	public void playLoopSingle(AudioClip sound,float time)
	{
		if(STSound.Instance!=null)
		{
			if(audio==null){
				audio = GetComponent<AudioSource>();
			}
			currentloop = sound;
			StartCoroutine(singgleloop(time));
		}
	}

	/// <summary>
	/// Plays currentloop, waits time seconds, then starts a fresh copy of itself; with time 2 the
	/// clip plays at 0, 2, 4 seconds and so on. Nothing in this class stops the chain.
	/// </summary>
	IEnumerator singgleloop(float time)
	{
		PLayOneShot(currentloop);
		yield return new WaitForSeconds(time);
		StartCoroutine(singgleloop(time));
	}
}
