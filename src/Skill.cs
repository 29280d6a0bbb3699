using UnityEngine;

/// <summary>
/// The player's shot: it flies right and is gone past the screen's right edge.
/// </summary>
public class Skill : MonoBehaviour
{
    public st_skill ST_SKILL;
    public int LEVEL;
    public int DAME;

    void Update()
    {
        if (transform.position.x > TO.WIDTH_HALF + 1)
        {
            Destroy(gameObject);
        }
    }
}
