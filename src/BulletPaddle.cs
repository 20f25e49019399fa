/*
 * Labels the paddle with its type name and starts a timer. The timer first fires after 0.1
 * seconds, then every 0.6 seconds, and spawns a Pellet just ahead of the paddle while the game is
 * Playing.
 */
using UnityEngine;

public class BulletPaddle : Paddle {
    private int numBulletsShot = 0;
    private int numBulletsShotMax = 5;

    public override void OnSwitchToThisPaddle()
    {
        TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh)) as TextMesh;
        textPad.text = "Paddle: " + GetType().ToString().Replace("Paddle", "");
        Invoke("shotBullets", 0.1f);
    }

    private void shotBullets()
    {
        if (GameManager.GetInstance().GetCurrentState() == GameState.Playing)
        {
            Instantiate(Resources.Load("Pellet"),
                        transform.position + new Vector3(0, 0, 1.5f) , Quaternion.identity);
        }
        // The timer reschedules in every state, so firing resumes by itself when play returns to
        // Playing.
        Invoke("shotBullets", 0.6f);
    }
}
