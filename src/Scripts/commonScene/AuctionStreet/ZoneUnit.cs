/*
 * Scrolls two units of three houses along x as a ring. Each unit spans 550 units. When one passes
 * ±550 it moves to the far side of the other, and its houses get three new indices that follow on
 * from the other unit. arrZone1 and arrZone2 hold the street indices for house1 and house2. After
 * each move, the first house found near the screen centre shows its home info. Reaching the index
 * limits stops movement in that direction.
 */
using UnityEngine;

public class ZoneUnit : MonoBehaviour
{
	public ZoneItem[] house1 = new ZoneItem[3];
	public ZoneItem[] house2 = new ZoneItem[3];

	// 用以推算位置关系的数组
	int[] arrZone1 = new int[3];
	/// <summary>
	/// Street indices for house1 and house2, slot by slot.
	/// </summary>
	int[] arrZone2 = new int[3];

	public const int UNIT_ZONE_CNT=3; // zone个数
	public void SetInfoHouse1()
	{
		for (int i = 0; i < UNIT_ZONE_CNT; i++)
			house1[i].SetZoneInfo(arrZone1[i]);
	}

	/// <summary>
	/// houseId is one-based: 1 to 3 read arrZone1[0] to [2], and 4 to 6 read arrZone2[0] to [2], so
	/// 5 reads arrZone2[1].
	/// </summary>
	public int GetPostCode(int houseId)     //获取第houseId个商店的编号
	{
		if (houseId > 3)
		{
			return arrZone2[houseId - 1 - 3];

		}
		else
		{
			return arrZone1[houseId - 1];
		}
	}

	public void SetInfoHouse2()
	{
		for (int i = 0; i < UNIT_ZONE_CNT; i++)
			house2[i].SetZoneInfo(arrZone2[i]);
	}
	const float m_unitX = 550;
	const float m_unitY = 0;
	const float m_unitZ = 0;

	public Transform Unit1;
	public Transform Unit2;
	public Transform tfMove;
	bool bCanShowNotice;
	/// <summary>
	/// Starting x for Unit1 at start positions 0 to 2.
	/// </summary>
	float[] m_posX = new float[] {-190, 0, 190};
	
	
	void Awake()
	{
		SetStart(0);
	}


	public void SetStart(int nIdx)
	{
		int nPos = (nIdx% 3 + 1) % 3;
		// Layout and data both use position 0, so the start index lands in house1[0].
		SetStartPostion(0);
		SetStartData(nIdx, 0);
	}

	void SetStartPostion(int pos)
	{
		if (pos < 0 || pos > 2)
			return;
		
		// At position 0, Unit1 sits at x -190 and Unit2 at 360.
		Unit1.localPosition = new Vector3(m_posX[pos], 0, 0);
		if (pos <= 2)	{
			Unit2.localPosition = new Vector3(m_unitX + m_posX[pos], 0, 0);
		}	else {
			Unit2.localPosition = new Vector3(-m_unitX + m_posX[pos], 0, 0);
		}

		
	}

		

	/// <summary>
	/// For pos 0 to 2, arrZone1[i] equals nIdx - pos + i. With nIdx 0 and pos 0, arrZone1 is 0,1,2
	/// and arrZone2 is -3,-2,-1, which makes head -3 and tail 2.
	/// </summary>
	void SetStartData(int nIdx,int pos)
	{
		if (pos <= 2)
		{
			for (int i = 0; i < UNIT_ZONE_CNT; i++)
			{

				arrZone1[i] = nIdx - (pos - i) ;
				arrZone2[i] = nIdx - (pos - i) - 3;
			}
			AuctionStreetMgr.i.m_nHeadIndx = arrZone2[0];
			AuctionStreetMgr.i.m_nRailIndx =arrZone1[2];
		} else {
			for (int i = 0; i < UNIT_ZONE_CNT; i++) {
				arrZone1[i] = (nIdx - (pos - i));
				arrZone2[i] = (nIdx - (pos - i)) + 3;
			}

			AuctionStreetMgr.i.m_nHeadIndx = arrZone1[0];
			AuctionStreetMgr.i.m_nRailIndx =arrZone2[2];
		}


		SetInfoHouse1();
		SetInfoHouse2();

		// Shows info for the start house at the middle of the screen.
		house1[pos].OnPoint(Screen.width / 2);
	}
	void FixedUpdate()
	{
		// Movement happens only while the scene is moving and the heading direction is still
		// allowed.
		bool bWillMove =(AuctionStreetScene.i.IsHeadingRight && AuctionStreetScene.i.CanHeadRight)
					   || (!AuctionStreetScene.i.IsHeadingRight && AuctionStreetScene.i.CanHeadLeft);

		if (bWillMove && AuctionStreetScene.i.IsMoving)
		{
			// The offset is the negated velocity times 10, so a positive velocity shifts both
			// units left.
			MoveUnit(-AuctionStreetScene.i.FVelocity * 10);
		}



	}

	void MoveUnit(float fDeltaMove)
	{
		Vector3 v1 = Unit1.localPosition;
		Vector3 v2 = Unit2.localPosition;
		Unit1.localPosition = new Vector3(v1.x + fDeltaMove, v1.y, v1.z);
		Unit2.localPosition = new Vector3(v2.x + fDeltaMove, v2.y, v2.z);
		// The wrap checks use positions read before this step's offset. For example, v1.x 560 puts
		// Unit1 at -540 and Unit2 at 10, keeping them 550 apart.
		if (v1.x > m_unitX) {
			Unit1.localPosition = new Vector3(v1.x - 2 * m_unitX, 0, 0);
			Unit2.localPosition = new Vector3(v1.x - m_unitX, 0, 0);
			SetInfoHouse1(true);
		} else if (v2.x > m_unitX) {
			Unit2.localPosition = new Vector3(v2.x - 2 * m_unitX, 0, 0);
			Unit1.localPosition = new Vector3(v2.x - m_unitX, 0, 0);
			SetInfoHouse2(true); 
		} else if (v1.x < -m_unitX) {
			Unit1.localPosition = new Vector3(2 * m_unitX + v1.x, 0, 0);
			Unit2.localPosition = new Vector3(v1.x + m_unitX, 0, 0);
			SetInfoHouse1(false);
		} else if (v2.x < -m_unitX ) {
			Unit2.localPosition = new Vector3(2 * m_unitX + v2.x, 0, 0);
			Unit1.localPosition = new Vector3(v2.x + m_unitX, 0, 0);
			SetInfoHouse2(false);
		}


        CheckShowHomeInfo();
    }

    /// <summary>
    /// 检查是否显示home info信息
    /// </summary>
    private void CheckShowHomeInfo() {
        // Checks slots in the order house1[0], house2[0], house1[1] and so on. The first one with
        // viewport x from 0.4 to 0.7 gets OnPoint; if none qualifies, the info is hidden.
        bool isShow = false;
        ZoneItem zone = null;
        Vector3 targetViewPortPos = Vector3.zero;
        for (int i = 0; i < UNIT_ZONE_CNT; i++) {
            // 判断插槽1里的物品是否到达屏幕中心
            zone = house1[i];
            targetViewPortPos = Global.i.actBaseCam.camera.WorldToViewportPoint(zone.transform.position);
            if (targetViewPortPos.x >= 0.4f && targetViewPortPos.x <= 0.7f) {
                isShow = true;
                break;
            }
            // 判断插槽2里的物品是否到达屏幕中心
            zone = house2[i];
            targetViewPortPos = Global.i.actBaseCam.camera.WorldToViewportPoint(zone.transform.position);
            if (targetViewPortPos.x >= 0.4f && targetViewPortPos.x <= 0.7f) {
                isShow = true;
                break;
            }
        }
        if (isShow) {
            zone.OnPoint(targetViewPortPos.x * Screen.width);
        } else {
            AuctionStreetUI.i.HideHomeInfo();
        }
    }

	/// <summary>
	/// Moving up, arrZone2 continues after arrZone1[2], so 2,3,4 becomes 5,6,7. Moving down, it
	/// ends just before arrZone1[0], so 0 gives -3,-2,-1.
	/// </summary>
	public void SetInfoHouse2(bool bInc)
	{
		if (bInc)
		{
			for (int i = 0; i < UNIT_ZONE_CNT; i++)
			arrZone2[i] = arrZone1[UNIT_ZONE_CNT-1] + i + 1;

		}
		else
		{
			for (int i = 0; i < UNIT_ZONE_CNT; i++)
			arrZone2[i] = arrZone1[0] - (UNIT_ZONE_CNT - i);
		}
		// Both directions are re-enabled, and then the first new index at or past the limit in the
		// heading direction disables that direction and shows a notice. The right limit is
		// m_nMaxIdx + 15 and the left limit is -15.
		for (int i = 0; i < 3; i++)
		{
			AuctionStreetScene.i.CanHeadRight = true;
			AuctionStreetScene.i.CanHeadLeft = true;
			if (AuctionStreetScene.i.IsHeadingRight && arrZone2[i] >= AuctionStreetMgr.i.m_nMaxIdx + 15)
			{
				//不能继续向右
				AuctionStreetScene.i.CanHeadRight = false;
				NoticeUi.iNote( LocalLang.Park.end);
				break;
			}
			if (!AuctionStreetScene.i.IsHeadingRight && arrZone2[i] <= -15)
			{
				//不能继续向左
				AuctionStreetScene.i.CanHeadLeft = false;
				NoticeUi.iNote(LocalLang.Park.end);
				break;
			}
		}
		SetInfoHouse2();
	}

	/// <summary>
	/// Same as SetInfoHouse2, but it renumbers house1 from arrZone2.
	/// </summary>
	public void SetInfoHouse1(bool bInc)
	{
		if (bInc)
		{
			for (int i = 0; i < UNIT_ZONE_CNT; i++)
			arrZone1[i] = arrZone2[UNIT_ZONE_CNT-1] + i + 1;
		}
		else
		{
			for (int i = 0; i < UNIT_ZONE_CNT; i++)
			arrZone1[i] = arrZone2[0] - (UNIT_ZONE_CNT - i);
		}
		for (int i = 0; i < 3; i++)
		{
			AuctionStreetScene.i.CanHeadRight = true;
			AuctionStreetScene.i.CanHeadLeft = true;
			// The same limit check as SetInfoHouse2, applied to house1's new indices.
			if (AuctionStreetScene.i.IsHeadingRight && arrZone1[i] >= AuctionStreetMgr.i.m_nMaxIdx + 15)
			{
				//不能继续向右
				NoticeUi.iNote(LocalLang.Park.end);
				AuctionStreetScene.i.CanHeadRight = false;
				break;
			}
			if (!AuctionStreetScene.i.IsHeadingRight && arrZone1[i] <= -15)
			{
				//不能继续向左
				NoticeUi.iNote(LocalLang.Park.end);
				AuctionStreetScene.i.CanHeadLeft = false;
				break;
			}
		}
		SetInfoHouse1();
	}

}
