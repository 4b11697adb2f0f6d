// Callbacks of the message boxes (MsgConfirmUI, TaskComUI, AwardTip): each gets the parameter given with it.
public delegate void OkFunction(object param);
public delegate void CancelFunction(object param);
public delegate void CloseFunction(object param);
public delegate void PrepareFunction(object param);
