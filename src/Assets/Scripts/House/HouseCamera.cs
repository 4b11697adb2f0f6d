using UnityEngine;

public class HouseCamera : BaseCam
{
    public float initX;
    public float initY;
    /// <summary>
    /// Set only in Start, so any InitPosi call before Start returns without moving the camera.
    /// </summary>
    public bool isInit;
    public float moveX;
    public bool isMoveX;
    public float moveTimeX;
    public float moveSpeedX;
    public float moveY;
    public float minY;
    public float maxY;
    public bool isMoveY;
    public float moveTimeY;
    public float moveSpeedY;
    public void Start()
    {
        isInit = true;
        initX = Tool.CompX(this);
        initY = Tool.CompY(this);
        InitPosi();
    }
    public override void InitPosi()
    {
        if (!isInit)
        {
            return;
        }
        Tool.CompXY(this, initX, initY);
        moveX = initX;
        moveY = initY;
        // Vertical limits sit around the start height: initY 10 gives minY 2 and maxY 26, and
        // MoveY2 clamps every target into that range.
        minY = moveY - 8;
        maxY = moveY + 16;
    }
    public void Update()
    {
        if (isMoveX)
        {
            MoveX();
        }
        if (isMoveY)
        {
            MoveY();
        }
    }
    public override void MoveX(float delta)
    {
        MoveX2(moveX + delta);
        // Overrides the 0.3 that MoveX2 just set, so relative moves settle faster than absolute
        // ones.
        moveTimeX = 0.2f;
    }
    public override void MoveX2(float tar)
    { 
        moveX = House.i.ValidScopeX(tar, 15);
        isMoveX = true;
        moveTimeX = 0.3f;
    }
    public override void RevertX()
    {
        // Only starts a move when re-checking the current target with -10 changes it.
        float tar = House.i.ValidScopeX(moveX, -10);
        if (tar == moveX)
        {
            return;
        }
        MoveX2(tar);
    }
    private void MoveX()
    {
        float cur = Tool.CompX(this);
        // Within 1 unit the move ends: the target becomes the current position and the velocity
        // resets, so the next move starts from rest.
        if (Mathf.Abs(cur - moveX) < 1)
        {
            isMoveX = false;
            moveSpeedX = 0;
            moveX = cur;
            return;
        }
        // SmoothDamp keeps its velocity in moveSpeedX between frames through the ref argument.
        float newX = Mathf.SmoothDamp(cur, moveX, ref moveSpeedX, moveTimeX);
        Tool.CompX(this, newX);
    }
    public override void MoveY(float delta)
    {
        MoveY2(moveY+delta);
        moveTimeY = 0.2f;
    }
    public override void MoveY2(float tar)
    {
        moveY = Mathf.Clamp(tar, minY, maxY);
        isMoveY = true;
        moveTimeY = 0.3f;
    }
    public override void RevertY()
    {

    }
    private void MoveY()
    {
        float cur = Tool.CompY(this);
        // Same 1-unit stop rule as the horizontal move.
        if (Mathf.Abs(cur - moveY) < 1)
        {
            isMoveY = false;
            moveSpeedY = 0;
            moveY = cur;
            return;
        }
        float newY = Mathf.SmoothDamp(cur, moveY, ref moveSpeedY, moveTimeY);
        Tool.CompY(this, newY);
    }
    public void OnPostRender()
    {
        // Unity calls this after the camera renders; NPaintUI runs before PaintMgr.
        NPaintUI.iPostRender();
        PaintMgr.i.PostRender();

    }
}
