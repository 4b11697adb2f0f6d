/*
 * Declares no members; inherits all of its behaviour from CmdBehavBase.
 */
using UnityEngine;

public class CmdHeadLeft : CmdBehavBase
{
}
