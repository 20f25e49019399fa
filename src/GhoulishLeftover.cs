/*
 * Two seconds after it appears, turns this object into a live ghoulish monster block: it adds a
 * MonsterBlock, tags the object Pickup, applies the monster's texture, makes the collider solid
 * and removes this script. Before that, a Player touching it spawns a hit effect and destroys the
 * object.
 */
using UnityEngine;

public class GhoulishLeftover : MonoBehaviour {
    
    void Awake()
    {
        this.Invoke("RespawnGhoulish", 2.0f);
    }

    public void OnTriggerEnter(Collider c)
    {
        if(c.tag == "Player")
        {
            Instantiate(Resources.Load("Effects/Hit_Ghoulish_Two"), this.transform.position, Quaternion.Euler(270, 180, 0));
            Destroy(this.gameObject);
        }
    }

    void RespawnGhoulish()
    {
        MonsterBlock ghoulish = this.gameObject.AddComponent(typeof(MonsterBlock)) as MonsterBlock;
        this.tag = "Pickup";
        ghoulish.shouldBeVisible = true;
        Monster monster = AppManager.GetInstance().GetDatabase().GetMonster("ghoulish");
        ghoulish.SetMonster(monster);

        this.renderer.material.mainTexture = Resources.Load("MonsterImages/" + monster.image) as Texture2D;
        this.renderer.material.color = Color.white;
        this.collider.isTrigger = false;

        Destroy(this);
    }
}
