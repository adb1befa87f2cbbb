/*
 * Small integer helpers for clamping pixel positions and for building rectangles that grow up or
 * down from a centre line.
 */
using System.Drawing;


namespace WindowsFormsApplication1
{
    public static class RectHelper
    {
        public static int ClipMin(int min, int value) {
            if (value < min)
                value = min;
            return value;
        }

        public static int ClipMax(int max, int value) {
            if (value > max)
                value = max;
            return value;
        }
        /// <summary>
        /// Example with centre 100: an offset of 6 gives y 94 and height 6, above the line. An
        /// offset of -6 gives y 100 and height 6, below it. A zero offset gives a zero-height
        /// rectangle at the centre.
        /// </summary>
        public static Rectangle MakeRectangle(int x_start, int x_end, int center_y, int y_offset) {
            if (y_offset > 0)
                return new Rectangle(x_start, center_y - y_offset, x_end - x_start, y_offset);
            else
                return new Rectangle(x_start, center_y, x_end - x_start, -y_offset);
        }
    }
}
