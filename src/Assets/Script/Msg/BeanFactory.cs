/*
 * Caches one action handler per key. Start seeds a few keys with shared manager objects, and
 * GetAction falls back to ActionMap for any other key, creating a handler by reflection and
 * caching it.
 */
using System;
using System.Collections.Generic;

public class BeanFactory
{

    static private Dictionary<string, BaseAction> beanMap;

    public static void Start()
    {
        beanMap = new Dictionary<string, BaseAction>();
        beanMap["s"] = ShopMgr.i;
        beanMap["b"] = BagMgr.i;
        beanMap["u"] = ParkMgr.i;
        beanMap["sp"] = SportMgr.i;
        beanMap["phb"] = CPhbDataMgr.i;
    }

    public static void LogoutGC()
    {
        beanMap = null;
    }

    /// <summary>
    /// Start must run first; after LogoutGC the map is null and this call throws until Start runs
    /// again.
    /// </summary>
    public static BaseAction GetAction(string actType)
    {
        BaseAction _action = null;
        if (beanMap.ContainsKey(actType))
        {
            _action = beanMap[actType];
        }
        else
        {

            ActionMap actionMap = ActionMap.GetInstance();
            Type acttype = actionMap.GetType(actType);
            if (acttype != null)
            {
                // The mapped type needs a public parameterless constructor and must derive from
                // BaseAction, or this line throws.
                _action = (BaseAction)Activator.CreateInstance(acttype);
                beanMap.Add(actType, _action);
            }
        }

        return _action;
    }
}
