/// <summary>
/// 启动进度：资源下载、配置解析、登录都完成后领养（或直接）进入加载场景；
/// 资源引用、界面、房屋都建好后进入游戏。每完成一步加载条前进一格（共 8 格）。
/// </summary>
public class Checker {
	private static Checker _i;

	public static Checker i {
		get {
			if (_i == null) {
				_i = new Checker();
			}
			return _i;
		}
	}

	/// <summary>
	/// Each flag turns true on its first report. adopting and entered make sure AdoptDog and
	/// EnterScene are each called only once.
	/// </summary>
	private bool loadOk, parseOk, loginOk, adopting, adoptOk;
	private bool refOk, uiOk, houseOk, entered;

	public void LoadOk() {
		loadOk = Step(loadOk);
		ChkAdopt();
	}

	public void ParseOk() {
		parseOk = Step(parseOk);
		ChkAdopt();
	}

	public void LoginOk() {
		loginOk = Step(loginOk);
		ChkAdopt();
	}

	// 资源、配置、登录都好了才处理领养
	private void ChkAdopt() {
		if (loadOk && parseOk && loginOk && !adopting) {
			adopting = true;
			Global.i.AdoptDog();
		}
	}

	public void AdoptOk() {
		if (adoptOk) {
			return;
		}
		// Step(false) always advances the bar here; the early return above keeps it to one step.
		adoptOk = Step(false);
		Global.i.LoadScene();
	}

	public void RefOk() {
		refOk = Step(refOk);
		ChkEnter();
	}

	public void UiOk() {
		uiOk = Step(uiOk);
		ChkEnter();
	}

	public void HouseOk() {
		houseOk = Step(houseOk);
		ChkEnter();
	}

	private void ChkEnter() {
		if (refOk && uiOk && houseOk && !entered) {
			entered = true;
			Global.i.EnterScene();
		}
	}

	// 第一次完成时加载条前进
	private bool Step(bool done) {
		// A repeated report returns true without moving the bar, so each flag moves the bar at
		// most once.
		if (!done && LoadUi.i != null) {
			LoadUi.i.GoFaster();
		}
		return true;
	}

	public static void LogoutGC() {
		// Dropping the instance resets every flag, so the next login goes through all the steps
		// again.
		_i = null;
	}
}
