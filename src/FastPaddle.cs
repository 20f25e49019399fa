/*
 * A paddle variant that only changes the label, turning FastPaddle into "Paddle: Fast", and
 * inherits movement.
 */
using UnityEngine;

public class FastPaddle : Paddle {
    public override void OnSwitchToThisPaddle()
    {
        TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh)) as TextMesh;
        textPad.text = "Paddle: " + GetType().ToString().Replace("Paddle", "");
    }
}
