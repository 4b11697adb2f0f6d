/*
 * Tracks ShitData per user in a static two-level dictionary, keyed by user id and then by UUID,
 * and spawns Shit items in the scene from it. InitShitData loads a user's "std" rows and spawns
 * the current room's set once the game has been entered. UpdData stores rows and spawns each newly
 * accepted one at once. CreateAllShit spawns everything stored for the room being viewed.
 * RemoveShit only forgets the data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShitManager
{
    private static Dictionary<string, Dictionary<string, ShitData>> shitDataDict =
                                   new Dictionary<string, Dictionary<string, ShitData>>();

    public static void InitShitData(JSONObject respData)
    {
        string userId = respData.GetSend<string>("u");
        ArrayList dataList = respData.GetRecd<ArrayList>("std");
        // Null rows are skipped, and "px" and "pz" are parsed to ints. Rows whose UUID is already
        // stored are dropped by NewShitData.
        foreach (Hashtable table in dataList)
        {
            if (table == null)
            { continue; }
            string uid = (string)table["uuid"];
            int posX = CommonUtils.ParseInt((string)table["px"]);
            int posZ = CommonUtils.ParseInt((string)table["pz"]);
            NewShitData(userId, uid, posX, posZ);
        }
        // Spawning happens only after entering the game and for a user that ChkNowUserId accepts;
        // otherwise the data waits for OnYard or CreateAllShit.
        if (Global.i.isEnterGame && GameUtils.ChkNowUserId(userId))
        {
            CreateAllShit();
        }
    }

    public static void UpdData(JSONObject respData)
    {
        string userId = respData.GetSend<string>("u");
        ArrayList dataList = respData.GetRecd<ArrayList>("std");
        foreach (Hashtable table in dataList)
        {
            if (table == null)
            { continue; }
            string uid = (string)table["uuid"];
            int posX = CommonUtils.ParseInt((string)table["px"]);
            int posZ = CommonUtils.ParseInt((string)table["pz"]);
            CreateShit(userId, uid, posX, posZ);
        }
    }

    /// <summary>
    /// Returns null when the UUID is already stored, so no second object is spawned for it.
    /// </summary>
    public static Shit CreateShit(string userId, string uid, int posX, int posZ)
    {
        ShitData shitData = NewShitData(userId, uid, posX, posZ);
        if (shitData == null)
        {
            return null;
        }
        Shit shit = CreateShitNoData(posX, posZ);
        shit.dustData = shitData;
        return shit;
    }

    /// <summary>
    /// Gets item "50100001" from ItemManager and places it under DropTier at local (posX, 0.1,
    /// posZ).
    /// </summary>
    public static Shit CreateShitNoData(int posX, int posZ)
    {
        Shit shit = ItemManager.GetNewItem<Shit>("50100001");
        Vector3 pos = new Vector3(posX, 0.1f, posZ);

        shit.transform.parent = ItemManager.DropTier;
        shit.transform.localPosition = pos;

        // With gravity off and the body kinematic, the item stays where it was placed instead of
        // falling or being pushed.
        shit.transform.rigidbody.useGravity = false;
        shit.transform.rigidbody.isKinematic = true;
        return shit;
    }

    public static void UpdBB()
    {
        SendGetMsg(DataFactory.MyUserId, "4");
    }

    /// <summary>
    /// Sends under "sh" with the user id as "u", and only when ChkNowUserId accepts that id.
    /// </summary>
    public static void SendGetMsg(string userId, string cmd)
    {
        if (GameUtils.ChkNowUserId(userId))
        {
            GameUtils.SendMsg("sh", cmd,
                    "u", userId);
        }
    }

    //データ追加
    private static void AddShitData(ShitData shitData)
    {
        // An empty UUID is not stored. NewShitData still returns the record, so CreateShit spawns
        // it without tracking it.
        if (CommonUtils.IsEmpty(shitData.UUID))
        { return; }
        if (!shitDataDict.ContainsKey(shitData.UserId))
        {
            shitDataDict[shitData.UserId] = new Dictionary<string, ShitData>();
        }
        if (shitDataDict[shitData.UserId].ContainsKey(shitData.UUID))
        {
            return;
        }
        shitDataDict[shitData.UserId][shitData.UUID] = shitData;
    }

    public static void OnYard()
    {
        CreateAllShit();
    }

    //全員作成
    public static void CreateAllShit()
    {
        // Uses the player's own id in their own room, and the visited user's id otherwise.
        CreateAllShit(Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId);
    }

    //作成
    private static void CreateAllShit(string key)
    {
        if (!shitDataDict.ContainsKey(key))
        { return; }
        Dictionary<string, ShitData> dictionary = shitDataDict[key];
        // Every call spawns one new object per stored entry and links it to that entry through
        // dustData.
        foreach (ShitData sd in dictionary.Values)
        {
            Shit s = CreateShitNoData(sd.PosX, sd.PosZ);
            s.dustData = sd;
        }
    }

    /// <summary>
    /// Unknown user ids or UUIDs are ignored, and an emptied inner dictionary is left in place.
    /// </summary>
    public static void RemoveShit(ShitData shitData)
    {
        if (!shitDataDict.ContainsKey(shitData.UserId))
        { return; }
        if (!shitDataDict[shitData.UserId].ContainsKey(shitData.UUID))
        { return; }
        shitDataDict[shitData.UserId].Remove(shitData.UUID);
    }

    public static ShitData NewShitData(string userId, string uid, int posX, int posZ)
    {
        ShitData shitData = new ShitData();
        shitData.UUID = uid;
        shitData.UserId = userId;
        shitData.PosX = posX;
        shitData.PosZ = posZ;
        // The duplicate check runs before AddShitData, so a known UUID yields null instead of a
        // record.
        if (shitDataDict.ContainsKey(userId)
            && shitDataDict[userId].ContainsKey(shitData.UUID))
        {
            return null;
        }
        AddShitData(shitData);
        return shitData;
    }
}
