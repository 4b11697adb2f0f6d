/*
 * Holds one auction mail: read state, auction state, id, the related auction item and a time; Log
 * prints the two states at error level.
 */
using UnityEngine;

public class AuctionEmailData{
    public int nReadState;
    public int nAuctionState;
    public int nEmailId;
    public AuctionHouseItemData data;
    public System.DateTime time;

    public AuctionEmailData()
    {
    }

    public void Log()
    {
        Debug.LogError("nReadState == " + nReadState.ToString() + " nAuctionState === " + nAuctionState.ToString());
    }
}
