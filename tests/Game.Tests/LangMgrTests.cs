/*
 * Tests the language loader twice: once by parsing a tiny XML set put straight into LangMgr.xml,
 * and once by scanning every .cs file under src for text keys and message ids that must all
 * resolve once a game start has loaded the texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// xml/lang/cn: the strings every screen shows, read at Global.Awake; xml/lang/msg_prop: the alerts' texts
[Collection("game")]
public class LangMgrTests
{
	readonly GameRun run;

	public LangMgrTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ParsesLanguageFileKeepingTheFirstOfEachIdAndItsLineBreaks()
	{
		// Id t1 appears twice: the first entry wins, and its escaped \n comes back as a real line
		// break.
		LangMgr.xml = "<root><m id=\"t1\" content=\"a\\nb\"/><m id=\"t1\" content=\"later\"/><m id=\"t2\" content=\"c\"/></root>";

		Assert.Equal("a\nb", LangMgr.GetMsgContent("t1"));
		Assert.Equal("c", LangMgr.GetMsgProp("t2").msgContent);
		Assert.Equal(string.Empty, LangMgr.GetMsgContent("none"));
		Assert.Null(LangMgr.GetMsgProp(""));
	}

	[Fact]
	public void EveryTextKeyAndMessageIdTheCodeReadsHasItsTextOnceTheStartHasLoadedThem()
	{
		if (run.P == null) run.Start();
		// Walks up from the test binaries until some parent folder holds src/Assets/Resources.
		var src = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(src.FullName, "src", "Assets", "Resources"))) src = src.Parent;
		string root = Path.Combine(src.FullName, "src");
		// the ids that MsgConfirmUI.Next words itself; lines naming tasks or declaring constants hold task and NPC ids, not messages
		var own = Regex.Matches(File.ReadAllText(Path.Combine(root, "Scripts", "UI", "MsgConfirmUI.cs")), "case \"(\\d+)\":").Select(m => m.Groups[1].Value).ToHashSet();
		var lines = Directory.GetFiles(root, "*.cs", SearchOption.AllDirectories).SelectMany(File.ReadLines).ToList();
		var keys = lines.SelectMany(l => Regex.Matches(l, "LangMgr\\.GetMsgContent\\(\"([^\"]*)\"\\)")).Select(m => m.Groups[1].Value).Distinct();
		// Message ids are quoted five-digit numbers starting with 1, such as "10263".
		var ids = lines.Where(l => !Regex.IsMatch(l, "Task|TASK|const string|NPC_")).SelectMany(l => Regex.Matches(l, "\"(1\\d{4})\"")).Select(m => m.Groups[1].Value).Distinct();

		Assert.Empty(keys.Where(k => LangMgr.GetMsgContent(k) == string.Empty));
		Assert.Empty(ids.Where(id => !own.Contains(id) && string.IsNullOrEmpty(MsgManager.GetMsgContent(id))));
		// The count floor makes sure the scans actually found keys and ids, so the two empty
		// checks above cannot pass on nothing.
		Assert.True(keys.Count() > 900 && ids.Count() > 250);
	}
}
