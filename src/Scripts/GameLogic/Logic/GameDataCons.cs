/*
 * Holds static battle tuning values shared across the game and a plain record of a pet's stats,
 * buff, lifetime and skin; nothing here computes them.
 */
using UnityEngine;
using System.Security.Cryptography;

public class ServerBattleDataCons
{

    public const int infinite = 9999;

    public static float damageRandomMin;			//伤害的实际值上下浮动范围
    public static float damageRandomMax;			//伤害的实际值上下浮动范围

    /// <summary>
    /// Zero means no parry counter bonus unless code assigns another value.
    /// </summary>
    public static int parry_StrikeBack_increase = 0;			//格挡反击伤害加成
}

public class Pet
{

    public string id;
    public string name;
    public int duration;
    public BuffTable buffID;
    public int hp;
    public int type;
    public string skin;
    public int Strength;
    public int Agile;
    public int Stamina;
    public float StrengthPer;
    public float AgilePer;
    public float StaminaPer;
}
