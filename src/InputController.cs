using UnityEngine;

public class InputController : MonoBehaviour {
	
	public Player PLAYEAR;
	// Use this for initialization
	bool is_try_jump = false;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Jump is retried every frame while the button is held, not just once on press.
		if( is_try_jump )
		{
			PLAYEAR.TryToJum();
		}
	
	}
	
	public void OnPushJump ()
	{
		is_try_jump = true;
	}
	
	public void OnUnPushJump ()
	{
		is_try_jump = false;
	}
	
	public void OnPushAttack ()
	{
		PLAYEAR.StartPressAttack();
	}
	
	public void OnUnPushAttack ()
	{
		PLAYEAR.ReleaseAttack();
	}
	
}
