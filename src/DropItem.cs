/*
 * Drives one dropped pickup. It falls until it touches ground or an object, then freezes there and
 * becomes collectible. A later touch by the player plays its pick animation, removes it and
 * applies its reward through OnPickup.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {
    public SpriteRenderer IMAGE;
    public Animator ANIM;
    bool is_pickable = false;
    float time_start;
    public DropItemType TYPE = DropItemType.COIN;
	// Use this for initialization
	void Start () {
        time_start = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D other) {
    }
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "ground"|| other.tag=="object") {
            // Contacts in the first 0.1 s after Start are ignored, so an item spawned overlapping
            // a surface still flies out before it settles.
            if (Time.time - time_start<0.1f)
            {
                return;
            }
            rigidbody2D.gravityScale = 0;
            rigidbody2D.velocity = Vector2.zero;
            is_pickable = true;
            // Parenting makes the resting item move with whatever it landed on.
            transform.SetParent(other.transform);
        } else if (other.tag == "player" && is_pickable) {            
            // Removing the collider first keeps a second player contact from collecting the item
            // again during its two-second pick animation.
            Destroy(collider2D);
            Destroy(gameObject,2f);
            ANIM.Play("pick");
            OnPickup();
        }
    }

    public void OnPickup()
    {
        switch(TYPE)
        {
            case DropItemType.COIN:
                GamePlay.I.AddACoin();
                STSound.Instance.Play_get_coin();
                break;
            case DropItemType.HEARTH:
                STSound.Instance.Play_a13();
                Player.I.HP += 35;
                break;
        }
    }
}
