/*
 * Holds per-object settings for a tip: its direction, text, pick and parent flags.
 */
using UnityEngine;

public class MsgRecvr : MonoBehaviour
{
    public Dir tipDir;
    public string tipTxt;
    public bool isPick;
    public bool isParent;
}
