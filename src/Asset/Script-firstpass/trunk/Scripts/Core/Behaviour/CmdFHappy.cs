/*
 * Adds no members; every step is inherited unchanged from CmdBehavBase.
 */
using UnityEngine;

public class CmdFHappy : CmdBehavBase
{
}
