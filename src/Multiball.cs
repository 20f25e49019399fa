/*
 * When the ball leaves contact with a Pickup-tagged block, this spawns numBulletsShotMax plain
 * balls from Resources at the ball's position, launches each and resets the label. The counter
 * check lets this happen once per component: after the first burst numBulletsShot equals 5, and
 * later contacts spawn nothing.
 */
using UnityEngine;

/// <summary>
/// Multiball : Shots 5? balls that globally destroy only once per bullet.
/// </summary>
public class Multiball : BallModifier {

	int numBulletsShot = 0;
	int numBulletsShotMax = 5;
	Vector3 shotOrigin;
	
	public Multiball () {
	}
	
	/* @Override
	 * does nothing.. the execute method is in the .prefab file
	 */
	public override void Execute() {
	}
	
	public void OnCollisionExit(Collision c) {
		if ( c.collider.tag == "Pickup" ) {
			shotOrigin = transform.position;
			shotBullets();
			((TextMesh)GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh))).text = "Ball: " + "Normal";
		}
	}
	
	private void shotBullets() {
		if ( numBulletsShot >= numBulletsShotMax ) {
			return; // break if shot max is reached
		}
		
		Vector3 shotPos = this.transform.position;
		
		for(int i = 0; i < numBulletsShotMax; i++ ) {
			Debug.Log("shooting bullets");
			GameObject clonedBall = Instantiate( Resources.Load("Ball"), shotPos, Quaternion.identity) as GameObject;
			Vector3 vel = new Vector3(Random.Range(-1f,1f), 0, -Mathf.Abs(Random.value));
			
			clonedBall.GetComponent<Ball>().Launch();
			
			numBulletsShot++;
		}
	}
} // end class
