/*
 * Spawns a laser at the paddle, turned 90 degrees about y, and grows its x scale from zero each
 * frame. Once the laser is full size and no struck monster is still animating, this component
 * replaces itself with a plain Paddle and removes the laser.
 */
using UnityEngine;

public class LaserPaddle : Paddle {

    private GameObject laser = null;
    private float rateScale = 50f;
    private float MAX_LASER_SCALE = 8f;
    public override void OnSwitchToThisPaddle()
    {
        TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh)) as TextMesh;
        textPad.text = "Paddle: " + GetType().ToString().Replace("Paddle", "");
        InstantiateLaser();
    }

    void InstantiateLaser() {
        laser = Instantiate(Resources.Load("Laser")) as GameObject;
        laser.transform.localScale = new Vector3(0, laser.transform.localScale.y, laser.transform.localScale.z);
        laser.transform.position = transform.position;
        laser.transform.rotation = Quaternion.Euler(0,90f,0);
    }
    public override void Update()
    {
        base.Update();
        if (laser == null)
            return;
        // At 50 units per second, the scale reaches 8 in about 0.16 seconds.
        if (laser.transform.localScale.x < MAX_LASER_SCALE)
            laser.transform.localScale = new Vector3(laser.transform.localScale.x + rateScale * Time.deltaTime, laser.transform.localScale.y, laser.transform.localScale.z);
        else if (!laser.GetComponent<Laser>().isAnimating())
        {
            GameObject paddleObject = GameObject.FindGameObjectWithTag("Paddle");
            // The plain Paddle is added to the same object before this component is destroyed.
            Paddle pad = paddleObject.AddComponent("Paddle") as Paddle;
            pad.OnSwitchToThisPaddle();
            Destroy(laser);
            Destroy(this);
        }
    }
    public void OnDestroy()
    {
        // Removing the laser whenever this component is destroyed, including when GameManager
        // swaps paddles, keeps the beam from outliving it.
        if (laser)
            Destroy(laser);
    }
}
