// Stand-in for the Google Play OBB Downloader plug-in (GooglePlayDownloader), which finds and fetches
// an Android app's expansion files. The game does not run on Android here: there is no expansion
// storage, so no path is known and nothing is fetched.
public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return false;
	}

	// The folder that holds the expansion files; null when there is no external storage.
	public static string GetExpansionFilePath()
	{
		return null;
	}

	// The main and patch expansion files in that folder; null when absent.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		return null;
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return null;
	}

	// Starts the download of the expansion files; off Android there is none to start.
	public static void FetchOBB()
	{
	}
}
