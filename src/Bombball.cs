/*
 * Bomb modifier whose setup is done by its prefab. When the ball leaves contact with a
 * Pickup-tagged block, it spawns a Cherrybomb effect and runs the collision handler of each
 * neighbouring block. The grid position comes from the last character of the block's name (column)
 * and of its parent's name (row). Each DIRECTIONS value then maps to a
 * Blocks/HANDLE{row}/Monster{column} path. After one blast, OnFinish resets the label and removes
 * only this component.
 */
using UnityEngine;

public class Bombball : BallModifier {
	
	int NUMPARTICLES = 200;
	
	
	public Bombball () {
	}
	
		
	/* @Override
	 */
	public override GameObject InstantiatePrefab(string prefabName, Vector3 position) {
		// Overrides the two-argument overload to create nothing and return null; the
		// three-argument overload still spawns.
		return null;
	}
	
	// @Override
	// does nothing.. the execute method is in the .prefab file
	public override void Execute() {
	}
	
	
	public void OnCollisionExit(Collision collision) {
		Collider nextCollider = collision.collider;
        if (nextCollider.tag == "Pickup") {
        	Instantiate( Resources.Load("Effects/Cherrybomb"), transform.position, Quaternion.identity );
        	
            // Only the last character is parsed, so indices must be single digits. "Monster3"
            // under "HANDLE2" gives column 3 and row 2, and a non-digit ending throws
            // FormatException.
            int x = int.Parse(nextCollider.name.Substring(nextCollider.name.Length - 1));
            int z = int.Parse(nextCollider.transform.parent.name.Substring(nextCollider.transform.parent.name.Length - 1));
            
            foreach(string direction in System.Enum.GetNames( typeof(DIRECTIONS) )) {
            	ExplodeBlock( NeighborBlock( (DIRECTIONS)System.Enum.Parse(typeof(DIRECTIONS), direction), z, x) );	
            }
            
            OnFinish();
        }
	}
	
	public void ExplodeBlock(MonsterBlock block) {
        if (block) {
            // Passes a new, empty Collision, so the block's handler runs without contact data.
            block.OnCollisionExit(new Collision());
        }
    }
	
	public MonsterBlock NeighborBlock(DIRECTIONS direction, int row, int column) {
		GameObject obj = null;
		MonsterBlock mb = null;
		switch(direction) {
			case DIRECTIONS.RIGHT:
				// For example, RIGHT of row 2, column 3 looks for Blocks/HANDLE2/Monster4. A path
				// with no matching object leaves obj null, and null is returned.
				obj = GameObject.Find("Blocks/HANDLE" + row + "/Monster" + (column + 1));
				break;
			case DIRECTIONS.LEFT:
				obj = GameObject.Find("Blocks/HANDLE" + row + "/Monster" + (column - 1));
				break;
			case DIRECTIONS.UP:
				obj = GameObject.Find("Blocks/HANDLE" + (row - 1) + "/Monster" + column);
				break;
			case DIRECTIONS.DOWN:
				obj = GameObject.Find("Blocks/HANDLE" + (row + 1) + "/Monster" + column);
				break;
			case DIRECTIONS.TOPLEFT:
				obj = GameObject.Find("Blocks/HANDLE" + (row - 1) + "/Monster" + (column - 1));
				break;
			case DIRECTIONS.BOTTOMLEFT:
				obj = GameObject.Find("Blocks/HANDLE" + (row + 1) + "/Monster" + (column - 1));
				break;
			case DIRECTIONS.TOPRIGHT:
				obj = GameObject.Find("Blocks/HANDLE" + (row - 1) + "/Monster" + (column + 1));
				break;
			case DIRECTIONS.BOTTOMRIGHT:
				obj = GameObject.Find("Blocks/HANDLE" + (row + 1) + "/Monster" + (column + 1));
				break;
		}
		
		if ( obj ) {
			mb = obj.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
		} 
		
		return mb;
	}

	
	public override void OnFinish() {
        ((TextMesh)GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh))).text = "Ball: " + "Normal";
        // Removes this component only; unlike the base, no new ball is spawned.
        Destroy(this);
    }
} // end class
