/*
 * Scrolls the level and keeps it supplied with tiles. Awake tweens GamePlay.SPEED from 0 to 3, and
 * Update moves the tile parent left at twice that speed. Each OnRemovingTile call appends a random
 * tile one TileInfo.WIDTH past the last one, and every third call raises the level.
 */
using UnityEngine;
using System.Collections;

public class Map : MonoBehaviour
{
    public Object[] MAPOBJECTS;
    public Transform MAPBODYTRANFORM;
    static Vector3 VECTOR_MOVE = Vector3.left * 2;
    static Vector3 vector_D = new Vector3(TileInfo.WIDTH, 0, 0);
    public TileInfo start_tile, last_point;
    public static Map I;
    void Awake()
    {
        I = this;
        // After 0.5 s the speed ramps to 3 over one second, so the map then moves 6 units per
        // second.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 3f, "onupdate", "onstartupdatespeed", "time", 1, "delay", 0.5f));
    }
	private void onstartupdatespeed(float f){
		GamePlay.SPEED = f;
	}
	// Use this for initialization
	void Start ()
	{
	    last_point = start_tile;
	    AddAtile();
	    AddAtile();
	}
	
	// Update is called once per frame
	void Update ()
	{
        
	    MAPBODYTRANFORM.Translate(VECTOR_MOVE * GamePlay.SPEED * Time.deltaTime);
	}

    public void AddAtile()
    {
        StartCoroutine(AddAtile_());
    }

    System.Collections.IEnumerator AddAtile_()
    {
        
        GameObject g = Instantiate(MAPOBJECTS[Random.Range(0, MAPOBJECTS.Length)]) as GameObject;        
        g.transform.SetParent(MAPBODYTRANFORM);
        g.transform.localScale = Vector3.one;        
        g.transform.position = last_point.transform.position + vector_D ;
        last_point = g.GetComponent<TileInfo>();
        last_point.Init();
        yield return null;
    }
    int count = 0;
    public void OnRemovingTile()
    {
        count++;
        if (count == 3)
        {
            // Level stops at 60; getting there from 20 takes 120 removals.
            if (GamePlay.GAMELEVEL < 60)
            {
                GamePlay.GAMELEVEL++;
            }
            count = 0;
        }
        AddAtile();
    }
}
