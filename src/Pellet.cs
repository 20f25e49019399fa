/*
 * Projectile that flies straight forward at a fixed speed. Pellets tagged Player launch only while
 * the game is Playing, and they destroy themselves after LIFETIME seconds, calling OnFinish on any
 * BallModifier first; other pellets launch on Awake and are never timed out here. A pellet passing
 * through a Pickup trigger hits that MonsterBlock through OnCollisionExit, unless its monster is
 * named crustychops.
 */
using UnityEngine;


public class Pellet : MonoBehaviour {

	private float speed = 27.0f;
	private float LIFETIME = 2.0f;
	
	void Awake(){
		if(gameObject.tag != "Player")
			Launch(); // If we are spawning from slime monster, start moving right away
	}

	public void Launch()
	{
		if(gameObject.tag == "Player" && ((GameManager) FindObjectOfType( typeof( GameManager ) )).GetCurrentState() != GameState.Playing){
			return;
		}
		Launch( Vector3.forward * speed );
	}
	
	
	public void Launch( Vector3 vel ) {
		if ( rigidbody.isKinematic ) {
			rigidbody.isKinematic = false;
		}
		rigidbody.velocity = vel;
		if(gameObject.tag == "Player"){
			Invoke("DestroyPellet", LIFETIME);
		}
	}
	
	public void OnTriggerEnter(Collider c){
		if(c.tag == "Pickup"){
			MonsterBlock block = c.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
			if(block.GetMonster().name == "crustychops"){					
				return;
			}
			Collision dummyCol = new Collision(); // just passing it so we don't get an error
			block.OnCollisionExit(dummyCol);
		}
	}
	
	void DestroyPellet(){
		BallModifier ballMod = GetComponent(typeof(BallModifier)) as BallModifier;
		if(ballMod){
			ballMod.OnFinish();
		}
		Destroy(gameObject);
	}
	
	
	
	public float GetLifetime(){
		return LIFETIME;
	}
}
