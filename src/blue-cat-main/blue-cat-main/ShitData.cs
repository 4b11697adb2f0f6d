/*
 * Holds one record that ShitManager tracks: its UUID, the owning user id, and integer X and Z
 * positions.
 */
using UnityEngine;

public class ShitData : BaseData
{
    string uid;
    string userId;
    int posX;
    int posZ;

    public ShitData()
    {
    }

    public string UUID
    {
        get { return uid; }
        set { uid = value; }
    }

    public string UserId
    {
        get { return userId; }
        set { userId = value; }
    }

    public int PosX
    {
        get { return posX; }
        set { posX = value; }
    }

    public int PosZ
    {
        get { return posZ; }
        set { posZ = value; }
    }
}
