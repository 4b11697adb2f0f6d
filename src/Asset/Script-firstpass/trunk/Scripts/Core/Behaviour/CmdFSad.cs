/*
 * Declares no members, so all of its behaviour comes from CmdBehavBase.
 */
using UnityEngine;

public class CmdFSad : CmdBehavBase
{
}
