/*
 * Base for powerups that change how the ball behaves. OnPickup first ends any other modifier on the
 * Player-tagged ball. It then finds the ball by name, adds the component whose type name is the
 * pickup class name without "BallMod", calls its Execute and updates the ball label. Subclasses
 * spawn replacement balls through InstantiatePrefab from Resources. By default, OnFinish spawns a
 * plain ball at the paddle and destroys this object.
 */
using UnityEngine;
using System;

/// <summary>
/// Ball modifier. This basically changes the ball to all different behaviours (multiball, fireball, etc.)
/// </summary>
public abstract class BallModifier : Powerup {
	
	public abstract void Execute();
	
	/// <summary>
	/// Instantiates the prefab with identity quaternion. This should be called by deriving <see cref="BallModifier"/> objects
	/// because Execute() of BallModifier is hiding the original method.
	/// </summary>
	/// <returns>
	/// The new ball prefab.
	/// </returns>
	/// <param name='prefabName'>
	/// Prefab name same as in deriving ball modifier class. e.g. Fireball
	/// </param>
	/// <param name='position'>
	/// Position of new prefab.
	/// </param>
	public virtual GameObject InstantiatePrefab(string prefabName, Vector3 position) {
		return InstantiatePrefab(prefabName, position, Quaternion.identity);
	}
	
	/// <summary>
	/// Instantiates the prefab with quaternion. This should be called by deriving <see cref="BallModifier"/> objects
	/// because Execute() of BallModifier is hiding the original method.
	/// </summary>
	/// <returns>
	/// The new ball prefab.
	/// </returns>
	/// <param name='prefabName'>
	/// Prefab name name same as in deriving ball modifier class. e.g. Fireball
	/// </param>
	/// <param name='position'>
	/// Position of new prefab.
	/// </param>
	/// <param name='quaternion'>
	/// New object's quaternion.
	/// </param>
	public virtual GameObject InstantiatePrefab(string prefabName, Vector3 position, Quaternion quaternion) {
		// prefabName is a path under a Resources folder. The as-cast yields null instead of
		// throwing if the created object is not a GameObject.
		GameObject newBall = Instantiate(Resources.Load(prefabName), position, quaternion) as GameObject;
		return newBall;
	}
	
	public virtual void OnFinish() {
		
		string prefab = "Ball";
		
		GameObject paddle = GameObject.FindGameObjectWithTag("Paddle");
		
		if ( paddle != null ) {
			// Spawns the plain ball 1.5 units along z from the paddle, and only if a Paddle-tagged
			// object exists.
			Instantiate(Resources.Load(prefab),  paddle.transform.position + new Vector3(0,0,1.5f), Quaternion.identity);
		}
		
		((TextMesh)GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh))).text = "Ball: Normal";
		// Destroys the whole game object, not just this component, and hides it at once so that
		// lookups by name or tag in this frame find the new ball.
		gameObject.active = false;
		Destroy(gameObject);
	}
		
	// first call if it's fireball (and other powerups)
	public override void OnPickup(string className) {
		
		// For example, "BallModFireball" becomes "Fireball", which must be the name of a
		// BallModifier subclass for AddComponent below.
		className = className.Replace("BallMod", string.Empty);
		
		GameObject ball = GameObject.FindGameObjectWithTag("Player");
		if ( ball == null ) {
			return;
		}
		
		BallModifier modifier = ball.GetComponent(typeof(BallModifier)) as BallModifier; 
		if ( modifier && modifier.GetType().Name != className ) {		
			// Ends the current ball's modifier before the new one is added; the same one is kept.
			modifier.OnFinish();
			Debug.Log("destroying ballmodif: " + modifier.name);
		}
		
		// Looks up the ball by object name: first the scene-placed "Ball", then a spawned
		// "Ball(Clone)". This need not be the Player-tagged object used above.
		GameObject firstBallActive = GameObject.Find("Ball");
		
		if ( firstBallActive == null ) {
			firstBallActive = GameObject.Find("Ball(Clone)");
		}
		
		Debug.Log(firstBallActive == null ? "blah blah Ball is null" : "ball.name = " + firstBallActive.name );
		if ( firstBallActive == null ) {
			return;
		}
		
		// Nothing is added when the ball already carries this modifier, so picking up the same
		// powerup twice does not stack it.
		if (firstBallActive.GetComponent( className ) == null) { 
			BallModifier newModifier = firstBallActive.AddComponent(className) as BallModifier;
			newModifier.Execute();
			((TextMesh)GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh))).text = "Ball: " + className;
		}
	}
} // end class
