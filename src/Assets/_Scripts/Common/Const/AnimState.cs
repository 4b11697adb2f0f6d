/*
 * Joins an object name and a behaviour name as name[behaviour], rebuilt on every read, e.g. "dog"
 * and "run" give "dog[run]".
 */
using UnityEngine;

public class AnimState
{
    public string ObjectName;
    public string behaviourName;

    public AnimState(string objectName, string behaviourName)
    {
        this.ObjectName = objectName;
        this.behaviourName = behaviourName;
    }

    public string ObjectAnimName
    {
        get
        {
            return ObjectName + "[" + behaviourName + "]";
        }
    }


}
