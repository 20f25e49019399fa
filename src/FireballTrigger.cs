/*
 * When a Pickup-tagged collider with a MonsterBlock enters this trigger, calls that block's
 * OnCollisionExit with a new, empty Collision.
 */
using UnityEngine;

public class FireballTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider c)
    {
        if(c.tag == "Pickup")
        {
            MonsterBlock behaviour = c.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
            Collision col = new Collision();
            if(behaviour)
            {
                behaviour.OnCollisionExit(col);
            }
        }
    }
}
