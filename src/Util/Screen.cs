/*
 * Holds the original screen width and height in static fields shared by the whole program; both
 * read 0 until something assigns them.
 */
using UnityEngine;

namespace Util
{
	public class Screen
	{
        private static int _orginScreenWidth = 0;

        public static int OriginWidth
        {
            get { return Screen._orginScreenWidth; }
            set { Screen._orginScreenWidth = value; }
        }

		private static int _orginScreenHeight;

        public static int OriginHeight
        {
            get { return Screen._orginScreenHeight; }
            set { Screen._orginScreenHeight = value; }
        }
	}
}
