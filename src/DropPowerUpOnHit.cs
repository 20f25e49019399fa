/*
 * Each collision with this object's box collider spawns a power-up at its position when
 * AppManager's random number is below 0.5.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DropPowerUpOnHit : MonoBehaviour {

    private const float POWERUP_THRESHOLD = 0.5f;
    public PowerUpBase PowerUpPrefab;

    public void OnCollisionEnter(Collision c)
    {
        if (AppManager.GetInstance().RandomNumber() < POWERUP_THRESHOLD)
            Instantiate(PowerUpPrefab, transform.position, Quaternion.identity);
    }
}
