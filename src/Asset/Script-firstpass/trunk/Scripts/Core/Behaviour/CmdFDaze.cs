/*
 * Declares nothing beyond its base, so CmdBehavBase handles every step.
 */
using UnityEngine;

public class CmdFDaze : CmdBehavBase
{
}
