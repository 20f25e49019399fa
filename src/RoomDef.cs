/*
 * Room name plus the monsters placed in it, filled by ReadRoom.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomDef {

    public string name;
    public int cleared;
    public List<RoomMonsterEntry> monsters = new List<RoomMonsterEntry>();
}
