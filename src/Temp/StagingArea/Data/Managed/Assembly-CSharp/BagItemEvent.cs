/*
 * Per-slot NGUI view for a bag entry. It carries the slot's skill, equipment, index and data, and
 * swaps the background and tag sprite names to show selection and choice state. The count label
 * starts hidden in Awake and appears only once SetNum writes a number. SetHide switches the tag
 * object on or off.
 */
using UnityEngine;
using System;

public class BagItemEvent : MonoBehaviour
{
    public UISprite bg;
    public UISprite  tag;
    public UILabel lb_num;

    [HideInInspector]
    public int posType;

    [HideInInspector]
    public Skill skill;
    [HideInInspector]
    public BagItem equipment;//装备类  
	[HideInInspector]
	public int bagIndex;  
    [HideInInspector]
    public object data;
	
	public static BagItemEvent _i;
	
	public static BagItemEvent i{
		get{
			return _i;
		}
	}
	
    // Use this for initialization
    void Awake () {
		// Every instance overwrites this shared static on Awake, so i points at whichever one
		// awakened last.
		_i = this;
        NGUITools.SetActive(lb_num.gameObject, false);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Selected(bool flag)
    {
        if (flag)
        {
            bg.spriteName = "select2";
        }
        else
        {
            bg.spriteName = "unselect2";
        }
    }
    public void SetChoice(bool flag)
    {
        if (flag)
        {
            tag.spriteName = "choice";
        }
        else
        {
            tag.spriteName = "unchoice";
        }
    }

    public void SetNum(int num) {
        lb_num.text = Convert.ToString(num);
        // This is the only place the label is activated, and it happens after its text is set.
        NGUITools.SetActive(lb_num.gameObject, true);
    }

    public void SetHide(bool flag)
    {
        // True shows the tag and false hides it.
        NGUITools.SetActive(tag.gameObject, flag);
    }




}
