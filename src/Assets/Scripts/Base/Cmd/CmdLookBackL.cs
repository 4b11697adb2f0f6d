using UnityEngine;

/// <summary>
/// 向左回头
/// </summary>
public class CmdLookBackL : CmdBehavBase
{
}
