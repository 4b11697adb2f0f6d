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
				foreach (Type t in new[] { typeof(UserUi), typeof(FixUi), typeof(IconViewMng), typeof(BrodcastUI) }) Player.Child(g, t.Name, t);
				// the camera button's screens: the capture bar, then the photo taken
				Buttons(Player.Child(g, "ScreenShot", typeof(ScreenShot)), "OnCapture", "OnCancel");
				Buttons(Player.Child(g, "ScreenShotShow", typeof(ScreenShotShow)), "OnClose", "OnShare", "OnSave");
			});
			Level("House", g =>
			{
				var h = g.AddComponent<House>();
				foreach (Transform w in new[] { h.wall, h.m_firstWall, h.m_secondWall }) w.renderer.sharedMaterials = new[] { new Material(h.paintMat), new Material(h.paintMat) };
				foreach (Transform c in new[] { h.m_firstCamera, h.m_secondCamera, h.yardCam }) Player.Camera(c.gameObject);
				h.roomCam = h.m_firstCamera;
				// the floors: the dogs' walking scope in a room is taken from their size
				foreach (Transform f in new[] { h.m_firstFloor, h.m_secondFloor }) f.localScale = new Vector3(200, 1, 160);
			});
			Level("Empty");
			Level("RobotUI", g => g.AddComponent<CareRobotMgr>().m_robotUI = g.AddComponent<CareRobotUI>());
			// the other levels the game loads: its windows and places
			Level("Shop", typeof(ShopUi));
			Level("CatShopUI", g =>
			{
				// the tabs, the type list, the twenty goods cells and the detail panel with its buttons
				var s = g.AddComponent<CatShopUI>();
				Buttons(g, s.tfShop.gameObject, "ClickShop");
				Buttons(g, s.tfBag.gameObject, "ClickBag");
				for (int k = 0; k < 15; k++) Buttons(g, Player.Child(s.t_typesLVParent.gameObject, "type" + k, typeof(TypeItemAttr)), "ClickGoodsType");
				for (int k = 0; k <= CONST.Pg.ItemMax; k++)
				{
					var cell = Buttons(g, Player.Child(s.t_goodsLVParent.gameObject, "goods" + k, typeof(GoodsItemAttr)), "ClickGoodsItem");
					cell.GetComponent<GoodsItemAttr>().yxProgress = Player.Child(cell, "yxProgress", typeof(YxProgress)).GetComponent<YxProgress>();
				}
				s.detail = Player.Child(g, "detail", typeof(ItemDetailUI)).GetComponent<ItemDetailUI>();
				Buttons(s.detail.gameObject, s.detail.btnBuy.gameObject, "ClickFunc");
				Buttons(s.detail.gameObject, s.detail.btnClose.gameObject, "ClickFunc");
			});
			Level("TaskUI", typeof(TaskUI));
			Level("Friend", typeof(Friend));
			Level("CatPark", typeof(Park));
			Level("Sport", typeof(Sport), typeof(SportInUi), typeof(SportOutUi));
			Level("CatchFresbee", typeof(FresbeeMgr));
			Level("BigStomachDog", typeof(BigStomachDog));
			Level("PaintUi", typeof(PaintUi));
			Level("NPaintUI", typeof(NPaintUI));
			Level("SelfInfo", g =>
			{
				// each edit row a box of its own holding its background and its text input; the buttons; the dog card the list copies
				var s = g.AddComponent<SelfInfo>();
				foreach (Component c in new Component[] { s.portChange, s.btnMale, s.btnFemale }) c.transform.parent = Player.Child(g, c.name + "Box").transform;
				foreach (var (bg, t) in new (Component, TextMesh)[] { (s.bgSign, s.txtChSign), (s.bgNick, s.txtChNick), (s.bgName, s.txtChName), (s.bgYY, s.txtYY), (s.bgMM, s.txtMM), (s.bgDD, s.txtDD), (s.bgXingZuo, s.txtChXingZuo), (s.bgAdr, s.txtChAdr) })
				{
					var box = Player.Child(g, t.name + "Box", typeof(YxInput));
					box.GetComponent<YxInput>().label = t;
					bg.transform.parent = t.transform.parent = box.transform;
				}
				foreach (Component c in new Component[] { s.modifyOrSave, s.back, s.portChange }) Buttons(g, c.gameObject, "OnClick" + char.ToUpper(c.name[0]) + c.name.Substring(1));
				Buttons(g, s.btnMale.gameObject, "OnClickMale");
				Buttons(g, s.btnFemale.gameObject, "OnClickFemale");
				s.m_item = Player.Child(g, "item", typeof(CatItem), typeof(UIDragCamera)).GetComponent<CatItem>();
				Player.Child(s.m_item.gameObject, "txtName", typeof(TextMesh));
				Player.Child(s.m_item.gameObject, "dogPort", typeof(UITexture));
				Player.Child(s.m_item.gameObject, "dogSex", typeof(UITexture));
				s.parentTransform.gameObject.AddComponent<UITable>();
			});
			Level("OptUI", typeof(OptUI));
			Level("CatInfo", g =>
			{
				// the buttons the window shows and hides with their parents, and the name field: its background and text under an input
				var c = g.AddComponent<CatInfo>();
				foreach (Component b in new Component[] { c.btnMale, c.btnFemale, c.btnSend, c.btnTakeCare }) b.transform.parent = Player.Child(g, b.name + "Box").transform;
				var input = Player.Child(g, "InputName", typeof(YxInput));
				c.InputNameText.transform.parent = c.InputNameBackground.transform.parent = input.transform;
				input.GetComponent<YxInput>().label = c.InputNameText;
			});
			Level("Achieve", typeof(Achieve));
			Level("Activity", typeof(ActivityUI));
			Level("NActivity", g =>
			{
				// the wheel's nine cells and its buttons
				var a = g.AddComponent<NActivity>();
				a.itemArray = new NActivityItem[9];
				for (int k = 0; k < 9; k++) a.itemArray[k] = Player.Child(g, "item" + k, typeof(NActivityItem)).GetComponent<NActivityItem>();
				NguiButtons(g);
			});
			Level("TimelimitActivity", typeof(TimelimitActivityUI));
			Level("ChildrenActivity", typeof(ChildrenActivityUI));
			Level("LotteryUI", typeof(LotteryPanelCtrl));
			Level("LvMsg", typeof(LeaveMsgUI));
			Level("storage", g =>
			{
				// the claim tab's code field and its OK button
				var s = g.AddComponent<StorageUI>();
				s.lyInput = Player.Child(g, "lyInput", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				s.lyInput.label = s.lyInput.GetComponent<TextMesh>();
				Buttons(g, "OnClickLYOK");
				Buttons(g, s.close.gameObject, "OnClickButtons");
			});
			Level("Family", g =>
			{
				// the family's home page and its donation window
				g.AddComponent<FamilyUI>();
				var m = Player.Child(g, "FMainPageUI", typeof(FMainPageUI)).GetComponent<FMainPageUI>();
				var j = Player.Child(g, "FJuanXianUI", typeof(FJuanXianUI)).GetComponent<FJuanXianUI>();
				m.t_FJuanXianUI = j.transform;
				j.yx_input = Player.Child(j.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				j.yx_input.label = j.yx_input.GetComponent<TextMesh>();
				foreach (Transform b in new[] { m.btn_fjuanxian, m.btn_fexit, m.btn_flvmsgpage }) Buttons(m.gameObject, b.gameObject, "Clickbuttons");
				foreach (Transform b in new[] { j.btn_ok, j.btn_cancel, j.btn_close }) Buttons(j.gameObject, b.gameObject, "Clickbuttons");
			});
			Level("CreateFamily", g =>
			{
				// the family home page: the list with its search field and buttons, and the create window
				g.AddComponent<FamilyHomePageUI>();
				var h = Player.Child(g, "HomePageUI", typeof(HomePageUI)).GetComponent<HomePageUI>();
				var c = Player.Child(g, "CreateFamilyUI", typeof(CreateFamilyUI)).GetComponent<CreateFamilyUI>();
				h.t_CreateFamilyUI = c.transform;
				h.t_listView.gameObject.AddComponent<UIGrid>();
				foreach (Type t in new[] { typeof(HFamilyItem), typeof(UIDragCamera), typeof(UIButtonMessage) }) h.prefab.AddComponent(t);
				h.prefab.GetComponent<UIButtonMessage>().functionName = "ClickItem";
				foreach (Transform b in new[] { h.t_create, h.t_join, h.t_search }) Buttons(h.gameObject, b.gameObject, "ClickButtons");
				Buttons(c.gameObject, c.t_createButton.gameObject, "CreateFamily");
				h.yx_search = Player.Child(h.gameObject, "search", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				c.yx_inputName = Player.Child(c.gameObject, "name", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				h.yx_search.label = h.yx_search.GetComponent<TextMesh>();
				c.yx_inputName.label = c.yx_inputName.GetComponent<TextMesh>();
			});
			Level("MarketUI", g =>
			{
				var m = g.AddComponent<MarketUI>();
				List(m.m_listViewChild, m.m_listItemPrefab, typeof(MarketListItemAttr));
				var row = m.m_listItemPrefab.GetComponent<MarketListItemAttr>();
				row.m_spLines = new[] { row.m_spBg, row.m_spBg, row.m_spBg, row.m_spBg };
				Row(m.m_getMoreItemPrefab, typeof(GetMoreItemAttr));
				NguiButtons(g);
			});
			Level("MarketDetailUI", typeof(MarketDetailUI));
			Level("MarketAuctionUI", g =>
			{
				var m = g.AddComponent<MarketAuctionUI>();
				m.m_bagUI = Player.Child(g, "bag", typeof(MarketBagUI)).GetComponent<MarketBagUI>();
				m.m_bagUI.m_addUI = Player.Child(g, "add", typeof(MarketAddUI)).GetComponent<MarketAddUI>();
				var add = m.m_bagUI.m_addUI;
				add.m_input = Player.Child(add.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				add.m_inputDes = Player.Child(add.gameObject, "des", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				List(m.m_bagUI.m_listViewChild, m.m_bagUI.m_marketItemPrefab, typeof(MarketItemAttr));
				Row(m.m_bagUI.m_dogCardPrefab, typeof(DogCardAttr));
				for (int k = 0; k < m.m_bagUI.m_tabs.Length; k++)
				{
					m.m_bagUI.m_tabs[k] = Player.Child(m.m_bagUI.gameObject, "tab" + k, typeof(TabItemAttr), typeof(UIButtonMessage)).GetComponent<TabItemAttr>();
					m.m_bagUI.m_tabs[k].GetComponent<UIButtonMessage>().target = m.m_bagUI.gameObject;
					m.m_bagUI.m_tabs[k].GetComponent<UIButtonMessage>().functionName = "OnBtnClick";
				}
				NguiButtons(g);
			});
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

		/// <summary>A list the scene laid out: its grid and table, and the prefab of its rows.</summary>
		static void List(Transform list, GameObject prefab, Type row)
		{
			list.gameObject.AddComponent<UIGrid>();
			list.gameObject.AddComponent<UITable>();
			Row(prefab, row);
		}
		/// <summary>A row prefab: its script, and its buttons, the row itself one of them.</summary>
		static void Row(GameObject prefab, Type row)
		{
			prefab.AddComponent(row);
			var m = prefab.AddComponent<UIButtonMessage>();
			m.target = prefab;
			m.functionName = "OnBtnClick";
			NguiButtons(prefab);
		}

		/// <summary>The NGUI buttons of the game's scripts under root (their GameObject fields m_btn*, m_tab*, m_g*): each with the
		/// sprite and label children the code looks up, sending OnBtnClick to its script as the scene wired it.</summary>
		internal static void NguiButtons(GameObject root)
		{
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!f.Name.StartsWith("m_btn") && !f.Name.StartsWith("m_tab") && !f.Name.StartsWith("m_g")) continue;
					var gs = f.GetValue(b) as GameObject[] ?? (f.GetValue(b) is GameObject one ? new[] { one } : null);
					for (int k = 0; gs != null && k < gs.Length; k++)
					{
						GameObject go = gs[k] = gs[k] ?? Player.Child(b.gameObject, f.Name + k);
						if (go.GetComponents(typeof(UIButtonMessage)).Length > 0) continue;
						Player.Child(go, "Sprite", typeof(UISprite));
						Player.Child(go, "Label", typeof(TextMesh));
						var m = go.AddComponent<UIButtonMessage>();
						m.target = b.gameObject;
						m.functionName = "OnBtnClick";
					}
				}
		}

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

		/// <summary>A button that calls the handler on target, as the scene's UIButtonMessage does.</summary>
		internal static GameObject Buttons(GameObject target, GameObject button, string handler)
		{
			var m = button.AddComponent<UIButtonMessage>();
			m.target = target;
			m.functionName = handler;
			return button;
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
