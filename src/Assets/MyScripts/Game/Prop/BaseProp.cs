/*
 * Base for a prop held by one dog. Affect and PostAffect set isPass and return true; the other
 * hooks only log. Log reads dog and data fields, so both must be set before any hook runs.
 */
using UnityEngine;
/// <summary>
/// 道具
/// </summary>
public class BaseProp : MonoBehaviour {
	public PropData data;
	public SportDog dog;
	public bool isPass;
	public bool isRdm;

	public virtual bool PerAffect() {
		return false;
	}
	public virtual bool Affect() {
		Log("Affect", "");
		isPass = true;
		return true;
	}
	public virtual bool PostAffect() {
		Log("PostAffect", "");
		isPass = true;
		return true;
	}
	public virtual void ClickMe() {
		Log("ClickMe", "");
	}
	public virtual void ClickBg() {
		Log("ClickBg", "");
	}
	protected void Log(string func, object log) {
		string s = "[BaseProp.{0}] name: {1}, dogH: {2}, {3}";
		s = string.Format(s, func, dog.log, dog.currH, data.log, log);
		Debug.Log(s);
	}
}
