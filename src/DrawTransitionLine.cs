/*
 * Paints one horizontal strip of ancestry transitions for the current ScaleData window onto a
 * Form1. Each transition becomes a rectangle at a fixed y centre, with a solid colour for
 * anc_index1 above the line and one for anc_index2 below it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



namespace WindowsFormsApplication1
{
    class DrawTransitionLine
    {
        TransitionList mTransitionList;
        private int iYPixelPosition;
        private int iPixelHeight;
        private bool isVisible;
        private ScaleData mScale;
        private IndexToColorList mColors;


        public DrawTransitionLine(TransitionList transitions, ScaleData scale, IndexToColorList color_list, int y_pixel_position, int pixel_height, bool visibility) {
            mTransitionList = transitions;
            mScale = scale;
            iYPixelPosition = y_pixel_position;
            iPixelHeight = pixel_height;
            isVisible = visibility;
            mColors = color_list;
        }

        /// <summary>
        /// Draws through CreateGraphics and disposes it at the end. The output is not kept across a
        /// form repaint.
        /// </summary>
        public void Draw(Form1 myForm) {
            Graphics g = myForm.CreateGraphics();
            List<TransitionInfo> drawTransitions;
            drawTransitions = mTransitionList.GetTransitionsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
            SolidBrush colorUp, colorDown;
            Rectangle myRectUp, myRectDown;
            int x_start, x_end;

            foreach (TransitionInfo transition in drawTransitions) {
                // Solid brushes come from the colour list and are not disposed here.
                colorUp=mColors.GetSolidBrush(transition.anc_index1);
                colorDown=mColors.GetSolidBrush(transition.anc_index2);
                // Transitions are not cut to any gene region, only clipped to the pixel range. The
                // +1 makes the last base's pixel part of the rectangle.
                x_start = RectHelper.ClipMin(mScale.PixelBegin, mScale.GetXPixelLocation(transition.iBaseStart));
                x_end = RectHelper.ClipMax(mScale.PixelEnd, mScale.GetXPixelLocation(transition.iBaseEnd) + 1);
                // Forces at least one pixel of width when both ends land on the same pixel.
                if (x_end == x_start)
                    x_end = x_start + 1;
                // Upper rectangle spans iPixelHeight above the centre line and the lower one spans
                // the same height below it.
                myRectUp=RectHelper.MakeRectangle(x_start,x_end,iYPixelPosition,iPixelHeight);
                myRectDown = RectHelper.MakeRectangle(x_start, x_end, iYPixelPosition, -iPixelHeight);
                g.FillRectangle(colorUp, myRectUp);
                g.FillRectangle(colorDown, myRectDown);
            }
            g.Dispose();

        }
    }
}
