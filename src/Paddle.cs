/*
 * Moves the paddle sideways to follow the pointer on the ground plane and launches any ball
 * resting on it. Balls that hit it bounce off with a sideways nudge. Subclasses override
 * OnSwitchToThisPaddle and Update for power-up paddles, and GameManager swaps these components in
 * and out on the same object.
 */
using UnityEngine;

public class Paddle : Powerup {

    /// <summary>
    /// Pointer hits whose z is below this bound are ignored, so tapping there never moves the
    /// paddle.
    /// </summary>
    protected float MENU_UPPERBOUND = -17.26166f;

    public virtual void Update()
    {
        // Input is ignored before play starts, while time scale is zero, and during either
        // tutorial.
        if (Input.GetMouseButton(0) && !GameManager.GetInstance().isPaused() && !GameManager.GetInstance().isTutorial() && GameManager.GetInstance().GetCurrentState() != GameState.NotStarted)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Plane xzPlane = new Plane(Vector3.up, transform.position);
            float distance;

            if (xzPlane.Raycast (ray, out distance))
            {
                Vector3 clickPoint = ray.GetPoint (distance);
                if (clickPoint.z < MENU_UPPERBOUND) return;
                Vector3 newPosition = transform.position;
                newPosition.x = ray.GetPoint (distance).x;
                transform.position = newPosition;
                
                //  if ball is stuck to paddle
                GameObject[] balls = GameObject.FindGameObjectsWithTag("Player");
                foreach (GameObject ballObject in balls)
                {
                    Ball ball = ballObject.GetComponent(typeof(Ball)) as Ball;
                    // A ball counts as resting on the paddle when it is kinematic, not yet
                    // launched and not stuck to a monster. Moving the paddle launches it.
                    if (ball.rigidbody.isKinematic && !ball.HasBeenLaunched && !ball.IsStuckToMonster)
                    {
                        ball.Launch();
                        Pellet pellet = ball.GetComponent(typeof (Pellet)) as Pellet;
                        if (pellet)
                        {
                            Debug.Log("pellet is there");
                            pellet.Invoke("DestroyPellet", pellet.GetLifetime());
                        }
                        // Launching a respawned ball is what returns GameManager from Respawning
                        // to Playing.
                        if (((GameManager)FindObjectOfType(typeof(GameManager))).GetCurrentState() == GameState.Respawning)
                            ((GameManager)FindObjectOfType(typeof(GameManager))).SwitchTo(GameState.Playing);
                    }
                }
            }
        }
        // The clamp runs every frame, even without input. For example, a pointer at x = 25 leaves
        // the paddle at 19.25.
        float paddleWidth = 19.25f;
        Vector3 clampPosition = transform.position;
        if (Mathf.Abs(clampPosition.x) > paddleWidth)
        {
            clampPosition.x = Mathf.Clamp(transform.position.x, -paddleWidth, paddleWidth);
            transform.position = clampPosition;
        }
    }

	public virtual void OnSwitchToThisPaddle()
	{
		TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof (TextMesh)) as TextMesh;
		textPad.text = "Paddle: Normal";
	}
	public virtual void OnChangePaddle()
	{
		
	}

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            Ball ball = c.gameObject.GetComponent(typeof(Ball)) as Ball;
            Vector3 velocity = c.rigidbody.velocity;
            // The ball is stuck and then relaunched at once, which also resets its count of blocks
            // hit.
            ball.Stick();
            ball.NumBlocksHit = 0;
            float x = 1f;
            // A near-vertical bounce, for example with normalized x of 0.1, gets exactly 0.2 added
            // or taken from x so it never returns straight up. Steeper sideways bounces get a
            // random x offset between -1 and 1.
            if (Mathf.Abs(velocity.normalized.x) < 0.5f)
                ball.Launch(velocity.normalized + new Vector3((Random.value < 0.5 ? -1 : 1) * 0.2f, 0, 0));
            else
                ball.Launch(velocity.normalized + new Vector3(Random.Range(-x, x), 0, 0));
        }
    }

    public override void OnPickup(string powerupName) {
        
    }
}
