/*
 * Execute replaces the Player-tagged ball with a Fireball prefab at the same position. While the
 * game is Playing, the new ball is made kinematic and is relaunched with the old velocity if the
 * old ball had been launched. OnFinish does the reverse, spawning a plain Ball in place of this
 * one under the same rules.
 */
using UnityEngine;

/// <summary>
/// Fireball : Shots regular balls which can destroy any block with one hit.
/// </summary>
public class Fireball : BallModifier {
	
	public Fireball () {
	}
	
	/* @Override
	 * @See BallModifier.Execute()
	 */
	public override void Execute() {
		GameObject ball = GameObject.FindGameObjectWithTag("Player");
		Vector3 ballPos = ball.transform.position;
		// Position and velocity are read before the old ball is destroyed below, so the fireball
		// continues from the same place along the same path.
		Vector3 velocity = ball.rigidbody.velocity;

		// Create fireball
		GameObject gO = InstantiatePrefab("Fireball", ballPos);
		
		GameManager gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if ( gameManager.GetCurrentState() == GameState.Playing ) {
			// Set kinematic first, launch it when ball has already been launched
			gO.rigidbody.isKinematic = true;
			if ( ball.GetComponent<Ball>().HasBeenLaunched ) {
				gO.GetComponent<Ball>().Launch(velocity);
			}
		}
		
		Destroy(ball);
	}
	
	/* @Override
	 * 
	 * When the fireball hits the paddle, it basically destroys itself and spawns
	 * a new regular ball in that position.
	 */
	public override void OnFinish() {
		
		Debug.Log("this on finish");
		
		Vector3 velocity = this.rigidbody.velocity;
		GameObject ball = InstantiatePrefab("Ball", transform.position);
		
		// we need to have a variable ball because if we put GetComponent<Ball>
		// while the target is destroyed, a nullpointer exception will be thrown
		Ball nBall = GetComponent(typeof(Ball)) as Ball;
		
		// When the game is not Playing, the new ball is left as the prefab made it, with no
		// kinematic or launch change.
		if ( GameManager.GetInstance().GetCurrentState() == GameState.Playing ) {
			// Set kinematic first, launch it when ball has already been launched
			ball.rigidbody.isKinematic = true;
			if ( nBall.GetComponent<Ball>().HasBeenLaunched ) {
				ball.GetComponent<Ball>().Launch(velocity);
			}
		}
		
		Destroy(this.gameObject);
		
		((TextMesh)GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh))).text = "Ball: " + "Normal";
	}
}
