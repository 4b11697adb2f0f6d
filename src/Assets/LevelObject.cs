/*
 * Holds loaded asset bundles in a dictionary keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 已下载的场景资源包（按下载地址），Store 加载、卸载
/// </summary>
public class LevelObject
{
    public Dictionary<string, AssetBundle> assetBundle = new Dictionary<string, AssetBundle>();
}
