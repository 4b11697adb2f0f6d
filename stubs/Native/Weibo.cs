using System.Collections.Generic;

// Stand-in of the Sina Weibo social service: a post (text and picture) is
// accepted and kept here in memory, as the service would keep it on the wall.
public class Weibo
{
	private static Weibo _i;
	public static Weibo i
	{
		get
		{
			if (_i == null) _i = new Weibo();
			return _i;
		}
	}

	public class Post
	{
		public string text;
		public string imgPath;
	}

	public readonly List<Post> posts = new List<Post>();

	public void UploadImg(string text, string imgPath)
	{
		posts.Add(new Post { text = text, imgPath = imgPath });
		UnityEngine.Debug.Log("[Weibo.UploadImg] " + text + " (" + imgPath + ")");
	}
}
