/*
 * One grid row holding two ItemArr cells: GiftUp creates it, wires both cells to the drag camera
 * through InitParams, fills them, and destroys the right cell when the last gift has no partner.
 */
using UnityEngine;

public class ItemArrLine : MonoBehaviour {
    public GameObject left;
    public GameObject right;

	// Use this for initialization
	void Start () {

	}

    public void InitParams(GameObject target, UIDraggableCamera draggableCamera)
    {
        this.Target(left, target, draggableCamera);
        this.Target(right, target, draggableCamera);
    }

    private void Target(GameObject item, GameObject target, UIDraggableCamera draggableCamera)
    {
        item.GetComponent<UIDragCamera>().draggableCamera = draggableCamera;
    }

    public void InitLeftItem(BagItem data)
    {
        ItemArr itemScript = left.GetComponent<ItemArr>();
        itemScript.InitItem(data);
    }

    public void InitRightItem(BagItem data)
    {
        ItemArr itemScript = right.GetComponent<ItemArr>();
        itemScript.InitItem(data);
    }

    public void hideRightItem()
    {
        // Destroys rather than hides the right cell, so InitRightItem cannot be used on this row
        // afterwards.
        NGUITools.Destroy(right);
    }
	// Update is called once per frame
	void Update () {

	}
}
