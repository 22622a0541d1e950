/*
 * Two state ids, 100 and 101, as integer constants.
 */
namespace WarpUtils
{
	public class PlayerStateConsts
	{
		public class Name
		{
			public const int Dizzy = 100;
			public const int BackToNormal = 101;
		}
	}
}
