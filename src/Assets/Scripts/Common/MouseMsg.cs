/*
 * Routes a FingerBegin on one object to a named method on a target object through SendMessage. The
 * static initializer attaches or reuses the component and stores the target, method name and
 * optional argument.
 */
using UnityEngine;

public class MouseMsg : MonoBehaviour
{
	/// <summary>
	/// 目标对象.
	/// </summary>
	public Transform target;
	public object param;
	/// <summary>
	/// 目标对象函数.
	/// </summary>
	public string functionName = "OnBtnClick";

	/// <summary>
	/// 初始化脚本.
	/// </summary>
	public static void InitMouseMsg(Transform tf,Transform target,string funcName){
		InitMouseMsg (tf, target, funcName, null);
	}

	public static void InitMouseMsg(Transform tf,Transform target,string funcName, object param){
		if(tf == null){
			return;
		}

		// Reusing an existing component means repeated calls overwrite the earlier target, name
		// and param instead of adding a second handler.
		var mouseMsg = tf.gameObject.GetComponent<MouseMsg>();

		if(mouseMsg == null){
			mouseMsg = tf.gameObject.AddComponent<MouseMsg>();
		}

		mouseMsg.target = target;
		mouseMsg.functionName = funcName;
		mouseMsg.param = param;
	}

	/// <summary>
	/// Does nothing without a target or with an empty name. DontRequireReceiver means a target
	/// lacking the method raises no error.
	/// </summary>
	void FingerBegin(FingerTouch touch){
		if(target != null && !string.IsNullOrEmpty(functionName)){
			// With no param, this object's own transform is sent as the argument, so the receiver
			// can tell which object was touched.
			if (param == null) {
				target.SendMessage(functionName, transform, SendMessageOptions.DontRequireReceiver);
			} else {
				target.SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
