/*
 * Config row from NActivityMgr.xml: id, '_'-split item ids, prop.
 */
using UnityEngine;
using System;

public class NewActivityItem
{
    public int id;
    public String[] items;
    public int prop;
}
