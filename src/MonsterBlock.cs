/*
 * Keeps the monster a block stands for, stretches and shifts the block to the monster's size in
 * grid cells, and counts how often a ball leaves it. Each exit either plays the default hit effect
 * or passes the hit and its points to the monster's behaviour object. Behaviours call back through
 * GetHits, SetHits and SuperOnCollisionExit, and a delayed Invoke of OnInvoke lets them act later.
 */
using System;
using UnityEngine;

public class MonsterBlock : Block
{
    private const float MONSTERS_INTERVAL_X_HALF = 1f;
    private const float MONSTERS_INTERVAL_Y_HALF = 1.15f;

    private Monster monster;
    private int hits = 0;

    public void SetMonster( Monster monster )
    {
        this.monster = monster;

        float x = 0;
        float y = 0;

        // For a 2x1 monster, x = 1 * 1 = 1 and y = 0, so the block moves one unit along x and its
        // x scale doubles; z moves by -y and z scale grows by sizeY.
        x = (monster.sizeX-1) * MONSTERS_INTERVAL_X_HALF;
        y = (monster.sizeY-1) * MONSTERS_INTERVAL_Y_HALF; 

        //Please do not adjust size if it is already the same. 
        if ( x != 0 || y != 0)
        {
            transform.position = new Vector3( transform.position.x + x,
                                             transform.position.y, 
                                             transform.position.z - y);

            transform.localScale = new Vector3( transform.localScale.x * monster.sizeX,
                                               transform.localScale.y,
                                               transform.localScale.z * monster.sizeY);
        }
    }

    public Monster GetMonster()
    {
        return monster;
    }

    public override void OnCollisionExit( Collision c )
    {
        // Counted on exit, so the first exit makes hits 1.
        hits++;

        Ball ball = null;
        int points=0;
        try{		
            // Only objects tagged Player count as balls; any other collider leaves ball null, and
            // a failed lookup is swallowed.
            if (c.gameObject.tag == "Player"){
                ball = (Ball) c.gameObject.GetComponent(typeof(Ball));
                ball.NumBlocksHit++;
            }
        }catch{
        }

        points = CalculatePoints(ball, monster.defeatPoints);
		
        // Until hits reaches standardHP only the effect plays; from then on every exit goes to the
        // behaviour.
        if( hits < monster.standardHP )
        {
            //standard fire ball hit effect
            Instantiate( Resources.Load("Effects/Hit_Normal"), this.transform.position, Quaternion.Euler(270,180,0) );
        }
        else
        {

            try
            {
                monster.beh.OnHit( monster, this, c, points);

            }
            catch ( Exception x )
            {
                Debug.LogError ("on collision enter: " + x);

                //Something went wrong.. Do the default instead
                if(monster.beh != null)
                {
                    monster.beh.ApplyDamagePoints( monster.fireballHP );
                }

                this.SuperOnCollisionExit( c );
            }
        }
    }

    public void SuperOnCollisionExit( Collision c)
    {
        base.OnCollisionExit( c );
    }

    public int GetHits()
    {
        return hits;
    }

    public void SetHits( int val )
    {
        hits = val;
    }

    public int CalculatePoints( Ball ball, int monsterDefeatPoints )
    {
        if(ball == null)
        {
            return monsterDefeatPoints;
        }
        // Example: 5 defeat points and a ball that has hit 3 blocks gives 15 + 2 = 17; a ball's
        // first block gives just 5.
        int points = monsterDefeatPoints * ball.NumBlocksHit;

        //If Multiple blocks were hit then add moste extra points!
        return (ball.NumBlocksHit == 1) ? points : points + 2;
    }

    public void OnInvoke()
    {
        // Reached by name through Invoke, where no contact exists, so an empty Collision is
        // passed.
        monster.beh.OnInvoke( monster, this, new Collision(), monster.defeatPoints);
    }

}
