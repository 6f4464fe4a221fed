/*
 * Holds the inclusive bounds, 1 to 10000000, that the game-coin amount setter in UCTrackContent
 * enforces.
 */
namespace com.pritadex.unicloud.unitysdk
{
	public sealed class UCConstants
	{
		public UCConstants ()
		{
		}

		public sealed class GameCoin
		{
			public GameCoin ()
			{
			}

			public sealed class Amount
			{
				public const long MIN = 1;
				public const long MAX = 10000000;

				public Amount()
				{			
				}
			}
		}
	}
}
