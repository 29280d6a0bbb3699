/*
 * Spawns coin and heart pickups as children of this manager and throws each one with a random
 * impulse. Enemy.Die calls it with the dead enemy's position.
 */
using UnityEngine;

public class DropItemManager : MonoBehaviour {
    public static DropItemManager I;
    public GameObject object_demo;
    public GameObject object_hearth;
    void Awake()
    {
        I = this;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddDropItem(Vector3 pos)
    {
        GameObject g = Instantiate(object_demo) as GameObject;
        g.SetActive(true);
        g.transform.SetParent(transform);
        g.transform.position = pos;
        // The x force runs from -200 to 50, so items mostly fly back to the left, while the y
        // force of 400 to 800 always pushes them upward.
        Vector2 random_force = new Vector2(Random.Range(-200f, 50f), Random.Range(400f, 800f));
        g.rigidbody2D.AddForce(random_force);                
    }

    public void AddDropItem_Hearth(Vector3 pos)
    {
        GameObject g = Instantiate(object_hearth) as GameObject;
        g.SetActive(true);
        g.transform.SetParent(transform);
        g.transform.position = pos;
        Vector2 random_force = new Vector2(Random.Range(-200f, 50f), Random.Range(400f, 800f));
        g.rigidbody2D.AddForce(random_force);
    }
}
