/*
 * Doubles the x scale of the object tagged Paddle while this paddle is in use, and restores the
 * earlier scale on change, so the switch must run first.
 */
using UnityEngine;

public class LongPaddle : Paddle {

	private Vector3 paddleOrigScale;
	private GameObject paddle;

	public override void OnSwitchToThisPaddle(){
		paddle = GameObject.FindGameObjectWithTag( "Paddle" );
		paddleOrigScale = paddle.transform.localScale;
		paddle.transform.localScale = new Vector3( paddle.transform.localScale.x * 2.0f, paddle.transform.localScale.y, paddle.transform.localScale.z );
	}
	
	public override void OnChangePaddle(){
		paddle.transform.localScale = paddleOrigScale;
	}
}
