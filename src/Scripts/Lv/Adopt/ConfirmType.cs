// Layouts of ConfirmUi.iLayout (passed as its int type).
public class ConfirmType
{
	public const int Buy = 1;
}
