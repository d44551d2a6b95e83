/*
 * Returns true with the given percent chance: 25 passes about a quarter of the time, and 100
 * always passes.
 */
using System;

namespace DropEditor.com
{
    public class PercentageRoll
    {
		private static readonly Random RANDOM = new Random();

		public static bool roll(float percentage)
		{

			if (percentage > 100 || percentage < 0)
				throw new Exception("Value must be between 0 and 100");

			return percentage >= (float) (RANDOM.NextDouble() * 100);
		}
    }
}
