/*
 * Empty subclass: CmdBehavBase supplies all of this command's behaviour.
 */
using UnityEngine;

public class CmdFMouth : CmdBehavBase
{
}
