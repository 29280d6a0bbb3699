using UnityEngine;

/// <summary>
/// An enemy's shot: it flies left at its row's speed and takes its dame off the player it meets.
/// </summary>
public class EnemySkill : MonoBehaviour
{
    public st_skille ST_SKILLE;

    void Update()
    {
        transform.Translate(Vector3.left * ST_SKILLE.speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            Player.I.HP -= ST_SKILLE.dame;
            Player.I.OnHitMe();
            Destroy(gameObject);
        }
    }
}
