/*
 * Lays out a row of neighbour rooms for either the park or the beauty locale, chosen by Park.loc
 * in Awake, and fills them with users fetched from ParkMgr. The park reuses three rooms already in
 * the scene. The beauty locale clones nine rooms and a row of chairs from single templates and
 * spaces them along x. Init or UpdRoom clears the current occupants, recomputes the minId..maxId
 * window from an id and the current type, and fills rooms in order. Running out of neighbours sets
 * ParkMgr ban flags and calls Park.i.ForbidGo, and Gc hands each room's dog back to DogMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatParkUnit : MonoBehaviour {
	public const int ROOM_CNT = 3, ROOM_H_CNT = 1, B_ROOM_CNT = 9, B_ROOM_H_CNT = 4;
	public const float B_ROOM_H = 111;
	
	public Transform byPass;
	public CatUnitRoom[] rooms;
	public TextMesh[] nums;

	public Transform bChair;
	public CatUnitRoom bPlayer;
	public Transform[] bChairs;
	public Texture2D[] bChairTts;

	public User[] users;
	public NbType type;
	/// <summary>
	/// The bounds of the ids now on show; UpdRoom() with no argument starts again from maxId when
	/// paging back and from minId otherwise.
	/// </summary>
	public int minId, maxId;

	public void Awake() { _Start(); }
	void _Start() {
		switch (Park.loc) {
		case Locale.Park : StartPark(); break;
		case Locale.Buty : StartBeauty(); break;
		} 
	}
	
	void StartPark() {
		Tool.ActComp(false, bChair, bPlayer);
		users = new User[ROOM_CNT];
		foreach (TextMesh tm in nums) tm.font = Global.i.font;
	}

	void StartBeauty() {
		Tool.ActComp(false, this);
		Tool.ActComp(true, bChair, bPlayer);
		gameObject.active = true;
		users = new User[B_ROOM_CNT];
		rooms = new CatUnitRoom[B_ROOM_CNT];
		// Index B_ROOM_H_CNT (4) keeps the template itself; every other index gets a clone shifted
		// by B_ROOM_H * (4 - i), so index 0 sits at 444 and index 8 at -444, named by that signed
		// step.
		for(int i = 0; i < B_ROOM_CNT; i++) {
			CatUnitRoom ur = bPlayer;
			if(i != B_ROOM_H_CNT) {
				int idx = B_ROOM_H_CNT - i;
                ur = Tool.Inst<CatUnitRoom>(ur);
				ur.name = "Player" + idx;
                Tool.CompX(ur, B_ROOM_H * idx);
			}
            ur.tktNum.font = Global.i.font;
			rooms[i] = ur;
		}
		// Chairs set in the inspector are only activated; otherwise 33 are built around the
		// template at index 16, 29.7 apart, so index 0 lands at 475.2.
		if(bChairs.Length > 0) {
            Tool.ActComp(true, bChairs);
		} else {
			bChairs = new Transform[33];
			int bIdx = bChairs.Length / 2;
			for(int i = 0; i < bChairs.Length; i++) {
				Transform tf = bChair;
				if(i != bIdx) {
					int idx = bIdx - i;
					tf = Tool.Inst<Transform>(tf);
					tf.name = "Chair" + idx;
					Tool.CompX(tf, 29.7f * idx);
				}
				bChairs[i] = tf;
			}
		}
	}

	public void Init(int roomId) {
		UpdType(NbType.Curr);
		UpdRoom(roomId);
	}
	
	/// <summary>
	/// Returns false and leaves everything as is when t already matches; otherwise the type
	/// changes, the GameObject is renamed to it, and true is returned.
	/// </summary>
	public bool TryUpd(NbType t) {
		if(type == t) return false;
		else {
			UpdType(t);
			return true;
		}
	}
	
	public void UpdType(NbType t) {
		type = t;
		name = t.ToString();
	}
	
	public void UpdRoom() { UpdRoom(type == NbType.Prev ? maxId : minId); }
	public void UpdRoom(int id) {
		switch(Park.loc) {
		case Locale.Park : UpdPark(id); break;
		case Locale.Buty : UpdBeauty(id); break;
		}
	}

	void UpdPark(int id) {
		// Every slot is emptied first, with box users' boxes handed back to BoxDad, so a short
		// fill leaves blank rooms rather than stale occupants.
		for(int i = 0; i < ROOM_CNT; i++) {
			User u = users[i];
			CatUnitRoom ur = rooms[i];
			if(u != null) {
				users[i] = null;
				if(u.isBox && BoxDad.i != null) BoxDad.i.GcBox(u.sNum);
			}
			ur.name = "0";
			Tool.ActComp(true, ur.msgBox);
		}
		DressLamp();
		// For Prev, id is the last slot: id 10 gives 8..10, filled right to left (i = 0 goes to
		// room 2); otherwise id 10 gives 10..12, filled left to right.
		if(type == NbType.Prev) {
			minId = id - CatParkUnit.ROOM_CNT + 1;
			maxId = id;
		} else {
			minId = id;
			maxId = id + CatParkUnit.ROOM_CNT - 1;
		}
		for(int i = 0; i < CatParkUnit.ROOM_CNT; i++) {
			int pid, roomId;
			if(type == NbType.Prev) {
				pid = id - i;
				// A missing neighbour ends the fill; unless ParkMgr already reports the minimum,
				// paging back is banned and movement is stopped.
				if(!ParkMgr.i.HasNb(pid)) {
					if(ParkMgr.i.isMin == false) {
						ParkMgr.i.isPrevBan = true;
						ParkMgr.i.UpdPrevNbPy(ParkMgr.i.minId);
						Park.i.ForbidGo();
					}
					break;
				}
				roomId = CatParkUnit.ROOM_CNT - 1 - i;
			} else {
				pid = id + i;
				// Only Next checks HasNb; Curr fills whatever GetNbByNum returns and skips nulls.
				if(type == NbType.Next && !ParkMgr.i.HasNb(pid)) {
					if(ParkMgr.i.isMax == false) {
						ParkMgr.i.isNextBan = true;
						ParkMgr.i.UpdNextNbPy(ParkMgr.i.maxId);
						Park.i.ForbidGo();
					}
					break;
				}
				roomId = i;
			}
			User pu = ParkMgr.i.GetNbByNum(pid);
			if(pu == null) continue;
			users[roomId] = pu;
			CatUnitRoom pur = rooms[roomId];
			// Live users are dressed from their own data; any other user gets a fixed set of six
			// items written into houseInfoDic before dressing.
			if(pu.state == UserState.Live) {
				pur.DecoratHouse(pu);
				if(pu.isBox) BoxDad.i.BldBox(pu.boxId, pur);
			} else {
				Dictionary<int, List<BagItem>> dic = new Dictionary<int, List<BagItem>>();
				BagItem b2 = new BagItem();
				List<BagItem> l2 = new List<BagItem>();
				b2.sId = "70100603";
				b2.isUse = true;
				l2.Add(b2);
				BagItem b15 = new BagItem();
				List<BagItem> l15 = new List<BagItem>();
				b15.sId = "70200100";
				b15.isUse = true;
				l15.Add(b15);
				BagItem b16 = new BagItem();
				List<BagItem> l16 = new List<BagItem>();
				b16.sId = "70300110";
				b16.isUse = true;
				l16.Add(b16);
				BagItem b17 = new BagItem();
				List<BagItem> l17 = new List<BagItem>();
				b17.sId = "70400111";
				b17.isUse = true;
				l17.Add(b17);
				BagItem b18 = new BagItem();
				List<BagItem> l18 = new List<BagItem>();
				b18.sId = "70500101";
				b18.isUse = true;
				l18.Add(b18);
				BagItem b20 = new BagItem();
				List<BagItem> l20 = new List<BagItem>();
				b20.sId = "7080000b";
				b20.isUse = true;
				l20.Add(b20);
				dic.Add(1880096768, l2);
				dic.Add(1881145344, l15);
				dic.Add(1882193920, l16);
				dic.Add(1883242496, l17);
				dic.Add(1884291072, l18);
				dic.Add(1886388224, l20);
				pu.houseInfoDic = dic;
				pur.DecoratHouse(pu);
			}
		}
	}

	void UpdBeauty(int id) {
		for (int i = 0; i < B_ROOM_CNT; i++) {
			users[i] = null;
			CatUnitRoom ur = rooms[i];
			ur.name = "0";
            DogMgr.i.GcButyDog(ur.bDog, ur.bSkin);
			Tool.ActComp(false, ur);
		}
		for (int i = 0; i < bChairs.Length; i++) {
			// Chair textures cycle through the first three entries of bChairTts.
			int num = i % 3;
			bChairs[i].renderer.material.mainTexture = bChairTts[num];
		}
		if(type == NbType.Prev) {
			minId = id - B_ROOM_CNT + 1;
			maxId = id;
		} else {
			minId = id;
			maxId = id + B_ROOM_CNT - 1;
		}
		for (int i = 0; i < B_ROOM_CNT; i++) {
			int pid;
			int roomId;
			if(type == NbType.Prev) {
				pid = id - i;
				// The room index is chosen before the check, filling from the rightmost room back.
				roomId = B_ROOM_CNT - 1 - i;
				if(!ParkMgr.i.HasPy(pid)) {
					if(ParkMgr.i.bIsMin == false) {
						ParkMgr.i.bIsPrevBan = true;
						ParkMgr.i.UpdPrevNbPy(ParkMgr.i.bMinId);
						Park.i.ForbidGo();
					}
					break;
				}
			} else {
				pid = id + i;
				if(type == NbType.Next && !ParkMgr.i.HasPy(pid)) {
					if(ParkMgr.i.bIsMax == false) {
						ParkMgr.i.bIsNextBan = true;
						ParkMgr.i.UpdNextNbPy(ParkMgr.i.bMaxId);
						Park.i.ForbidGo();
					}
					break;
				}
				roomId = i;
			}
			User pu = ParkMgr.i.GetPyByNum(pid);
			if(pu == null) continue;
			users[roomId] = pu;
			CatUnitRoom pur = rooms[roomId];
			// All rooms were hidden above, so only filled ones reappear, each with its number,
			// ticket and a newly built dog whose skin is kept for later release.
			Tool.ActComp(true, pur);
			pur.numNum.text = "No. " + pu.bNum;
			pur.tktNum.text = LocalLang.Park.bTkt + pu.bTkt;
			pur.name = pu.bNum.ToString();
			pur.bDog = DogMgr.i.BldButyDog(pu.bDog, pur.transform, out pur.bSkin);
		}
	}

	public void SwitchLamp(Transform lamp) {
	}
	
	public void DressShared() {
	}
	
	public void DressSpecial() {
		DressMsg();
		DressLamp();
	}
	
	void DressMsg() {
		// Festival mode takes the message texture from Store, otherwise from Park.
		Texture2D tt = Constants.isFest ?
			Store.i.GetFestTt("park/msg") : Park.i.msgTt;
		foreach (CatUnitRoom ur in rooms) {
			if(ur != null && ur.msgBox != null)
				ur.msgBox.renderer.material.mainTexture = tt;
		}
	}
	
	void DressLamp() {
	}
	
	public void Gc() {
        // Releases the dog and skin held by each room through DogMgr.
        for (int i = 0; i < rooms.Length; i++) {
            CatUnitRoom ur = rooms[i];
            DogMgr.i.GcButyDog(ur.bDog, ur.bSkin);
        }
	}
}
