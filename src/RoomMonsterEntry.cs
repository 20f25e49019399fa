/*
 * Pairs a monster definition with the x and y position where a room places it.
 */
using UnityEngine;

public class RoomMonsterEntry {

    public int x;
    public int y;
    public Monster monster;

    public RoomMonsterEntry(Monster monster, int x, int y)
    {
        this.monster = monster;
        this.x = x;
        this.y = y;
    }
}
