/*
 * Showing the button starts a 5-second countdown in Update, and the button hides itself when the
 * countdown runs out. SetItem only stores the item.
 */
using UnityEngine;

// 金字塔上的膜拜按钮: 点击金字塔时显示, 5秒后自动隐藏
public class Worship : MonoBehaviour {
	private BagItem item;
	private float timer;

	public void SetItem(BagItem bagItem) {
		item = bagItem;
	}

	public void ShowBtnWorship() {
		gameObject.SetActive(true);
		timer = 5f;
	}

	public void Update() {
		if (timer <= 0) {
			return;
		}
		timer -= Time.deltaTime;
		if (timer <= 0) {
			gameObject.SetActive(false);
		}
	}
}
