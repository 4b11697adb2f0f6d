// Callback of TipDlg's buttons: gets the parameter given with it.
public delegate void BtnClickCall(object param);
