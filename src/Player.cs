using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
    public static Player I;
    public float HP = 100;
    /// <summary>
    /// Upward speed of a jump: under gravity 9.81 the player rises about 5 units.
    /// </summary>
    const float JUMP_SPEED = 10f;
    const float SKILL_SPEED = 10f;
    bool is_ground = false;
    float time_press;
    /// <summary>
    /// Ground and objects the player touches. There is no solid physics, so the player stops its own
    /// fall where it lands, and falls again once it touches none of them.
    /// </summary>
    List<Collider2D> contacts = new List<Collider2D>();

    void Awake()
    {
        I = this;
    }

    void Update()
    {
        contacts.RemoveAll(c => c == null || !collider2D.IsTouching(c));
        if (is_ground && contacts.Count == 0)
        {
            is_ground = false;
            rigidbody2D.gravityScale = 1;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "ground" && other.tag != "object")
        {
            return;
        }
        contacts.Add(other);
        // Only a fall lands; an object met on the way up is passed.
        if (!is_ground && rigidbody2D.velocity.y <= 0)
        {
            is_ground = true;
            rigidbody2D.gravityScale = 0;
            rigidbody2D.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Called every frame the jump button is held, so a held button jumps again on landing.
    /// </summary>
    public void TryToJum()
    {
        if (!is_ground)
        {
            return;
        }
        is_ground = false;
        rigidbody2D.gravityScale = 1;
        rigidbody2D.velocity = new Vector2(0, JUMP_SPEED);
        STSound.Instance.Play_jump();
    }

    public void StartPressAttack()
    {
        time_press = Time.time;
    }

    /// <summary>
    /// Fires the skill of st_skillTable row 0. The share of time_powerup held, 0 to 1, sets its
    /// LEVEL (0 to 4, 4 only at full charge), its scale from from_scale to to_scale, and its DAME,
    /// the row's dame times LEVEL + 1.
    /// </summary>
    public void ReleaseAttack()
    {
        st_skill ST_SKILL = st_skillTable.getst_skillByID(0);
        float share = System.Math.Min(1f, (Time.time - time_press) / ST_SKILL.time_powerup);
        GameObject g = Instantiate(Resources.Load("skill/" + ST_SKILL.prefap)) as GameObject;
        g.transform.SetParent(SkillManager.I.transform);
        g.transform.position = transform.position;
        g.transform.localScale = Vector3.one * (ST_SKILL.from_scale + (ST_SKILL.to_scale - ST_SKILL.from_scale) * share);
        g.rigidbody2D.velocity = new Vector2(SKILL_SPEED, 0);
        Skill skill = g.GetComponent<Skill>();
        skill.ST_SKILL = ST_SKILL;
        skill.LEVEL = (int)(share * 4);
        skill.DAME = ST_SKILL.dame * (skill.LEVEL + 1);
        switch (skill.LEVEL)
        {
            case 0: STSound.Instance.Play_shot0(); break;
            case 1: STSound.Instance.Play_shot1(); break;
            case 2: STSound.Instance.Play_shot2(); break;
            case 3: STSound.Instance.Play_shot3(); break;
            default: STSound.Instance.Play_shot4(); break;
        }
    }

    /// <summary>
    /// Called after HP has been lowered; at 0 or below while playing, the round is lost, once.
    /// </summary>
    public void OnHitMe()
    {
        STSound.Instance.Play_my_hit();
        if (HP <= 0 && GamePlay.GAMESTAGE == GameStage.PLAYING)
        {
            STSound.Instance.Play_mydie();
            GamePlay.I.PlayerDie();
        }
    }
}
