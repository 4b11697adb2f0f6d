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
		static readonly Func<Type, bool> wired = Host.PlaceholderFields;
		// where the house's yard lies
		static readonly Vector3 yard = new Vector3(0, 0, -1150);

		internal static void Register(Player p)
		{
			count = 0;
			// the project's gravity: what is dropped, thrown or headed lands within the room (coins about the dog, a headed ball
			// past 80 from the dog, Ball.Update)
			Physics.gravity = new Vector3(0, -98.1f, 0);
			// the dog model: its own scripts, its animation and a kinematic body on its root (what hits its parts hits the dog), and
			// the boxes a finger touches, one a part (at the dog's layer, in the model's own size: about 40 long and 30 high, facing
			// +z; the whole body's box is on only while bathing)
			Host.Prefabs["characters/BorderCollie/BorderCollie1"] = g =>
			{
				g.AddComponent<CursorHit>(); g.AddComponent<AiAnim>(); g.AddComponent<Animation>(); g.AddComponent<Rigidbody>().isKinematic = true;
				foreach (var (part, at, size) in new (string, Vector3, Vector3)[] { (PartConstants.PATH_HEAD, new Vector3(0, 26, 16), new Vector3(14, 14, 14)),
					(PartConstants.PATH_FUBU, new Vector3(0, 14, 0), new Vector3(14, 12, 22)), (PartConstants.PATH_ASS, new Vector3(0, 18, -15), new Vector3(14, 12, 8)),
					(PartConstants.PATH_TAIL, new Vector3(0, 24, -22), new Vector3(6, 8, 6)), (PartConstants.PATH_LHAND, new Vector3(5, 4, 14), new Vector3(6, 8, 6)),
					(PartConstants.PATH_RHAND, new Vector3(-5, 4, 14), new Vector3(6, 8, 6)), (PartConstants.PATH_LLEG, new Vector3(5, 4, -12), new Vector3(6, 8, 6)),
					(PartConstants.PATH_RLEG, new Vector3(-5, 4, -12), new Vector3(6, 8, 6)), (PartConstants.PATH_BODY, new Vector3(0, 16, 0), new Vector3(18, 32, 44)) })
				{
					var box = g.transform.Find(part).gameObject.AddComponent<BoxCollider>();
					// (the head's bone is at the head, which turns about it)
					if (part == PartConstants.PATH_HEAD) box.transform.parent.localPosition = at;
					box.center = part == PartConstants.PATH_HEAD ? Vector3.zero : at;
					box.size = size;
					box.gameObject.layer = Constants.LAYER_DOG;
				}
			};
			// a dog that has walked its path to the end goes on to its command's next step (the behaviour's next, else the
			// command's autoNext, as the data says)
			AIFollow.reachedEndOfPath = dog => DataFactory.GetData<CmdData>(dog.name).Now.PlayNext();
			// the money furniture's icon: a flat coin sign 24 across standing on the furniture and facing the room, which a finger taps
			// (what it drops falls before it); its hourglass and its digits
			Host.Prefabs["other/find_coin"] = g => { var box = g.AddComponent<BoxCollider>(); box.center = new Vector3(0, 12, 0); box.size = new Vector3(24, 24, 1); };
			Host.Prefabs["other/shalou"] = g => g.AddComponent<Shalou>();
			Host.Prefabs["other/NumberGO"] = g => g.AddComponent<NumberGO>();
			// the balloon's model carries its script, and its round body 12 across that a finger touches
			Host.Prefabs[GameUtils.GetResPathById("20710001")] = g => { g.AddComponent<Balloon>(); g.AddComponent<SphereCollider>().radius = 6; };
			// the ball's model: a ball 16 across (its centre 8 from the head it touches, Ball.AddForce)
			Host.Prefabs[GameUtils.GetResPathById("20100000")] = g => g.AddComponent<SphereCollider>().radius = 8;
			// the bowls' models: a bowl 20 across and 6 high, which falls to the floor where it is put down; the foods' ones (the
			// mini-game's foods come in them too) with their food and pod parts
			foreach (string bowl in new[] { "30110000", "30140000", "30210000" })
				Host.Prefabs[GameUtils.GetResPathById(bowl)] = g =>
				{
					if (bowl != "30210000") { Player.Child(g, "food", typeof(MeshRenderer)); Player.Child(g, "pod", typeof(MeshRenderer)); }
					g.AddComponent<BoxCollider>().size = new Vector3(20, 6, 20);
				};
			// the poop's model: a heap 12 across and 6 high lying on the floor, over the floor where a finger touches it
			Host.Prefabs[GameUtils.GetResPathById("50100001")] = g => { var box = g.AddComponent<BoxCollider>(); box.center = new Vector3(0, 3, 0); box.size = new Vector3(12, 6, 12); };
			// the models of the coin, the experience orbs and a dropped thing: their box bounces off the floor where they land (with
			// a third of its speed, so that they stay about where they fell), and they land again
			foreach (string drop in new[] { "50110000", "50200001", "50200002", "50200003", "50200004", "50500000" })
				Host.Prefabs[GameUtils.GetResPathById(drop)] = g => g.AddComponent<BoxCollider>().material = new PhysicMaterial { bounciness = 0.3f };
			// the picture frame's model: its frame's material and the photo's, which the photo put in it goes on (PaintMgr.GetImgBack)
			Host.Prefabs["ItemRes/paint/40d00001"] = g => (g.GetComponent<Renderer>() ?? g.AddComponent<MeshRenderer>()).sharedMaterials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
			// the firework's model holds the box that a finger taps twice to light it, and stands in the yard aside from where the dog
			// comes in, which is where it is set down (it is made where its model stands, HeadImgManager.LoadModelEnd)
			Host.Prefabs[GameUtils.GetResPathById("20510002")] = g => { g.AddComponent<BoxCollider>(); g.transform.position = yard + new Vector3(-100, 0, -100); };
			// the chair's model: a low seat 30 across and 10 high on the floor, which a finger taps and drags (its coin icon, 24 high,
			// stands out over it)
			Host.Prefabs["ItemRes/paint/40200001"] = g => { var box = g.AddComponent<BoxCollider>(); box.center = new Vector3(0, 5, 0); box.size = new Vector3(30, 10, 30); };
			// the game machines' models: a cabinet 40 wide, 60 high and 30 deep standing in the yard, which a finger taps to play
			foreach (string machine in new[] { "41210001", "41210002" })
				Host.Prefabs["ItemRes/paint/" + machine] = g => { var box = g.AddComponent<BoxCollider>(); box.center = new Vector3(0, 30, 0); box.size = new Vector3(40, 60, 30); };
			// items and dogs get their scripts from code (ItemFactory, DogMgr), so nothing wires their fields: their targets stay unset
			Host.PlaceholderFields = t => wired(t) && !typeof(ItemBase).IsAssignableFrom(t) && !typeof(BaseDogScript).IsAssignableFrom(t);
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
				foreach (Type t in new[] { typeof(UserUi), typeof(FixUi), typeof(IconViewMng), typeof(BrodcastUI), typeof(InfoUi) }) Player.Child(g, t.Name, t);
				// the camera button's screens: the capture bar, then the photo taken
				Buttons(Player.Child(g, "ScreenShot", typeof(ScreenShot)), "OnCapture", "OnCancel");
				Buttons(Player.Child(g, "ScreenShotShow", typeof(ScreenShotShow)), "OnClose", "OnShare", "OnSave");
				// a picture frame's photo, seen full size
				Player.Child(g, "PicViewUi", typeof(PicViewUi));
				// the tutorial's guide: the dark frame around what to touch (its four sides) and the four arrows
				Player.Child(g, "GuideUI", typeof(GuideUI));
				var guid = Player.Child(g, "TaskGuidUi").AddComponent<TaskGuidUi>();
				guid.child_frame = new Transform[4];
				guid.Arrows = new Transform[4];
				for (int k = 0; k < 4; k++)
				{
					guid.child_frame[k] = Player.Child(guid.gameObject, "frame" + k).transform;
					guid.Arrows[k] = Player.Child(guid.gameObject, "arrow" + k).transform;
				}
			});
			Level("House", g =>
			{
				var h = g.AddComponent<House>();
				foreach (Transform w in new[] { h.wall, h.m_firstWall, h.m_secondWall }) w.renderer.sharedMaterials = new[] { new Material(h.paintMat), new Material(h.paintMat) };
				foreach (Transform c in new[] { h.m_firstCamera, h.m_secondCamera, h.yardCam }) Player.Camera(c.gameObject);
				h.roomCam = h.m_firstCamera;
				// what is placed goes under the placed furniture's parent, a tier under the scene's PaintTier, which takes the taps on the
				// furniture (the game items' among them) but not on what stands on the furniture (a money furniture's icon, Global.TfMouseGo)
				h.paintTier = PaintTier.i.transform.Find("paint");
				// the room cameras look into the room from before its front, low and nearly level: the whole floor the dogs walk (its
				// front, z 0, just over the screen's bottom) and the pictures on the back wall are in view, so the dog and what is
				// dropped or put down there are where a finger reaches them; a game of headers puts the dog on the floor at the
				// screen's lower left (Ball.DoubleClick), and the points a called dog comes to (120 before the camera, 220 in the
				// guide) are in the dogs' walking scope
				foreach (Transform c in new[] { h.m_firstCamera, h.m_secondCamera }) { c.localPosition = new Vector3(0, 80, 100); c.localEulerAngles = new Vector3(15, 180, 0); }
				// the yard lies before its furniture's places (29 by 11 of 32 from x 464 and z -1500 on, PaintMgr), its front 70 past it
				// (the dogs' walking scope); its camera stands back from the front as well, looking in nearly level (its view holds the
				// sky, the clouds, the balloons up at 70 and the far tree): what is set down in the yard, a firework or a game machine,
				// is before it for a finger's taps, and the point a called dog comes to (120 before the camera) is inside the front
				h.yard.position = yard;
				h.yardCam.position = yard + new Vector3(0, 80, 180);
				h.yardCam.localEulerAngles = new Vector3(10, 180, 0);
				// the floors: the dogs' walking scope in a room, and how far aside the view goes, is taken from their size: as wide as
				// the furniture's places (29 of 32 from x 464 on, PaintMgr), wider than the view, which goes along to what is placed
				// (PaintMgr.Camera2Tar), and as deep as the room up to its back wall (z -280); a finger drags the room's view on them
				// and the yard's ground
				foreach (Transform f in new[] { h.m_firstFloor, h.m_secondFloor }) { f.localScale = new Vector3(960, 1, 560); f.gameObject.AddComponent<BoxCollider>(); f.gameObject.layer = Constants.LAYER_FLOOR; }
				// (each floor with its storey, the yard's ground with the yard: gone with them when the player leaves; the yard's
				// ground as wide, and as deep as the yard up to its front and 20 past it, so that what is dropped and held at the
				// front (GameUtils.GetValidPos) lands on it)
				(h.m_firstFloor.parent, h.m_secondFloor.parent, h.ground.parent) = (h.m_downStairs, h.m_upStairs, h.yard);
				h.ground.position = yard + new Vector3(0, 0, -200);
				h.ground.localScale = new Vector3(960, 1, 580);
				h.ground.gameObject.AddComponent<BoxCollider>();
				h.ground.gameObject.layer = Constants.LAYER_GROUND;
				// the rainbow tree at the far end of the yard (farther than the UI camera looks), kept with the house under Global
				// but not under it (what is under the house is the house's to tap), with a collider for its taps; its info panel,
				// its control panel with the water, shake and three shake-level buttons, its two fruits and the leaf that falls
				// when it is shaken; beside it, not under it (the tree turns on all it holds), the start-picking question and the
				// tip, which the code shows and hides itself. The buttons carry colliders before the tree, where a finger presses
				// them: the control panel's and the fruits' through the tree's MouseGo scripts, the info panel's, the question's
				// and the tip's (on the UI's layer) through the yard camera's NGUI events
				var tree = Player.Child(Global.i.gameObject, "RainbowTree", typeof(MeshRenderer), typeof(BoxCollider));
				tree.SetActive(false);
				tree.transform.position = h.yard.position + new Vector3(-400, 0, -1200);
				tree.GetComponent<BoxCollider>().size = new Vector3(200, 400, 10);
				var events = h.yardCam.gameObject.AddComponent<UICamera>();
				(events.eventReceiverMask, events.rangeDistance) = (1 << 5, 3000);
				// (the parts first: they start before the tree, which hides them)
				GameObject Btn(Component ui, string name, float x, float y)
				{
					var b = Player.Child(ui.gameObject, name, typeof(UISprite));
					Player.Child(b, "Background", typeof(UISlicedSprite));
					b.transform.localPosition = new Vector3(x, y, 30);
					b.AddComponent<BoxCollider>().size = new Vector3(80, 80, 4);
					return b;
				}
				void UiButtons(Component ui, float x, params string[] handlers)
				{
					for (int k = 0; k < handlers.Length; k++) Buttons(ui.gameObject, Btn(ui, handlers[k], x, 150 - 100 * k), handlers[k]).layer = 5;
				}
				var info = Player.Child(tree, "TreeInfoUI", typeof(TreeInfoUI)).GetComponent<TreeInfoUI>();
				info.m_progressCtrl = Player.Child(info.gameObject, "progress", typeof(ProgressCtrl)).GetComponent<ProgressCtrl>();
				UiButtons(info, 200, "OnClickShakeByBones", "OnClickDuihuanBtn", "OnClickTitle");
				var ctrl = Player.Child(tree, "TreeCtrlUI", typeof(TreeCtrlUI)).GetComponent<TreeCtrlUI>();
				ctrl.m_btnWater = Btn(ctrl, "water", 0, 150).transform;
				ctrl.m_btnShakeTree = Btn(ctrl, "shake", 0, 50).transform;
				ctrl.m_btnPrimaryShake = Btn(ctrl, "primary", -200, 150).GetComponent<UISprite>();
				ctrl.m_btnMiddleShake = Btn(ctrl, "middle", -200, 50).GetComponent<UISprite>();
				ctrl.m_btnAdvancedShake = Btn(ctrl, "advanced", -200, -50).GetComponent<UISprite>();
				var fruit = Player.Child(tree, "FruitCtrl", typeof(FruitCtrl)).GetComponent<FruitCtrl>();
				fruit.m_fruit = Btn(fruit, "fruit", -50, -50).transform;
				fruit.m_goldFruit = Btn(fruit, "goldFruit", 50, -50).transform;
				var pick = Player.Child(Global.i.gameObject, "DlgUI", typeof(DlgUI)).GetComponent<DlgUI>();
				var tip = Player.Child(Global.i.gameObject, "TreeTip", typeof(LotteryTipUI)).GetComponent<LotteryTipUI>();
				foreach (Component c in new Component[] { pick, tip }) c.transform.position = tree.transform.position + new Vector3(0, 0, 100);
				UiButtons(pick, 0, "OnClickOK", "OnClickCancel");
				UiButtons(tip, 0, "OnClickClose");
				foreach (Component c in new Component[] { info, ctrl, fruit }) c.transform.localPosition = Vector3.zero;
				var tm = tree.AddComponent<TreeMgr>();
				(tm.m_treeInfoUI, tm.m_treeCtrlUI, tm.m_fruitCtrl, tm.m_startPickTip, tm.m_tipUI) = (info, ctrl, fruit, pick, tip);
				tm.m_shakingGet = Player.Child(tree, "leaf", typeof(MeshRenderer));
				Art(tree);
				tree.SetActive(true);
			});
			Level("Empty");
			Level("RobotUI", g => g.AddComponent<CareRobotMgr>().m_robotUI = g.AddComponent<CareRobotUI>());
			// the other levels the game loads: its windows and places
			Level("Shop", g =>
			{
				// the old shop: its six kinds' tabs, and each kind's sub tabs (as many as the shop's data has), each with its lit twin
				var s = g.AddComponent<ShopUi>();
				GUITexture[] Tabs(string name, int n) => Array.ConvertAll(new int[n], k => Player.Child(g, name, typeof(GUITexture)).GetComponent<GUITexture>());
				(s.types, s.typeOns) = (Tabs("type", 6), Tabs("typeOn", 6));
				(s.feedSubs, s.feedSubOns, s.dressSubs, s.dressSubOns) = (Tabs("sub", 9), Tabs("subOn", 9), Tabs("sub", 8), Tabs("subOn", 8));
				(s.paintSubs, s.paintSubOns, s.yardSubs, s.yardSubOns) = (Tabs("sub", 14), Tabs("subOn", 14), Tabs("sub", 3), Tabs("subOn", 3));
				(s.houseSubs, s.houseSubOns, s.boneSubs, s.boneSubOns) = (Tabs("sub", 9), Tabs("subOn", 9), Tabs("sub", 2), Tabs("subOn", 2));
			});
			Level("CatShopUI", g =>
			{
				// the tabs, the type list, the twenty goods cells and the detail panel with its buttons
				var s = g.AddComponent<CatShopUI>();
				// its NGUI camera draws and touches only the UI's layer, not the scene's objects; it stands aside of the scene and shows
				// the goods cells, pixel for pixel, in two rows of ten along the screen's bottom, where a finger presses and drags them
				Camera cam = s.cursorCamera.camera;
				(cam.cullingMask, cam.isOrthoGraphic, cam.orthographicSize) = (1 << 5, true, 320);
				cam.transform.position = new Vector3(10000, 0, 0);
				s.t_goodsLVParent.position = cam.transform.position + new Vector3(60 - 480, 50 - 320, 100);
				Buttons(g, s.tfShop.gameObject, "ClickShop");
				Buttons(g, s.tfBag.gameObject, "ClickBag");
				// the bag's back button: a back (sell) button on each cell, and back again sells what was picked
				Buttons(g, s.tfBtnBack.gameObject, "OnClickBack");
				// the page's close button, at the panel's top right beside the goods cells, where a finger presses it
				var close = Buttons(g, Player.Child(g, "OnClickClose"), "OnClickClose");
				(close.transform.position, close.layer) = (cam.transform.position + new Vector3(450, -125, 100), 5);
				close.AddComponent<BoxCollider>().size = new Vector3(40, 40, 4);
				for (int k = 0; k < 15; k++) Buttons(g, Player.Child(s.t_typesLVParent.gameObject, "type" + k, typeof(TypeItemAttr)), "ClickGoodsType");
				for (int k = 0; k <= CONST.Pg.ItemMax; k++)
				{
					var cell = Buttons(g, Player.Child(s.t_goodsLVParent.gameObject, "goods" + k, typeof(GoodsItemAttr)), "ClickGoodsItem");
					(cell.transform.localPosition, cell.layer) = (new Vector3(k % 10 * 90, k / 10 * 90, 0), 5);
					cell.AddComponent<BoxCollider>().size = new Vector3(80, 80, 4);
					cell.GetComponent<GoodsItemAttr>().yxProgress = Player.Child(cell, "yxProgress", typeof(YxProgress)).GetComponent<YxProgress>();
					Buttons(cell, cell.GetComponent<GoodsItemAttr>().btnBack.gameObject, "OnClickItemBack");
					// the finger let go: the cell can be dragged again
					var release = cell.AddComponent<UIButtonMessage>();
					release.trigger = UIButtonMessage.Trigger.OnRelease;
					release.functionName = "OnRelease";
				}
				s.detail = Player.Child(g, "detail", typeof(ItemDetailUI)).GetComponent<ItemDetailUI>();
				Buttons(s.detail.gameObject, s.detail.btnBuy.gameObject, "ClickFunc");
				Buttons(s.detail.gameObject, s.detail.btnClose.gameObject, "ClickFunc");
				Buttons(s.detail.gameObject, s.detail.btnGetBone.gameObject, "ClickFunc");
			});
			Level("TaskUI", g =>
			{
				// the list's row prefab (a row selects its task) and the detail page: its award places and goods, its buttons
				var t = g.AddComponent<TaskUI>();
				foreach (Type c in new[] { typeof(TaskItem), typeof(UIDragCamera) }) t.m_taskItemPrefab.AddComponent(c);
				Buttons(t.m_taskItemPrefab, t.m_taskItemPrefab, "OnSelectItem");
				t.m_taskItemPrefab.SetActive(false);
				var info = t.m_taskInfoUI = Player.Child(g, "TaskInfo").AddComponent<TaskInfo>();
				// the task's texts on its panel
				info.m_txtContent.transform.parent = info.m_parent.transform;
				info.awardsObj = new GameObject[6];
				for (int k = 0; k < 6; k++) info.awardsObj[k] = Player.Child(info.gameObject, "award" + k);
				var goods = Player.Child(info.m_parent, "goods");
				for (int k = 0; k < 6; k++) Player.Child(goods, "good" + k, typeof(UITexture));
				Buttons(info.gameObject, "OnClickBack", "OnClickExit");
				Buttons(g, "OnClickExit");
			});
			Level("Friend", g =>
			{
				// the friends' and the blacklist's strips: six cells each, copied from the first, each cell a picture at the item layer
				var f = g.AddComponent<Friend>();
				foreach (string unit in new[] { "currUnit", "m_blacklistUnit" })
				{
					var u = Player.Child(g, unit, typeof(FrdUnit)).GetComponent<FrdUnit>();
					u.cells = new FrdCell[6];
					u.cells[0] = Player.Child(u.gameObject, "cell", typeof(FrdCell)).GetComponent<FrdCell>();
					u.cells[0].bg.gameObject.layer = Constants.LAYER_ITEM;
					typeof(Friend).GetField(unit).SetValue(f, u);
				}
			});
			Level("CatPark", g =>
			{
				// the street: a unit of three houses with the parts their furniture goes in, the chest the houses show, the
				// neighbour's card and the find bar
				var park = g.AddComponent<Park>();
				Player.Camera(park.cam.gameObject);
				var unit = Player.Child(g, "unit");
				// beauty street: the entry its nine places copy (a picture at the item layer), there when the unit wakes
				var entry = Player.Child(unit, "Player0", typeof(CatUnitRoom));
				entry.layer = Constants.LAYER_ITEM;
				park.currUnit = unit.AddComponent<CatParkUnit>();
				park.currUnit.bPlayer = entry.GetComponent<CatUnitRoom>();
				park.currUnit.rooms = new CatUnitRoom[CatParkUnit.ROOM_CNT];
				for (int k = 0; k < CatParkUnit.ROOM_CNT; k++)
				{
					var room = park.currUnit.rooms[k] = Player.Child(park.currUnit.gameObject, "0", typeof(CatUnitRoom)).GetComponent<CatUnitRoom>();
					foreach (string part in new[] { CatUnitRoom.HOUSE_TOP_PATH, CatUnitRoom.HOUSE_WALL_PATH, CatUnitRoom.HOUSE_WINDOW_PATH, CatUnitRoom.HOUSE_DOOR_PATH, CatUnitRoom.HOUSE_DOOR_ID_PATH, CatUnitRoom.HOUSE_DECORATION_PATH, CatUnitRoom.HOUSE_GRASS_PATH }) Player.Child(room.gameObject, part);
					room.transform.localPosition = new Vector3(190 * (1 - k), 0, 0);
					room.gameObject.layer = Constants.LAYER_ITEM;
				}
				Player.Child(g, "BoxDad", typeof(BoxDad)).GetComponent<BoxDad>().stdBox.gameObject.layer = Constants.LAYER_ITEM;
				Player.Child(g, "NbInfo", typeof(NbInfo));
				Player.Child(g, "ParkUi", typeof(ParkUi));
				// the door to auction street (its sign bobbing over it), at the street's side before the park's camera, which a finger
				// taps (its script makes it four times its size: 40 wide, 60 high)
				var door = Player.Child(g, "TransDoor", typeof(TransDoorSrc), typeof(BoxCollider));
				door.GetComponent<BoxCollider>().size = new Vector3(10, 15, 1);
				door.transform.localPosition = new Vector3(170, -60, 300);
				door.layer = Constants.LAYER_TEMP3;
			});
			Level("Sport", g =>
			{
				// the track's camera and stretch, and its five kinds of props, one in each of the three lanes
				var s = g.AddComponent<Sport>();
				s.currUnit = Player.Child(g, "unit", typeof(SportUnit)).GetComponent<SportUnit>();
				Player.Camera(s.cam.gameObject);
				// the ground before the camera takes the taps that start, jump and speed the player's dog (Sport.MouseDown)
				var ground = s.ground.gameObject.AddComponent<BoxCollider>();
				(ground.center, ground.size) = (new Vector3(0, 0, 300), new Vector3(4000, 4000, 1));
				s.ground.gameObject.layer = Constants.LAYER_DRAG;
				PropGroup G(Type t) => Player.Child(g, t.Name, typeof(PropGroup)).GetComponent<PropGroup>();
				foreach (var (pg, t) in new (PropGroup, Type)[] { (s.bananaG = G(typeof(BananaProp)), typeof(BananaProp)), (s.eLineG = G(typeof(ELineProp)), typeof(ELineProp)),
					(s.hurdleG = G(typeof(HurdleProp)), typeof(HurdleProp)), (s.sLineG = G(typeof(SLineProp)), typeof(SLineProp)), (s.speedG = G(typeof(SpeedProp)), typeof(SpeedProp)) })
				{
					pg.props = new BaseProp[3];
					for (int k = 0; k < 3; k++)
					{
						var prop = Player.Child(pg.gameObject, "prop" + k, t, typeof(MeshRenderer));
						prop.renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
						pg.props[k] = (BaseProp)prop.GetComponent(t);
					}
				}
				// each window on its own object, where its GUI elements find it
				Player.Child(g, "SportInUi", typeof(SportInUi));
				Player.Child(g, "SportOutUi", typeof(SportOutUi));
			});
			// the two mini-games' windows, under Global as the game is (kept through the memory clean-up's level load) but not
			// under the game, whose taps are the game's, in place of the last game's: the rules
			// with start, cancel and get-bones, and the game's bar with the bone button, the bone that falls on the stake, and
			// the screen that takes the presses
			// (each game's camera is the main camera, which the games' runners are placed by)
			(SmallGameReady, SmallGameIng) SmallGame(GameObject g)
			{
				if (SmallGameIng.i != null) UnityEngine.Object.Destroy(SmallGameIng.i.transform.parent.gameObject);
				var ui = Player.Child(Global.i.gameObject, g.name + "UI");
				var ready = Player.Child(ui, "SmallGameReady", typeof(SmallGameReady)).GetComponent<SmallGameReady>();
				Buttons(ready.gameObject, "OnClickStart", "OnClickCancle", "OnClickGetBones");
				ready.m_getBone.transform.parent = ready.transform.Find("OnClickGetBones");
				var ing = Player.Child(ui, "SmallGameIng", typeof(SmallGameIng)).GetComponent<SmallGameIng>();
				ing.clickQuick = Player.Child(Player.Child(ing.gameObject, "quick"), "clickQuick", typeof(UISprite)).GetComponent<UISprite>();
				ing.btnInputBone = Player.Child(ing.gameObject, "btnInputBone");
				Buttons(ing.gameObject, ing.btnInputBone, "InputBone");
				var screen = Player.Child(ing.gameObject, "screen");
				foreach (var (fn, on) in new[] { ("onClickBegin", UIButtonMessage.Trigger.OnPress), ("OnReleaseBegin", UIButtonMessage.Trigger.OnRelease) })
				{
					var m = screen.AddComponent<UIButtonMessage>();
					(m.target, m.functionName, m.trigger) = (ing.gameObject, fn, on);
				}
				ing.boneFlowDown = Player.Child(ing.gameObject, "bone", typeof(BoneFlowDown)).GetComponent<BoneFlowDown>();
				(ing.boneFlowDown.receiver, ing.boneFlowDown.functionName, ing.boneFlowDown.destination, ing.boneFlowDown.a) = (ing.gameObject, "BoneInputed", new Vector3(0, -100, 0), 2000);
				return (ready, ing);
			}
			Level("CatchFresbee", g =>
			{
				var f = g.AddComponent<FresbeeMgr>();
				Player.Camera(f.m_camera.gameObject).tag = "MainCamera";
				(f.m_gameDiscUI, f.m_gameCtrlUI) = SmallGame(g);
			});
			Level("BigStomachDog", g =>
			{
				var b = g.AddComponent<BigStomachDog>();
				Player.Camera(b.m_camera.gameObject).tag = "MainCamera";
				(b.m_gameDiscUI, b.m_gameCtrlUI) = SmallGame(g);
			});
			Level("PaintUi", typeof(PaintUi));
			Level("NPaintUI", g =>
			{
				// the arrows that move the piece picked
				var n = g.AddComponent<NPaintUI>();
				foreach (GameObject b in new[] { n.up, n.down, n.left, n.right }) Buttons(g, b, "OnClickFunc");
			});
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
				// the info and achievements tabs' buttons and the close button; the achievements' grid and the row prefab
				Buttons(g, s.uiSpriteInfo.gameObject, "OnClickInfo");
				Buttons(g, s.uiSpriteAchieve.gameObject, "OnClickAchieve");
				Buttons(g, "OnClickClose");
				s.trans_grid.gameObject.AddComponent<UIGrid>();
				s.gameO_item.AddComponent<UIDragCamera>();
				s.gameO_item.AddComponent<AchieveArrItem>();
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
				// the window's buttons, each calling its handler
				foreach (var (b, h) in new (Component, string)[] { (c.btnModifyOrSave, "OnClickModifyOrSave"), (c.btnBack, "OnClickBack"), (c.btnMale, "OnClickMale"),
					(c.btnFemale, "OnClickFemale"), (c.btnSend, "OnClickSend"), (c.btnTakeCare, "OnClickTakeCare"), (c.btnSelf, "OnClickSelfInfo"), (c.btnFriend, "OnClickFriendInfo"),
					(c.btnVisitFather, "OnClickVisitFather"), (c.btnVisitMother, "OnClickVisitMother"), (c.btnVisitBanLv, "OnClickVisitBanLv") }) Buttons(g, b.gameObject, h);
				Buttons(g, "OnClickClose");
				// the guard button, the servants' tab and its list: the row the list copies (its background; visit, revolt and free)
				Buttons(g, c.setGuardCatBtn.gameObject, "OnClickSetGuard");
				Buttons(g, c.tfBtnXiaodi.gameObject, "OnClickXiaodi");
				c.tfXiaodiParent.gameObject.AddComponent<UIGrid>();
				var row = Player.Child(g, "itemXiaodi", typeof(CatInfoItemXiaodi), typeof(UIDragCamera));
				c.m_itemXiaodi = row.GetComponent<CatInfoItemXiaodi>();
				Player.Child(row, "bg", typeof(UISlicedSprite));
				foreach (var (b, h) in new[] { ("visit", "OnClickVisit"), ("fangkang", "OnClickFangKang"), ("shifang", "OnClickShiFang") }) Buttons(row, Player.Child(row, b), h);
				// the friends' tab: its list and the row the list copies (its background; visit and end the friendship)
				c.parentTransform.gameObject.AddComponent<UIGrid>();
				row = Player.Child(g, "itemFriend", typeof(CatInfoItem), typeof(UIDragCamera));
				c.m_item = row.GetComponent<CatInfoItem>();
				Player.Child(row, "bg", typeof(UISlicedSprite));
				foreach (var (b, h) in new[] { ("visit", "OnClickVisit"), ("over", "OnClickOver") }) Buttons(row, Player.Child(row, b), h);
			});
			Level("Achieve", typeof(Achieve));
			Level("Activity", g =>
			{
				// the sign-in and recharge pages: each its list of award rows (a prefab: its awards and its receive button) and
				// its title; the tabs and buttons
				var a = g.AddComponent<ActivityUI>();
				a.m_item_parent = new Transform[2];
				a.m_top_notice = new GameObject[2];
				a.m_activityItemPrefab = new GameObject[2];
				var prefabs = Player.Child(g, "prefabs");
				prefabs.SetActive(false);
				for (int k = 0; k < 2; k++)
				{
					a.m_item_parent[k] = Player.Child(g, "items" + k).transform;
					a.m_top_notice[k] = Player.Child(g, "notice" + k);
					var row = a.m_activityItemPrefab[k] = Player.Child(prefabs, "row" + k);
					var receive = Buttons(g, Player.Child(row, "Btn_receive", typeof(BoxCollider)), "OnReceiveAward");
					Player.Child(receive, "lbl_receive", typeof(TextMesh), typeof(MeshRenderer)).renderer.materials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
					Player.Child(receive, "Background", typeof(UISprite));
					var award = Player.Child(row, "award");
					Player.Child(award, "lbl_num", typeof(TextMesh));
					Player.Child(award, "icon", typeof(UITexture));
					if (k == 0) { var r = row.AddComponent<ActivityItemUI>(); r.m_btn_receive = receive; r.m_awardPrefab = award; r.m_awardParent = row.transform; }
					else { var r = row.AddComponent<ActivityRechargeItemUI>(); r.m_btn_receive = receive; r.m_awardPrefab = award; r.m_awardParent = row.transform; }
				}
				NguiButtons(g);
				a.m_btn_register.AddComponent<BoxCollider>();
			});
			Level("NActivity", g =>
			{
				// the wheel's nine cells and its buttons
				var a = g.AddComponent<NActivity>();
				a.itemArray = new NActivityItem[9];
				for (int k = 0; k < 9; k++) a.itemArray[k] = Player.Child(g, "item" + k, typeof(NActivityItem)).GetComponent<NActivityItem>();
				NguiButtons(g);
			});
			Level("TimelimitActivity", g =>
			{
				// the offers' row prefab with its claim button, and the window's buttons
				var t = g.AddComponent<TimelimitActivityUI>();
				Buttons(t.itemPrefab, t.itemPrefab.AddComponent<TimelimitActivityItem>().btnGet, "OnBtnClick");
				Buttons(g, t.btnClose, "OnBtnClick");
				Buttons(g, t.btnRecharge, "OnBtnClick");
			});
			Level("ChildrenActivity", g =>
			{
				// the tabs and buttons (each with its bg), the sign-in page's sixteen days (awards, flag, hat) and their locks
				var c = g.AddComponent<ChildrenActivityUI>();
				foreach (GameObject b in new[] { c.tabHuoDong, c.tabQianDao, c.tabDuiHuan, c.tabJiFen, c.tabClose, c.btnQianDao, c.btnBuQian })
				{
					Player.Child(b, "bg", typeof(UISprite));
					b.AddComponent<BoxCollider>();
					Buttons(g, b, "OnBtnClick");
				}
				var days = Player.Child(c.panelQianDao.gameObject, "items");
				c.locks = new Transform[16];
				for (int k = 1; k <= 16; k++)
				{
					var day = Player.Child(days, "item" + k.ToString("00"));
					var awards = Player.Child(day, "awards", typeof(UITexture));
					Player.Child(awards, "num", typeof(TextMesh));
					Player.Child(day, "flag");
					Player.Child(day, "hat");
					c.locks[k - 1] = Player.Child(c.lockParent.gameObject, "lock" + k).transform;
				}
				// the exchange page's five goods (button, icon, price) and the points page's five buttons; the pop-ups start hidden:
				// the confirm (OK, cancel), the award's (OK) and the points' (Btn_jifen with its bg, cancel, rows of item, candy and bone)
				GameObject[] goods = { c.duihuan1, c.duihuan2, c.duihuan3, c.duihuan4, c.duihuan5 }, points = { c.jifen1, c.jifen2, c.jifen3, c.jifen4, c.jifen5 };
				c.duihuans.parent = c.panelDuiHuan;
				c.duiHuanItems = new GameObject[5];
				c.duihuanMeshes = new TextMesh[5];
				for (int k = 0; k < 5; k++)
				{
					var item = Player.Child(c.duihuans.gameObject, "item" + (k + 1));
					goods[k].transform.parent = item.transform;
					Buttons(g, goods[k], "OnBtnDuiHuan").AddComponent<BoxCollider>();
					c.duiHuanItems[k] = Player.Child(item, "icon", typeof(UITexture));
					c.duihuanMeshes[k] = Player.Child(item, "num", typeof(TextMesh)).GetComponent<TextMesh>();
					points[k].transform.parent = c.panelJiFen;
					Buttons(g, points[k], "OnBtnJiFen").AddComponent<BoxCollider>();
				}
				c.btnJiFen.name = "Btn_jifen";
				Player.Child(c.btnJiFen, "bg", typeof(UISprite));
				c.jifenItems = new Transform[3];
				for (int k = 0; k < 3; k++)
					Player.Child((c.jifenItems[k] = Player.Child(c.jifenTipsPanel.gameObject, "row" + k).transform).gameObject, "num", typeof(TextMesh));
				foreach (GameObject b in new[] { c.tipsOk, c.tipsCancel, c.btnJoyOk, c.btnJiFen, c.btnJiFenCancel })
				{
					b.transform.parent = b == c.btnJoyOk ? c.panelJoy : b == c.tipsOk || b == c.tipsCancel ? c.panelRecharge : c.jifenTipsPanel;
					b.AddComponent<BoxCollider>();
					Buttons(g, b, "OnBtnClick");
				}
				// each page's help button (the points' opens the shop, the exchange's its help over the goods) and the help's close
				c.btnDuiHuanHelp.transform.parent = c.panelDuiHuan;
				c.btnJiFenHelp.transform.parent = c.panelJiFen;
				foreach (GameObject b in new[] { c.btnDuiHuanHelp, c.btnJiFenHelp })
					Buttons(g, b, "OnBtnClick").AddComponent<BoxCollider>();
				Buttons(g, Player.Child(c.panelHelp.gameObject, "OnCloseHelp"), "OnCloseHelp").AddComponent<BoxCollider>();
				foreach (Transform t in new[] { c.panelRecharge, c.panelJoy, c.jifenTipsPanel, c.panelHelp })
					t.gameObject.SetActive(false);
			});
			// the Christmas trees' model: a tree 60 across and 100 high standing on the floor, which a finger taps, and over it the
			// panel of its shake and harvest buttons side by side, 30 across, which a finger taps
			foreach (string tree in new[] { "40430002", "40430003", "40430004" })
				Host.Prefabs["ItemRes/paint/" + tree] = t =>
				{
					var box = t.AddComponent<BoxCollider>();
					box.center = new Vector3(0, 50, 0);
					box.size = new Vector3(60, 100, 60);
					var c = Player.Child(t, "ChristmasUI", typeof(ChristmasTree)).GetComponent<ChristmasTree>();
					c.btnShake.transform.localPosition = new Vector3(-20, 130, 0);
					c.btnGain.transform.localPosition = new Vector3(20, 130, 0);
					foreach (GameObject b in new[] { c.btnShake, c.btnGain })
					{
						b.AddComponent<BoxCollider>().size = new Vector3(30, 30, 4);
						b.SetActive(false);
					}
				};
			Level("LotteryUI", typeof(LotteryPanelCtrl));
			Level("LvMsg", g =>
			{
				var l = g.AddComponent<LeaveMsgUI>();
				l.yx_input = Player.Child(g, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				l.yx_input.label = l.yx_input.GetComponent<TextMesh>();
				Buttons(g, "SendMsg", "Close");
			});
			Level("storage", g =>
			{
				// the claim tab's code field and its OK button
				var s = g.AddComponent<StorageUI>();
				s.lyInput = Player.Child(g, "lyInput", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				s.lyInput.label = s.lyInput.GetComponent<TextMesh>();
				Buttons(g, "OnClickLYOK");
				Buttons(g, s.close.gameObject, "OnClickButtons");
				// the two tabs with their backgrounds, the floor buttons with their sprites, ok; the dog cell the lists copy
				Buttons(g, s.tfBtnStore.gameObject, "OnClickStore");
				Buttons(g, s.tfBtnLingyang.gameObject, "OnClickLingyang");
				foreach (Transform t in new[] { s.tfBtnStore, s.tfBtnLingyang }) Player.Child(t.gameObject, "Background", typeof(UISlicedSprite));
				foreach (Transform t in new[] { s.firstFloor, s.secondFloor, s.ok })
				{
					Buttons(g, t.gameObject, "OnClickButtons");
					Player.Child(t.gameObject, "Sprite", typeof(UISprite));
				}
				foreach (Type t in new[] { typeof(StorageItem), typeof(UIButtonMessage), typeof(UIDragCamera) }) s.prefab.AddComponent(t);
				var cell = s.prefab.GetComponent<StorageItem>();
				foreach (Transform t in new[] { cell.upOrDown, cell.storeDog })
				{
					Buttons(s.prefab, t.gameObject, "OnClickButtons");
					Player.Child(t.gameObject, "Label", typeof(TextMesh));
				}
			});
			Level("Family", g =>
			{
				// the family's home page and its donation window; the background's close button, which destroys what BgClose's target
				// names (the page, as FamilyUI sets it)
				g.AddComponent<FamilyUI>();
				Buttons(g, g.AddComponent<BgClose>().close.gameObject, "Close");
				var m = Player.Child(g, "FMainPageUI", typeof(FMainPageUI)).GetComponent<FMainPageUI>();
				var j = Player.Child(g, "FJuanXianUI", typeof(FJuanXianUI)).GetComponent<FJuanXianUI>();
				m.t_FJuanXianUI = j.transform;
				j.yx_input = Player.Child(j.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				j.yx_input.label = j.yx_input.GetComponent<TextMesh>();
				foreach (Transform b in new[] { m.btn_fjuanxian, m.btn_fexit, m.btn_flvmsgpage, m.btn_fshop, m.btn_fneweventpage, m.btn_fbroadcastpage, m.btn_look, m.btn_fmembermgr, m.btn_fstorage, m.btn_fsheshimgr }) Buttons(m.gameObject, b.gameObject, "Clickbuttons");
				Buttons(m.gameObject, m.btn_lvmsg.gameObject, "LvMsgToFamily");
				Buttons(m.gameObject, m.btn_more.gameObject, "GetMore");
				// the board's rows: the three the page holds under its list (filled, or blank, on each refresh) and the prefab of more
				for (int k = -1; k < 3; k++)
				{
					var row = k < 0 ? m.prefab : Player.Child(m.t_listViewParent.gameObject, "row" + k);
					foreach (Type t in new[] { typeof(FItemEvent), typeof(UIDragCamera), typeof(UIButtonMessage) }) row.AddComponent(t);
					row.GetComponent<UIButtonMessage>().functionName = "ClickItem";
				}
				// the members' page and the member management: four member rows a page, each with its visit button
				foreach (Transform p in new[] { m.t_FMemberLookUI, m.t_FMemberMgrUI, m.t_FStorageUI, m.t_FDeviceMgrUI }) { p.parent = g.transform; p.gameObject.SetActive(false); }
				var look = m.t_FMemberLookUI.gameObject.AddComponent<FMemberLookUI>();
				MemberRows(look.t_itemParent, look.gameObject);
				Buttons(look.gameObject, look.t_lastPage.gameObject, "ShowLastPage");
				Buttons(look.gameObject, look.t_nextPage.gameObject, "ShowNextPage");
				Buttons(look.gameObject, "Close");
				var mm = m.t_FMemberMgrUI.gameObject.AddComponent<FMembermgrUI>();
				MemberRows(mm.t_proitems, mm.gameObject);
				MemberRows(mm.t_otheritems, mm.gameObject);
				// the applications' and the expelling's rows have no post column (an applicant has no post); the invitation's id field
				foreach (FMItemEvent row in mm.t_otheritems.GetComponentsInChildren<FMItemEvent>(true)) row.txt_zhiwei = null;
				(mm.yx_input = Input(mm.gameObject, "input")).label = mm.yx_input.GetComponent<TextMesh>();
				foreach (Transform b in new[] { mm.btn_proTab, mm.btn_applyTab, mm.btn_dropTab, mm.btn_inviteTab }) Buttons(mm.gameObject, b.gameObject, "ClickTabBtn");
				Buttons(mm.gameObject, mm.btn_yellow.gameObject, "YellowBtn");
				Buttons(mm.gameObject, mm.btn_green.gameObject, "GreenBtn");
				Buttons(mm.gameObject, mm.btn_lastPage.gameObject, "ShowLastPage");
				Buttons(mm.gameObject, mm.btn_nextPage.gameObject, "ShowNextPage");
				Buttons(mm.gameObject, "Close");
				// the family storage: my dogs and the stored ones, each row with its put-in / take-out button
				var st = m.t_FStorageUI.gameObject.AddComponent<FStorageUI>();
				foreach (Type t in new[] { typeof(FStorageItemEvent), typeof(UIDragCamera), typeof(UIButtonMessage) }) st.prefab.AddComponent(t);
				Buttons(st.prefab, st.prefab.GetComponent<FStorageItemEvent>().inOrOut.gameObject, "InputGetOut");
				Buttons(st.gameObject, "ClickOk", "Close");
				// the facilities: what each storage or shop level asks a member to have given, a field on each row
				var dv = m.t_FDeviceMgrUI.gameObject.AddComponent<FDeviceMgrUI>();
				dv.prefab.AddComponent<UIDragCamera>();
				var dr = dv.prefab.AddComponent<FDItemEvent>();
				dr.yx_input = Player.Child(dv.prefab, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				dr.yx_input.label = dr.yx_input.GetComponent<TextMesh>();
				foreach (Transform b in new[] { dv.t_tabStorage, dv.t_tabShop }) Buttons(dv.gameObject, b.gameObject, "ClickTabBtn");
				Buttons(dv.gameObject, dv.t_modifyOk.gameObject, "ClickOk");
				Buttons(dv.gameObject, "Close");
				foreach (Transform b in new[] { j.btn_ok, j.btn_cancel, j.btn_close }) Buttons(j.gameObject, b.gameObject, "Clickbuttons");
				// the management menu, its info page and the declaration editor: hidden panels beside the home page, each opened by the button before it
				Buttons(m.gameObject, m.btn_fmgr.gameObject, "Clickbuttons");
				m.t_FamilyMgrUI.parent = m.tfFInfoMgrUI.parent = g.transform;
				m.t_FamilyMgrUI.gameObject.SetActive(false);
				var mg = m.t_FamilyMgrUI.gameObject.AddComponent<FamilyMgrUI>();
				foreach (Transform b in new[] { mg.btn_xuanyan, mg.btn_upgrade, mg.btn_promgr, mg.btn_zhuanrang, mg.btn_dismiss }) Buttons(mg.gameObject, b.gameObject, "ClickButtons");
				Buttons(mg.gameObject, "Close");
				// the management's pages: upgrades, post rights, handing over
				foreach (Transform p in new[] { mg.t_UpGradeUI, mg.t_PostMgrUI, mg.t_AssignUI }) { p.parent = g.transform; p.gameObject.SetActive(false); }
				var up = mg.t_UpGradeUI.gameObject.AddComponent<FUpgradeUI>();
				foreach (Transform b in new[] { up.t_familyTab, up.t_storageTab, up.t_shopTab }) Buttons(up.gameObject, b.gameObject, "ClickTabBtn");
				Buttons(up.gameObject, up.t_ok.gameObject, "UpGrage");
				Buttons(up.gameObject, "Close");
				var pm = mg.t_PostMgrUI.gameObject.AddComponent<FPostMgrUI>();
				// the six posts (100 to 105) on the left, each with its rename button and field; the rights' rows on the right, each a check box
				for (int k = 0; k < 6; k++)
				{
					var row = Buttons(pm.gameObject, Player.Child(pm.t_leftListView.gameObject, "post" + k, typeof(FPLItemEvent)), "ClickLeftItem").GetComponent<FPLItemEvent>();
					Buttons(row.gameObject, row.btn_right.gameObject, "ClickRight");
					row.yx_input = Player.Child(row.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
					row.yx_input.label = row.yx_input.GetComponent<TextMesh>();
				}
				foreach (Type t in new[] { typeof(FPRItemEvent), typeof(UIDragCamera) }) pm.rightPrefab.AddComponent(t);
				pm.rightPrefab.GetComponent<FPRItemEvent>().checkBox.eventReceiver = pm.rightPrefab;
				Buttons(pm.gameObject, "Close");
				var asg = mg.t_AssignUI.gameObject.AddComponent<FamilyAssignUI>();
				asg.yx_input = Player.Child(asg.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				asg.yx_input.label = asg.yx_input.GetComponent<TextMesh>();
				foreach (Transform b in new[] { asg.btn_ok, asg.btn_close }) Buttons(asg.gameObject, b.gameObject, "ClickButton");
				m.tfFInfoMgrUI.gameObject.SetActive(false);
				var fi = m.tfFInfoMgrUI.gameObject.AddComponent<FInfoMgrUI>();
				Buttons(fi.gameObject, "OnModifyXY", "OnModifyGG", "OnModifyFName", "Close");
				fi.tfDelcareUI.gameObject.SetActive(false);
				var d = fi.tfDelcareUI.gameObject.AddComponent<FDelcareUI>();
				d.yx_input = Player.Child(d.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				d.yxInputName = Player.Child(d.gameObject, "inputName", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				d.yx_input.label = d.yx_input.GetComponent<TextMesh>();
				d.yxInputName.label = d.yxInputName.GetComponent<TextMesh>();
				Buttons(d.gameObject, d.btn_ok.gameObject, "ClickBtn");
			});
			Level("CreateFamily", g =>
			{
				// the family home page: the list with its search field and buttons, and the create window
				g.AddComponent<FamilyHomePageUI>();
				var h = Player.Child(g, "HomePageUI", typeof(HomePageUI)).GetComponent<HomePageUI>();
				var c = Player.Child(g, "CreateFamilyUI", typeof(CreateFamilyUI)).GetComponent<CreateFamilyUI>();
				h.t_CreateFamilyUI = c.transform;
				h.bgClose = g.AddComponent<BgClose>();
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
				add.m_input = Input(add.gameObject, "input");
				add.m_inputDes = Input(add.gameObject, "des");
				List(m.m_bagUI.m_listViewChild, m.m_bagUI.m_marketItemPrefab, typeof(MarketItemAttr));
				Row(m.m_bagUI.m_dogCardPrefab, typeof(DogCardAttr));
				Tabs(m.m_bagUI.gameObject, m.m_bagUI.m_tabs);
				NguiButtons(g);
			});
			Level("AuctionStreet", g =>
			{
				// the street's camera, its two stretches and the neighbour's card; the camera stands before the street, looking in
				// nearly level (the stores' numbers rise to its right), and the ground the street runs on, where a finger walks it
				var a = g.AddComponent<AuctionStreetScene>();
				Player.Camera(a.cam.gameObject);
				a.cam.localPosition = new Vector3(0, 60, 350);
				a.cam.localEulerAngles = new Vector3(8, 180, 0);
				var ground = Player.Child(g, "ground", typeof(BoxCollider));
				ground.GetComponent<BoxCollider>().size = new Vector3(4000, 1, 1000);
				ground.layer = Constants.LAYER_DRAG;
				a.unitItem1 = Player.Child(g, "unit1", typeof(ZoneItem)).GetComponent<ZoneItem>();
				a.unitItem2 = Player.Child(g, "unit2", typeof(ZoneItem)).GetComponent<ZoneItem>();
				// the stores along it: two units of three houses 190 apart (the first at its unit's start place, ZoneUnit.SetStart), the
				// unit waking with the street once its houses are set; the first house's card shows as the street starts, or as soon
				// as the street's window is there
				var zu = a.m_ZoneUnit = Player.Child(g, "ZoneUnit").AddComponent<ZoneUnit>();
				for (int k = 0; k < 2 * ZoneUnit.UNIT_ZONE_CNT; k++)
				{
					var h = Player.Child((k < 3 ? zu.Unit1 : zu.Unit2).gameObject, "house" + k, typeof(ZoneHouse), typeof(ZoneItem));
					(k < 3 ? zu.house1 : zu.house2)[k % 3] = h.GetComponent<ZoneHouse>().m_ZoneItem = h.GetComponent<ZoneItem>();
					h.transform.localPosition = new Vector3(190 * (1 - k % 3), 0, 0);
				}
				Player.Child(g, "NbInfo", typeof(NbInfo));
			});
			Level("AuctionStreetUI", g =>
			{
				// the street's buttons, the store's card, the stores window with its three rows and the new store's form
				var s = g.AddComponent<AuctionStreetUI>();
				Buttons(g, s.m_objOpenStoreBtn, "OnClickAddNewShopBtn");
				Buttons(g, "OnClickAuctionEmailBtn");
				s.houmeInfoUI = Player.Child(g, "AuctionHomeInfoUI", typeof(AuctionHomeInfoUI)).GetComponent<AuctionHomeInfoUI>();
				Buttons(s.houmeInfoUI.gameObject, Player.Child(s.houmeInfoUI.homeInfoPanel, "Visit"), "Visit");
				var grid = Player.Child(Player.Child(g, "IWantOpenStoreUI"), "grid", typeof(UIGrid));
				for (int k = 0; k < 3; k++)
				{
					var row = Player.Child(grid, "store" + k);
					row.transform.parent = grid.transform;
					Buttons(row, row, "OnClickItem");
					Buttons(row, "OnClickReNewBtn", "OnClickCloseStoreBtn");
					row.AddComponent<IWantOpenStoreItem>();
				}
				var w = s.iwantOpenStoreUI = grid.transform.parent.gameObject.AddComponent<IWantOpenStoreUI>();
				w.m_grid = grid.GetComponent<UIGrid>();
				Buttons(w.gameObject, "OnClickOpenShopBtn", "OnClickMyShopBtn", "OnClickClose");
				var d = w.storeItemDetailUI = Player.Child(w.gameObject, "AuctionStoreItemDetailUI", typeof(AuctionStoreItemDetailUI)).GetComponent<AuctionStoreItemDetailUI>();
				d.input_Name = Player.Child(d.gameObject, "name", typeof(YxInput)).GetComponent<YxInput>();
				d.input_Des = Player.Child(d.gameObject, "des", typeof(YxInput)).GetComponent<YxInput>();
				d.input_RateMoney = Player.Child(d.gameObject, "rate", typeof(YxInput)).GetComponent<YxInput>();
				d.input_Name.label = d.inputStoreName;
				d.input_Des.label = d.inputDeclare;
				d.input_RateMoney.label = d.storeRateNum;
				Buttons(d.gameObject, "OnClickBuyBtn", "OnClickCancelBtn");
			});
			Level("AuctionHouse", g =>
			{
				// the store's camera, the shelf's slot prefab (its add button; the goods put on it call OnClickItem themselves)
				// and the card of the lot in the middle
				var a = g.AddComponent<AuctionHouseScene>();
				Player.Camera(a.cam.gameObject);
				a.draggableCamera.gameObject.AddComponent<Camera>();
				a.showInfo = Player.Child(g, "showInfo", typeof(AuctionHouseShowInfo)).GetComponent<AuctionHouseShowInfo>();
				Buttons(a.goItemPrefab, a.goItemPrefab.AddComponent<ShowItemInHouse>().sprTopAdd.gameObject, "OnClickAddItem");
			});
			Level("AuctionHouseUI", g =>
			{
				// the store's buttons, the lot's preview with its price input and buttons, the store's settings
				var u = g.AddComponent<AuctionHouseUI>();
				Buttons(g, u.m_objSettingBtn, "OnClickSettingUI");
				Buttons(g, "OnClickExitHouse", "OnClickRefreshBtn");
				var pv = u.m_tranPreviewUI.gameObject.AddComponent<AuctionHousePreviewUI>();
				pv.m_inputAuctionPrice = Input(pv.gameObject, "price");
				Buttons(pv.gameObject, "OnClickLeftBtn", "OnClickRightBtn", "OnClickVisitBtn", "OnClickCloseBtn");
				var st = Player.Child(g, "AuctionHouseSettingUI", typeof(AuctionHouseSettingUI)).GetComponent<AuctionHouseSettingUI>();
				(st.input_Name = Input(st.gameObject, "name")).label = st.inputStoreName;
				(st.input_Des = Input(st.gameObject, "des")).label = st.inputDeclare;
				(st.input_RateMoney = Input(st.gameObject, "rate")).label = st.storeRateNum;
				Buttons(st.gameObject, "OnClickModifyBtn", "OnClickCancelBtn");
			});
			Level("AuctionMarketUI", g =>
			{
				// the bag's tabs and list (goods rows and dog cards) and the put-up form with its prices
				var m = g.AddComponent<AuctionMarketUI>();
				var bag = m.m_bagUI = Player.Child(g, "bag", typeof(AuctionMarketBgUI)).GetComponent<AuctionMarketBgUI>();
				var add = bag.m_addUI = Player.Child(g, "add", typeof(AuctionMarketAddUI)).GetComponent<AuctionMarketAddUI>();
				add.m_inputBasePrice = Input(add.gameObject, "base");
				add.m_inputFixedPrice = Input(add.gameObject, "fixed");
				add.m_inputDes = Input(add.gameObject, "des");
				List(bag.m_listViewChild, bag.m_marketItemPrefab, typeof(AuctionMarketItemAttr));
				Row(bag.m_dogCardPrefab, typeof(AuctionDogCardAttr));
				Tabs(bag.gameObject, bag.m_tabs);
				NguiButtons(g);
			});
			Level("AuctionMarketDetailUI", typeof(AuctionMarketDetailUI));
			Level("AuctionEmailUI", g =>
			{
				// the mail row prefab, and the window's buttons
				var a = g.AddComponent<AuctionEmailUI>();
				Buttons(a.m_objEmailItemRes, a.m_objEmailItemRes, "OnClickItem");
				a.m_objEmailItemRes.AddComponent<EmailItemUI>();
				Buttons(g, "OnClickCloseBtn", "OnClickClearBtn", "OnClickRightCloseBtn", "SendReadMsg");
			});
			Level("BattleBeforeUI", g =>
			{
				// the tower outside: its camera and drag cursor, the boss's stand, its bag, and the boss's dialogue holding the floors' choice
				var b = g.AddComponent<BattleBeforeUI>();
				Player.Camera(b.cam.gameObject);
				b.uICursorTrans.gameObject.AddComponent<YxUICursor>();
				foreach (Transform t in new[] { b.NpcRoot, b.BagEquipment, b.Prompt }) t.parent = g.transform;
				b.dialogue.transform.parent = g.transform;
				b.dialogue.SetActive(false);
				var choice = b.dialogue.AddComponent<BattleChoice>();
				for (int floor = 1; floor <= 6; floor++) Buttons(b.dialogue, Player.Child(b.dialogue, floor + "_0"), "OnClickFloor");
				Buttons(b.dialogue, "OnClickClose");
				// the team panel and its three lists (my team, my dogs, my servants), each row a dog card with its buttons
				b.TeamBattleList = Player.Child(g, "BattleListView", typeof(UIGrid)).transform;
				b.TeamLooKList = Player.Child(g, "LookListView", typeof(UIGrid)).transform;
				b.TeamLookOtherlist = Player.Child(g, "LookOtherListView", typeof(UIGrid)).transform;
				b.BattleTeamUI.parent = g.transform;
				b.BattleTeamUI.gameObject.SetActive(false);
				var team = b.BattleTeamUI.gameObject.AddComponent<TeamUI>();
				(team.BattlePanel, team.LookPanel, team.LookOtherPanel) = (b.TeamBattleList, b.TeamLooKList, b.TeamLookOtherlist);
				foreach (Transform t in new[] { b.TeamBattleList, b.TeamLooKList, b.TeamLookOtherlist }) t.gameObject.SetActive(false);
				Buttons(team.gameObject, "OnClickOk", "OnClickClose");
				foreach (Type t in new[] { typeof(TeamItem), typeof(UIDragCamera), typeof(UIButtonMessage) }) team.CatPrefab.AddComponent(t);
				Buttons(team.CatPrefab, Player.Child(team.CatPrefab, "join"), "OnClickJoin");
			});
			Level("BattleBag", g =>
			{
				var b = g.AddComponent<BattleBagUI>();
				g.AddComponent<BattleUI>().rootObj = g;
				b.Tag = new UISprite[6];
				b.tagObject = new Transform[6];
				b.downPanel.gameObject.AddComponent<YxUITable>();
				b.leftPanel.gameObject.AddComponent<UIGrid>();
				foreach (Type t in new[] { typeof(PhotoItem), typeof(UIDragCamera), typeof(UIButtonMessage) }) b.photo_Prefab.AddComponent(t);
				b.photo_Prefab.GetComponent<UIButtonMessage>().functionName = "OnClickCatPhoto";
				for (int k = 0; k < 6; k++)
				{
					var slot = Player.Child(g, "slot" + k, typeof(UISprite));
					Player.Child(slot, "icon", typeof(UITexture));
					b.Tag[k] = slot.GetComponent<UISprite>();
					b.tagObject[k] = Buttons(g, slot, "OnClickEquiped").transform;
				}
				// the menu tabs, the shop and bag switches, the recycle and close buttons
				Buttons(g, "OnClickClose");
				foreach (var (tab, h) in new (Component, string)[] { (b.tf_Equip, "OnClickMenuEquip"), (b.tf_Skill, "OnClickMenuSkill"), (b.tf_Ralation, "OnClickMenuRalation"),
					(b.tf_Other, "OnClickMenuOther"), (b.tf_Shop, "OnClickShop"), (b.tf_Bag, "OnClickBag"), (b.tf_Recover, "OnClickRecovery") }) Buttons(g, tab.gameObject, h);
				Player.Child(b.tf_Shop.gameObject, "Sprite (left)", typeof(UISprite));
				Player.Child(b.tf_Bag.gameObject, "Sprite", typeof(UISprite));
				b.UICursorTrans.gameObject.AddComponent<YxUICursor>();
				// a row of the lists, opening its detail panel when tapped; the detail panels with their buttons
				Buttons(b.tf_Bag_Prefab.AddComponent<BattleBeforeBaseItem>().gameObject, b.tf_Bag_Prefab, "OnClickDtail");
				b.skillPrefab = Player.Child(g, "skillPrefab");
				foreach (var (panel, t) in new (GameObject, Type)[] { (b.tf_Dtais_Prefab, typeof(BattleEquip)), (b.tf_Equip_Prefab, typeof(BattleEquip)), (b.skillPrefab, typeof(BattleSkill)),
					(b.goShopItem, typeof(BattleShopItem)), (b.tf_Other_Prefab, typeof(BattleOtherItem)), (b.tf_Relation_Prefab, typeof(BattleRelationItem)) })
				{
					var d = (MonoBehaviour)panel.AddComponent(t);
					foreach (var (f, h) in new[] { ("bg_Check", "OnCheckEvent"), ("bg_Equip", t == typeof(BattleRelationItem) ? "OnBaifangEvent" : "OnEquipEvent"),
						("bg_Stregth", t == typeof(BattleRelationItem) ? "OnFreeEvent" : "OnStregthEvent"), ("bg_use", "OnUseEvent"), ("txt_buy", "OnBuyEvent") })
						if (t.GetField(f)?.GetValue(d) is object o) Buttons(panel, (o as GameObject) ?? ((Component)o).gameObject, h);
				}
			});
			// the battle bag's check window (with its buy button) and the strengthening window, loaded by code
			Host.Prefabs["battle/Prefab/CheckUI"] = c =>
			{
				Buttons(c, c.AddComponent<CheckUI>().tfBuy.gameObject, "OnClickBuy");
				Buttons(c, "OnClickClose");
			};
			Host.Prefabs["battle/Prefab/StrengthUI"] = c =>
			{
				Buttons(c, c.AddComponent<StrengthUI>().upgradeButton.gameObject, "OnClickStrength");
				Buttons(c, "AddStone", "DecreaseStone", "OnClickClose");
			};
			Level("Pvp", PvpObjects);
			// a tower's fight: the same scene in a prefab that the Tower level loads for the floor
			for (int floor = 1; floor <= 6; floor++) Host.Prefabs["battle/Prefab/Tower" + floor] = PvpObjects;
			Level("Tower", typeof(TowerScene));
			Level(BaseUI.AD_UI, typeof(AdUi));
			Level(BaseUI.BABY_UI, typeof(BabyUI));
			Level(BaseUI.CENTER_UI, typeof(CenterUI));
			Level(BaseUI.GG_UI, typeof(GGUI));
			Level(BaseUI.GIFT_UI, g =>
			{
				var ui = g.AddComponent<GiftUI>();
				var up = ui.panel_giftUp.AddComponent<GiftUp>();
				ui.panel_sendSuc.AddComponent<SendDlg>();
				up.panel_selectPreview.AddComponent<SelectPreview>();
				Buttons(up.panel_selectPreview, "OkFunc");
				up.script_input = Player.Child(up.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				// a row of two gifts, each sending click to itself
				var line = up.gameO_item.AddComponent<ItemArrLine>();
				foreach (var gift in new[] { line.left, line.right }) Buttons(gift.AddComponent<ItemArr>().gameObject, gift, "click");
				Buttons(g, "fun_btnSend", "fun_btnFinishClose");
				// the gift received (its buttons are set by its code) and the thank-you card with its message field
				var rec = ui.panel_recGift.AddComponent<RecDlg>();
				rec.gameO_global = g;
				Buttons(rec.gameObject, rec.gameO_btnAdd, "addFriend");
				Buttons(g, Player.Child(rec.gameObject, "close"), "fun_btnRecClose");
				var ack = ui.panel_acknowledage.AddComponent<Acknowledge>();
				ack.gameO_global = g;
				ack.script_input = Player.Child(ack.gameObject, "input", typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();
				Buttons(ack.gameObject, ack.gameO_btnAdd, "addFriend");
				Buttons(ack.gameObject, ack.gameO_btnBlackList, "fun_clickBlackList");
				Buttons(ack.gameObject, "close");
			});
			Level(BaseUI.ICON_DATA_VIEW_UI, typeof(IconDataViewUI));
			Level(BaseUI.ICON_VIEW_TIER, typeof(IconViewMng));
			Level(BaseUI.INTER_UI, g =>
			{
				// the scene's menu: the item on the dog opens three kinds, friendly, close and hostile, each its interactions
				Func<string[], InterItem[]> items = cmds => Array.ConvertAll(cmds, c => Inter(g, c));
				g.AddComponent<InterUI>().menuTop = Inter(g, "menuTop",
					Inter(g, "friendly", items(new[] { "cmd_ia_hello", "cmd_ia_smell", "cmd_ia_standup", "cmd_ia_circle", "cmd_ia_take_food", "cmd_ia_take_water" })),
					Inter(g, "close", items(new[] { "cmd_ia_hug", "cmd_ia_lick", "cmd_ia_intimate", "cmd_ia_xxoo" })),
					Inter(g, "hostile", items(new[] { "cmd_ia_cow", "cmd_ia_fight", "cmd_ia_bite", "cmd_ia_pk" })));
			});
			Level(BaseUI.NEWS_UI, typeof(NewsUI));
			Level(BaseUI.PHB_UI, typeof(CPhbUI));
			Level(BaseUI.RWD_UI, typeof(RwdUI));
			Level(BaseUI.SETTLE_UI, g =>
			{
				// the rows' parents, named after their settle's index
				var st = g.AddComponent<SettleUi>();
				st.itemParents = new Transform[6];
				for (int k = 0; k < 6; k++) st.itemParents[k] = Player.Child(g, "item_" + k).transform;
			});
			Level(BaseUI.TASK_COM_UI, typeof(TaskComUI));
			Level(BaseUI.NEW_MSG_UI, typeof(NewMsgUI));
		}

		/// <summary>A fight's scene: its camera, and its screen (the awards' OK and repeat, the way out) on an object of its own.</summary>
		static void PvpObjects(GameObject g)
		{
			// (the screen on the scene's placeholder, which in a prefab is part of the prefab and wakes only in its copies)
			var s = g.AddComponent<PvpScene>();
			var ui = s.pvpUi.gameObject;
			ui.AddComponent<PvpUI>();
			Player.Camera(s.pvpCam.gameObject);
			Buttons(ui, "OnClickRepeat", "OnClickExitScene");
			Buttons(ui, Player.Child(ui.GetComponent<PvpUI>().awards.gameObject, "ok"), "OnClickOk");
			// the result banner, the two sides' lists and the fighters' cards (prefabs loaded by code)
			ui.GetComponent<PvpUI>().result = Player.Child(ui, "result", typeof(resultAnimation)).GetComponent<resultAnimation>();
			Player.Child(ui, "challengerList");
			Player.Child(ui, "beChallengerList");
			Host.Prefabs["battle/Prefab/challenger"] = Host.Prefabs["battle/Prefab/beChallenger"] = c => c.AddComponent<Fighter>();
			// the states and numbers shown over a hit dog
			Host.Prefabs["battle/Prefab/state"] = c => c.AddComponent<DamageState>();
			Host.Prefabs["battle/Prefab/numbers"] = c => c.AddComponent<DamageNumber>();
		}

		/// <summary>An item of the interaction menu: a kind (its children given) or an interaction (its command).</summary>
		static InterItem Inter(GameObject ui, string name, params InterItem[] childs)
		{
			var it = Player.Child(ui, name, typeof(InterItem)).GetComponent<InterItem>();
			it.cmd = name.StartsWith("cmd_") ? name : null;
			it.childs = childs;
			return it;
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

		/// <summary>Four family member rows under parent, each selected by a click on it and with its visit button.</summary>
		static void MemberRows(Transform parent, GameObject window)
		{
			for (int k = 0; k < FMembermgrUI.ONEPAGESIZE; k++)
			{
				var row = Buttons(window, Player.Child(parent.gameObject, "member" + k, typeof(FMItemEvent)), "ClickItem").GetComponent<FMItemEvent>();
				Buttons(row.gameObject, row.t_visit.gameObject, "Visit");
			}
		}

		/// <summary>A list the scene laid out: its grid and table, and the prefab of its rows.</summary>
		static void List(Transform list, GameObject prefab, Type row)
		{
			list.gameObject.AddComponent<UIGrid>();
			list.gameObject.AddComponent<UITable>();
			Row(prefab, row);
		}
		/// <summary>A text input under the window, its label a text beside it.</summary>
		static YxInput Input(GameObject window, string name) => Player.Child(window, name, typeof(TextMesh), typeof(YxInput)).GetComponent<YxInput>();

		/// <summary>A bag window's tabs, each sending OnBtnClick to the window.</summary>
		static void Tabs(GameObject window, TabItemAttr[] tabs)
		{
			for (int k = 0; k < tabs.Length; k++)
			{
				tabs[k] = Player.Child(window, "tab" + k, typeof(TabItemAttr), typeof(UIButtonMessage)).GetComponent<TabItemAttr>();
				tabs[k].GetComponent<UIButtonMessage>().target = window;
				tabs[k].GetComponent<UIButtonMessage>().functionName = "OnBtnClick";
			}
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
