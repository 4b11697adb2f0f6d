// Layouts of ConfirmUi.iLayout (passed as its int type): Buy is a shop's goods bought, beside ConfirmUi's own TYPE_SHOP
// (a dog adopted) and TYPE_GIFT.
public class ConfirmType
{
	public const int Buy = 3;
}
