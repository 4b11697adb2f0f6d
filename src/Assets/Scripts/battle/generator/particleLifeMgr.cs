/*
 * Keeps an effect object until its time, bout and effect counts all run out, then fires the stored
 * callback once and destroys the object unless manual destruction is set.
 */
using UnityEngine;

public class particleLifeMgr : MonoBehaviour
{
	public CatID owner ;
	
	// 存活时间
	public float liftSeconds;
	
	// 当前的时间
	private float curTime;
	// 当前打了多少轮
	public int lifBouts=0;
	// 当前未消失的特效个数
	public int effectCount=0;

	// 销毁的时候回调
	public HitCallBack hitCall;
	
	public object param;
	
	// 手动销毁，不播放销毁动作
	public bool manualDestroy = false;

	void Start ()
	{
		curTime = 0;

	}

	public void UpdateBoutCount()
	{
		--lifBouts;
	}
	
	public void UpdateEffectCount()
	{
		--effectCount;
	}	
	// Update is called once per frame
	void Update ()
	{
	    
		curTime += Time.deltaTime;
		
		// All three must hold: with lifBouts at 2, two UpdateBoutCount calls are needed even after
		// the time has expired.
		if(curTime >= liftSeconds &&lifBouts<=0 && effectCount<=0) {
			if(manualDestroy) {
				if(hitCall != null) {
					if(param!=null) {
						hitCall(param);
					} else {
						hitCall(gameObject);
					}
					// Cleared so the callback fires once, since in manual mode the object
					// survives.
					hitCall = null;
				}
			} else {
				if(hitCall != null) {
					if(param != null) {
						hitCall(param);
					} else {
						hitCall(gameObject.transform.localPosition);
					}
					hitCall = null;
				}

				DecAlphaAndDestroy();
				
			}
		}
	}
	
	private void DecAlphaAndDestroy() {
		PvpScene.i.curParticleNumber --;
		Object.Destroy(gameObject);
	}
	
}
