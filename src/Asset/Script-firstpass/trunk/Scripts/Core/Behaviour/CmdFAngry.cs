/*
 * Command with no members of its own; CmdBehavBase supplies all of its behaviour.
 */
using UnityEngine;

public class CmdFAngry : CmdBehavBase
{
}
