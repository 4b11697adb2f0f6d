// What each level holds when the game loads it. Scenes are not here: a level is a game object named after it carrying
// that level's real scripts, with what the scene wired into their fields that code relies on (the rest are the
// stand-in's placeholders).
using System;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	static class Levels
	{
		static int count;

		internal static void Register(Player p)
		{
			count = 0;
			// the dog model's own scripts
			Host.Prefabs["characters/BorderCollie/BorderCollie1"] = g => { g.AddComponent<CursorHit>(); g.AddComponent<AiAnim>(); };
			Host.RegisterLevel("Load", count++, p.BuildFirstScene);
			Level("LoginUi", g =>
			{
				var l = g.AddComponent<LoginUi>();
				l.idStr = l.pwStr = l.emailStr = l.pw1Str = l.pw2Str = l.nickStr = "";
			});
			Level("Adopt", g => g.AddComponent<Adopt>().currHouse = Player.Child(g, "AdoptHouse", typeof(AdoptHouse)).GetComponent<AdoptHouse>());
			Level("ConfirmUi", g =>
			{
				var c = g.AddComponent<ConfirmUi>();
				c.gameO_input.AddComponent<YxInput>().label = c.txt_input;
				Buttons(g, "OnBuy", "OnClose", "OnBoy", "OnGirl");
			});
			Level("ResRef", typeof(ResRef));
			Level("Ui", g =>
			{
				// the menu's four buttons: feed, dress, paint, shop
				g.AddComponent<RMenuUi>().picMenus = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
				foreach (Type t in new[] { typeof(UserUi), typeof(FixUi), typeof(IconViewMng) }) g.AddComponent(t);
			});
			Level("House", g =>
			{
				var h = g.AddComponent<House>();
				foreach (Transform w in new[] { h.wall, h.m_firstWall, h.m_secondWall }) w.renderer.sharedMaterials = new[] { new Material(h.paintMat), new Material(h.paintMat) };
				foreach (Transform c in new[] { h.m_firstCamera, h.m_secondCamera, h.yardCam }) Player.Camera(c.gameObject);
				h.roomCam = h.m_firstCamera;
			});
			Level("Empty");
			Level("RobotUI", typeof(CareRobotUI));
			// the other levels the game loads: its windows and places
			Level("Shop", typeof(ShopUi));
			Level("CatShopUI", typeof(CatShopUI));
			Level("TaskUI", typeof(TaskUI));
			Level("Friend", typeof(Friend));
			Level("CatPark", typeof(Park));
			Level("Sport", typeof(Sport), typeof(SportInUi), typeof(SportOutUi));
			Level("CatchFresbee", typeof(FresbeeMgr));
			Level("BigStomachDog", typeof(BigStomachDog));
			Level("PaintUi", typeof(PaintUi));
			Level("NPaintUI", typeof(NPaintUI));
			Level("SelfInfo", typeof(SelfInfo));
			Level("CatInfo", typeof(CatInfo));
			Level("Achieve", typeof(Achieve));
			Level("Activity", typeof(ActivityUI));
			Level("NActivity", typeof(NActivity));
			Level("TimelimitActivity", typeof(TimelimitActivityUI));
			Level("ChildrenActivity", typeof(ChildrenActivityUI));
			Level("LotteryUI", typeof(LotteryPanelCtrl));
			Level("LvMsg", typeof(LeaveMsgUI));
			Level("storage", typeof(StorageUI));
			Level("Family", typeof(FamilyUI));
			Level("CreateFamily", typeof(CreateFamilyUI));
			Level("MarketUI", typeof(MarketUI));
			Level("MarketDetailUI", typeof(MarketDetailUI));
			Level("MarketAuctionUI", typeof(MarketAuctionUI));
			Level("AuctionStreet", typeof(AuctionStreetScene));
			Level("AuctionStreetUI", typeof(AuctionStreetUI));
			Level("AuctionHouse", typeof(AuctionHouseScene));
			Level("AuctionHouseUI", typeof(AuctionHouseUI));
			Level("AuctionMarketUI", typeof(AuctionMarketUI));
			Level("AuctionMarketDetailUI", typeof(AuctionMarketDetailUI));
			Level("AuctionEmailUI", typeof(AuctionEmailUI));
			Level("BattleBeforeUI", typeof(BattleBeforeUI));
			Level("BattleBag", typeof(BattleBagUI));
			Level("Pvp", typeof(PvpScene), typeof(PvpUI));
			Level("Tower", typeof(TowerScene));
			Level(BaseUI.AD_UI, typeof(AdUi));
			Level(BaseUI.BABY_UI, typeof(BabyUI));
			Level(BaseUI.CENTER_UI, typeof(CenterUI));
			Level(BaseUI.GG_UI, typeof(GGUI));
			Level(BaseUI.GIFT_UI, typeof(GiftUI));
			Level(BaseUI.ICON_DATA_VIEW_UI, typeof(IconDataViewUI));
			Level(BaseUI.ICON_VIEW_TIER, typeof(IconViewMng));
			Level(BaseUI.INTER_UI, typeof(InterUI));
			Level(BaseUI.NEWS_UI, typeof(NewsUI));
			Level(BaseUI.PHB_UI, typeof(CPhbUI));
			Level(BaseUI.RWD_UI, typeof(RwdUI));
			Level(BaseUI.SETTLE_UI, typeof(SettleUi));
			Level(BaseUI.TASK_COM_UI, typeof(TaskComUI));
			Level(BaseUI.NEW_MSG_UI, typeof(NewMsgUI));
		}

		static void Level(string name, params Type[] scripts) => Level(name, g => { foreach (var t in scripts) g.AddComponent(t); });
		/// <summary>A level: its object is built inactive and woken, as a scene's are, once wired.</summary>
		static void Level(string name, Action<GameObject> build) => Host.RegisterLevel(name, count++, () =>
		{
			var g = new GameObject(name);
			g.SetActive(false);
			build(g);
			Art(g);
			g.SetActive(true);
		});

		/// <summary>NGUI buttons, children of the window named after the handler of the window's script that each calls.</summary>
		internal static void Buttons(GameObject window, params string[] handlers)
		{
			foreach (string h in handlers)
			{
				var m = Player.Child(window, h, typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
				m.target = window;
				m.functionName = h;
			}
		}

		/// <summary>The scripts' lists of art (textures, materials) the scene filled, left empty by the stand-in: ten blank ones
		/// each (code indexes them by dog type, 1 to 10, and by frame).</summary>
		internal static void Art(GameObject root)
		{
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						Type e = f.FieldType.GetElementType();
						if (e == null || !(typeof(Texture).IsAssignableFrom(e) || e == typeof(Material)) || !(f.GetValue(b) is Array a) || a.Length > 0) continue;
						a = Array.CreateInstance(e, 10);
						for (int k = 0; k < 10; k++) a.SetValue(e == typeof(Material) ? new Material(Shader.Find("Diffuse")) : (object)new Texture2D(1, 1), k);
						f.SetValue(b, a);
					}
		}
	}
}
