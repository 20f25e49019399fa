/*
 * Destroys the effect's game object when DoneGrowing is called.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour {

    public void DoneGrowing()
    {
        GameObject.Destroy(this.gameObject);
    }
}
