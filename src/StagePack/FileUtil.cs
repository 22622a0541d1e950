namespace StagePack
{
	public class FileUtil
	{
		// The last segment of a path or URL.
		public static string GetFileName(string path)
		{
			return path.Substring(path.LastIndexOfAny(new char[] {'/', '\\'}) + 1);
		}
	}
}
