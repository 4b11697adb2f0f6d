/*
 * Adds nothing of its own, so CmdBehavBase handles every step.
 */
using UnityEngine;

public class CmdHeadRight : CmdBehavBase
{
}
