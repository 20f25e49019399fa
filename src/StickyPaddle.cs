/*
 * Sticky paddle: activation swaps in a bubblegum material and spawns an effect, balls tagged
 * Player that hit it get stuck, and Update moves the paddle with the pointer, launches waiting
 * balls and clamps x to ±19.25. OnChangePaddle restores the material saved at activation, so
 * activation must come first.
 */
using UnityEngine;

public class StickyPaddle : Paddle {

	private bool stuckMode;
	private int touchCount;
	private Ball stuckBall;
	private Material normalMaterial;
	private Renderer rend;

	public override void OnSwitchToThisPaddle(){
		rend = transform.Find( "rend" ).renderer;
		normalMaterial = rend.material;
		rend.material = Resources.Load( "Effects/bubblegum", typeof( Material ) ) as Material;
		Instantiate( Resources.Load( "Effects/BubblegumEffect" ), transform.position + new Vector3( 0f, 0f, 3f ), Quaternion.identity );
	}

	/// <summary>
	/// Only objects tagged Player are stuck; if the Ball lookup or Stick throws, the exception is
	/// swallowed and stuckMode keeps its old value.
	/// </summary>
	public void OnCollisionEnter( Collision collision ){
		Debug.Log( "other collider" );
		if ( collision.gameObject.tag == "Player" ) {
			try {
				stuckBall = collision.transform.GetComponent<Ball>();
				stuckBall.Stick();
				stuckMode = true;
			} catch {
			}
		}
	}

	public override void Update()
	{
		// Wait until the game has started
		if ( GameManager.GetInstance().isPaused() || 
			GameManager.GetInstance().GetCurrentState() != GameState.Playing &&
			GameManager.GetInstance().GetCurrentState() != GameState.Respawning)
			return;
	
		if ( Input.GetMouseButton(0) ) 
		{
			Ray r = Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
			Plane p = new Plane( Vector3.up, transform.position );
			float distance = 0;
			
			if ( p.Raycast( r, out distance ) ) 
			{
				// A point beyond MENU_UPPERBOUND in z ends Update at once: that frame has no move,
				// no launch and no clamp.
				if ( r.GetPoint(distance).z < MENU_UPPERBOUND ) return;
				Vector3 newpos = transform.position;
				newpos.x = r.GetPoint(distance).x;
				transform.position = newpos;
	
				Ball[] b = FindObjectsOfType( typeof( Ball ) ) as Ball[];
				foreach ( Ball ball in b ) 
				{
					if ( ball.rigidbody.isKinematic && !ball.HasBeenLaunched && !ball.IsStuckToMonster ) 
					{
						touchCount++;
						
						ball.Launch();
						stuckMode = false;
						touchCount = 0;
						// A launch during Respawning returns the game to Playing.
						if(((GameManager) FindObjectOfType( typeof( GameManager ) )).GetCurrentState() == GameState.Respawning){
				 			((GameManager) FindObjectOfType( typeof( GameManager ) )).SwitchTo(GameState.Playing);
						}
					}
				}
			}
		}
		
		float paddleBounds = 19.25f;
		Vector3 pos = transform.position;
		if(Mathf.Abs(pos.x) > paddleBounds){
			pos.x = Mathf.Clamp(transform.position.x, -paddleBounds, paddleBounds);
			transform.position = pos;			
		}
	}
	
	// Reset paddle material
	public override void OnChangePaddle(){
		rend.material = normalMaterial;
	}	
}
