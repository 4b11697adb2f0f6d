/*
 * Draws an integer as a row of digit objects under a child named "number". Each digit gets its
 * material by the digit's value and is named by its position. Init must run first, because every
 * other method uses the container it creates. maxBit records the widest number ever shown;
 * alignment, alpha changes and cleanup all walk that many digit children.
 */
using System;
using UnityEngine;

public class NumberGO : ItemBase {
	public const int ALIGN_LEFT = 1;
	public const int ALIGN_RIGHT = 2;
	public const int ALIGN_CENTER = 3;
	private const int NUMBER_WIDTH = 5;

	/// <summary>
	/// Only grows, in NewNumber and ChgNumber, so a shorter number never narrows the layout or the
	/// ranges walked later.
	/// </summary>
	private int maxBit;
	private int align;
	private Transform numberTf;
	private Vector3 scale;
	private string markName;
	/// <summary>
	/// Starts at the float default of 0, and each new digit gets this alpha until ChgAlpha sets
	/// another.
	/// </summary>
	private float alpha;

	public void Init(int align){
		numberTf = new GameObject("number").transform;
		numberTf.parent = transform;
		numberTf.localPosition = Vector3.zero;
		this.align = align;
		scale = Vector3.one;
	}

	/// <summary>
	/// Moves the whole container by the widest digit count. For maxBit 3: left gives -15, center
	/// gives -15/2 = -7 by integer division, right gives 0. Any other align value leaves the
	/// position unchanged.
	/// </summary>
	private void ResetPos(){
		Vector3 v = numberTf.localPosition;
		switch(align){
		case ALIGN_LEFT:
			v.x = -NUMBER_WIDTH * maxBit;
			numberTf.localPosition = v;
			break;
		case ALIGN_CENTER:
			v.x = -NUMBER_WIDTH * maxBit / 2;
			numberTf.localPosition = v;
			break;
		case ALIGN_RIGHT:
			v.x = 0;
			numberTf.localPosition = v;
			break;
		}
	}

	/// <summary>
	/// Affects only digits and marks created or updated after this call.
	/// </summary>
	public void SetSize(float size){
		scale = Vector3.one * size;
	}
	
	/// <summary>
	/// 插入子对象
	/// </summary>
	/// <param name="markName">Mark name.</param>
	public void SetMark(string markName){
		this.markName = markName;
		Transform t = numberTf.Find(markName);
		// Only creates a mark when none of that name exists. Calling again with the same name
		// leaves the mark as it is, with no new scale or alpha.
		if(t == null){
			t = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
			t.localPosition = Vector3.zero;
			t.name = markName;
			t.renderer.material = Store.i.GetRes<Material>("other/fbx/Materials/" + markName);
			t.renderer.enabled = true;
			t.localScale = scale;
			t.renderer.material.color = new Color(1, 1, 1, alpha);
		}
	}

	/// <summary>
	/// 新数字，不替代同名的子对象
	/// </summary>
	/// <param name="num">Number.</param>
	public void NewNumber(int num){
		// Always spawns new objects, even if digits with these names already exist. The lowest
		// digit comes first: 305 gives "0"→5 at x=5, "1"→0 at x=10, "2"→3 at x=15. The len check
		// stops a 0 from looping forever, so 0 yields a single digit.
		int i = 0;
		int len = num.ToString().Length;
		while(num >= 0){
			int n = num % 10;
			Transform t = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
			t.renderer.material = Store.i.GetRes<Material>("other/fbx/Materials/" + n);
			t.localScale = scale;
			t.renderer.material.color = new Color(1, 1, 1, alpha);
			t.localPosition = new Vector3(NUMBER_WIDTH, 0, 0) * (i + 1);
			t.name = i.ToString();
			num = num / 10;
			i ++;
			if(i >= len){
				break;
			}
		}
		maxBit = maxBit < i ? i : maxBit;
		ResetPos();
	}
	
	public void ChgNumber(int num){
		int i = 0;
		int len = num.ToString().Length;
		while(num >= 0){
			int n = num % 10;
			// Reuses the child with this position's name and creates it only if absent, so the
			// same objects carry each new value.
			Transform t = numberTf.Find(i.ToString());
			if(t == null){
				t = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
				t.localPosition = Vector3.zero + new Vector3(NUMBER_WIDTH, 0, 0) * (i + 1);
				t.name = i.ToString();
			}
			t.renderer.material = Store.i.GetRes<Material>("other/fbx/Materials/" + n);
			t.renderer.enabled = true;
			t.localScale = scale;
			t.renderer.material.color = new Color(1, 1, 1, alpha);
			i ++;
			num = num / 10;
			if(i >= len){
				break;
			}
		}
		// 隐藏掉多余的Transform
		for(; i < maxBit; i ++){
			numberTf.Find(i + "").renderer.enabled = false;
		}
		maxBit = maxBit < i ? i : maxBit;
		ResetPos();
	}

	/// <summary>
	/// Covers positions 0 to maxBit-1 and the mark, if one is set.
	/// </summary>
	public void ChgAlpha(float alpha){
		this.alpha = alpha;
		for(int i = 0; i < maxBit; ++i){
			numberTf.Find(i + "").renderer.material.color = new Color(1, 1, 1, alpha);
		}
		if(!CommonUtils.IsEmpty(markName)){
			numberTf.Find(markName).renderer.material.color = new Color(1, 1, 1, alpha);
		}
	}

	public override void GC(){
		base.GC ();
		// Each renderer.material here is the renderer's own material, so it is destroyed before
		// the container and its children go.
		for(int i = maxBit - 1; i >= 0; --i){
			Tool.Destroy(numberTf.Find(i + "").renderer.material);
		}
		Tool.Destroy(numberTf.gameObject);
		numberTf = null;
	}
}
