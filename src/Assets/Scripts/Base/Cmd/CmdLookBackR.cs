using UnityEngine;

/// <summary>
/// 向右回头
/// </summary>
public class CmdLookBackR : CmdBehavBase
{
}
