// Stand-in of the native plug-in's parameter block: the fields the game fills
// before it calls the device (purchase, invite, views).
public class NativeToolParam
{
	public string viewController;
	public string rwPath;

	public string itemId;
	public string itemName;
	public string itemDesc;
	public string itemPrice;
	public string productId;
	public string prodId;
	public int payChooseType;
	public string payJson;

	public string userid;
	public string userName;
	public string cookie;
	public string platId;
	public string platToken;
}
