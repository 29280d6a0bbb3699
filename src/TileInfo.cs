using UnityEngine;

/// <summary>
/// One tile of the track. Its ground, tagged "ground", has its top at the tile's origin.
/// </summary>
public class TileInfo : MonoBehaviour
{
    /// <summary>
    /// The width of a tile, the distance Map keeps between two tiles.
    /// </summary>
    public const float WIDTH = 20.4f;

    void Update()
    {
        // Once wholly off the screen's left edge, the tile is removed and Map adds the next one.
        if (transform.position.x + WIDTH / 2 < -TO.WIDTH_HALF)
        {
            Map.I.OnRemovingTile();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Puts one obstacle, a random row of st_obstacleTable, standing on the ground: obstacles are
    /// one unit tall, so their centre sits half a unit above the tile's origin.
    /// </summary>
    public void Init()
    {
        st_obstacle ST_OBSTACLE = st_obstacleTable.getst_obstacleByID(Random.Range(0, st_obstacleTable.I.VALUE.Count));
        GameObject g = Instantiate(Resources.Load("obstacle/" + ST_OBSTACLE.prefap)) as GameObject;
        g.tag = "object";
        g.transform.SetParent(transform);
        g.transform.localPosition = new Vector3(Random.Range(1 - WIDTH / 2, WIDTH / 2 - 1), 0.5f, 0);
        g.GetComponent<Obstacle>().ID = ST_OBSTACLE.id;
    }
}
