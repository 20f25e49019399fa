/*
 * Data for one monster type, filled by the XML loader, plus a base behaviour class whose default
 * hit handling awards the defeat points and then passes the collision to the block's
 * SuperOnCollisionExit.
 */
using UnityEngine;

public class Monster {
	
    public string name;
    public string title;
    public string image;

	public int sizeX = 1;
    public int sizeY = 1;

    public int standardHP;
    public int fireballHP;
    public int bombballHP;
    /// <summary>
    /// Defaults used when the XML omits coins or points.
    /// </summary>
    public int coins = 1;
	public int defeatPoints = 5;

	public string description;
    
    public BONUS bonus;

    public RoomMonsterBehaviour beh;

    public abstract class RoomMonsterBehaviour
    {
        protected RoomMonsterBehaviour()
        {
        }

        public virtual void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
        {
            this.ApplyDamagePoints(defeatPoints);
            behaviour.SuperOnCollisionExit(c);
        }

        public void ApplyDamagePoints(int points)
        {
            GameManager.GetInstance().AddPoints(points);
        }

        public virtual void OnInvoke(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
        {
        }
    }
	
	public Monster () {
	}
}
