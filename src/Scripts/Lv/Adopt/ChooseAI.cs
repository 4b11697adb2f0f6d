/*
 * While the dog is current, it plays a random entry of Constants.CHOOSE_AI and then, after the
 * first clip's length, the part after the colon. The next pick comes 2 to 4 seconds after the
 * first clip ends. Leaving current resets the timers and plays stand.
 */
using UnityEngine;

// 领养选狗: 当前展示的狗随机表演 Constants.CHOOSE_AI 里的动作("a:b" 播完 a 接着 b), 其它狗站着
public class ChooseAI : MonoBehaviour {
	private static string[] acts = Constants.CHOOSE_AI.Split(',');

	private Animation anim;
	private bool isCurrent;
	private float nextTime;
	private string queued;
	private float queueTime;

	public bool IsCurrent {
		get {return isCurrent;}
		set {
			isCurrent = value;
			nextTime = 0;
			queued = null;
			if (!value) {
				Play("stand");
			}
		}
	}

	public void Update() {
		if (!isCurrent) {
			return;
		}
		if (queued != null && Time.time >= queueTime) {
			Play(queued);
			queued = null;
		}
		if (Time.time < nextTime) {
			return;
		}
		string[] parts = acts[Random.Range(0, acts.Length)].Split(':');
		float len = Play(parts[0]);
		queued = parts.Length > 1 ? parts[1] : null;
		queueTime = Time.time + len;
		nextTime = Time.time + len + Random.Range(2f, 4f);
	}

	// 返回片段长度
	private float Play(string clip) {
		if (anim == null) {
			anim = GameUtils.FindAnim(transform);
		}
		if (anim == null || anim[clip] == null) {
			// A missing clip or Animation returns 0, so the next pick comes after only the random
			// pause.
			return 0;
		}
		anim.CrossFade(clip);
		return anim[clip].length;
	}
}
