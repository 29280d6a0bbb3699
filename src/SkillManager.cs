using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public static SkillManager I;

    void Awake()
    {
        I = this;
    }

    /// <summary>
    /// Fires e's st_skille row from where e is; the shot is gone after time_out seconds.
    /// </summary>
    public void AddEnemySkill(Enemy e)
    {
        GameObject g = Instantiate(Resources.Load("skille/" + e.ST_SKILL.prefap)) as GameObject;
        g.transform.SetParent(transform);
        g.transform.position = e.transform.position;
        g.GetComponent<EnemySkill>().ST_SKILLE = e.ST_SKILL;
        Destroy(g, e.ST_SKILL.time_out);
        STSound.Instance.Play_shot_enemy();
    }
}
