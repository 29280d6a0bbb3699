using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
		public static EffectManager I;

		void Awake ()
		{
        	I=this; 
		}	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		/// <summary>
		/// name "null" spawns nothing. A positive timeout removes the spawned object after it.
		/// </summary>
		public void AddEffect (string name,Vector3 pos, float timeout = -1, bool is_local = true)
		{
				if (name == "null")
						return;
				
				// Moves the effect one unit toward the camera on z, so it is drawn in front of
				// sprites at the same depth.
				pos.z -=  1 ;
				
				// Instantiate fails with an exception when Resources/Effect/name is missing,
				// because Load returns null.
				GameObject g = Instantiate (Resources.Load ("Effect/" + name)) as GameObject;
				g.transform.parent = transform;
				g.transform.localScale = Vector3.one;
				if (is_local) {
						g.transform.localPosition = pos;
				} else {
						g.transform.position = pos;
				}

				if( timeout > 0)
				{
					StartCoroutine(autodelete(g, timeout));
				}
		}
		
		/// <summary>
		/// Destroys g after timeout seconds; AddEffect starts it with StartCoroutine.
		/// </summary>
		IEnumerator autodelete(GameObject g,float timeout)
		{
			yield return new WaitForSeconds(timeout);
			
			Destroy(g.gameObject);
		}

}
