// Callback run when the player confirms in ChildrenActivityUI.
public delegate void CallOKBack();
