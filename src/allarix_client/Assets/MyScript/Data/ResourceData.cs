/// <summary>
/// 资源数据
/// </summary>
public class ResourceData
{
	
    /// <summary>
    /// Name of the resource.
    /// </summary>
    public string name;             //资源名
    public string key;
    public ResourceModule type;     //模块类型
    public string URL;              //资源URL
    public int version;             //资源版本
    public int priority;            //资源优先级

    /// <summary>
    /// Orders by descending priority, so passing it to a sort puts higher-priority entries first.
    /// For priorities 5 and 2 it returns -1, so 5 sorts ahead of 2; equal priorities give 0, and
    /// their relative order is left to the sort.
    /// </summary>
    public static int Compare(ResourceData comX, ResourceData comY)
    {
        if (comX.priority > comY.priority)
        {
            return -1;
        }
        else if (comX.priority == comY.priority)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Builds the lookup key by adding a folder prefix chosen by type. For example, skillIcon with
    /// id "101" gives "battle/Textures/skill/101", while paint and paintTexture use the id
    /// unchanged.
    /// </summary>
    public static string GetResourceKey(string id, ResourceType type)
    {
        string path = string.Empty;
        switch (type)
        {
            case ResourceType.icon:
                path = "icon/" + id;
                break;
            case ResourceType.Prefab:
                path = "Prefab/" + id;
                break;
            case ResourceType.paint:
                path = id;
                break;
			case ResourceType.paintTexture:
				path = id;
				break;
            case ResourceType.Textures:
                path = "battle/Textures/" + id;
                break;
            case ResourceType.skillIcon:
                path = "battle/Textures/skill/" + id;
                break;
            case ResourceType.skillName:
                path = "battle/Textures/skillName/" + id;
                break;
            case ResourceType.damageState:
                path = "battle/Textures/damageState/" + id;
                break;
            case ResourceType.damageNumber:
                path = "battle/Textures/damageNumber/" + id;
                break;
            case ResourceType.buffIcon:
                path = "battle/Textures/buff/" + id;
                break;
            case ResourceType.particle:
                path = "battle/Particle/" + id;
                break;
            case ResourceType.level:
                path = "level/" + id;
                break;
            default:
                // Any type not listed falls back to the enum member's name as the folder,
                // returning at once instead of leaving the switch.
                return type.ToString() + "/" + id;
        }
        return path;
    }

    /// <summary>
    /// Concatenates rwPath, URL, "_" and version with no separator between rwPath and URL. URL
    /// "a/b" with version 3 yields rwPath + "a/b_3".
    /// </summary>
    public string GetNativePath(){
		return (Native.i.rwPath + URL + "_" + version);
	}
}
