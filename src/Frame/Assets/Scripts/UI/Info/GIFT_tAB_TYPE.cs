// What GiftUI opens on from a cat's friend list (its int opening type).
public class GIFT_tAB_TYPE
{
	public const int QE_HUA = GiftUI.TYPE_SHOW_SEND_INTER_UI;	// ask for flowers: choose a gift for the interaction
	public const int SEE = GiftUI.TYPE_SHOW_REC_UI;			// see a gift received
}
