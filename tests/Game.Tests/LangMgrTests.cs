using Xunit;

// xml/lang/cn: the strings every screen shows, read at Global.Awake
public class LangMgrTests
{
	[Fact]
	public void ParsesLanguageFileKeepingTheFirstOfEachIdAndItsLineBreaks()
	{
		LangMgr.xml = "<root><m id=\"t1\" content=\"a\\nb\"/><m id=\"t1\" content=\"later\"/><m id=\"t2\" content=\"c\"/></root>";

		Assert.Equal("a\nb", LangMgr.GetMsgContent("t1"));
		Assert.Equal("c", LangMgr.GetMsgProp("t2").msgContent);
		Assert.Equal(string.Empty, LangMgr.GetMsgContent("none"));
		Assert.Null(LangMgr.GetMsgProp(""));
	}
}
