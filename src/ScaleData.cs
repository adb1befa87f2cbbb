using System.Linq;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Maps base positions to x pixels and back; PixelsPerBase is the zoom, so a larger value
    /// means more pixels per base.
    /// </summary>
    class ScaleData
    {
        public int MaxBase; //compensate for x's that are beyond this point, lock down this value
        public float MaxZoom; //lock down zoom much like base
        
        private int _BasePositionStart; //returns first base you're looking at, changes with mouse press
        private int _BasePositionEnd; //returns last base you're looking at
        private float _PixelsPerBase; //  quantifies how zoomed in we are
        private int _PixelBegin; //position of first base we're looking at on the screen
        private int _PixelEnd; //position of last base we're lookign at on the screen
        
        private int _PixelBorderLeft;
        private int _PixelBorderRight;
        
        private int _PixelBorderDown;
        private int _PixelBorderUp;
        
        //getters for local variables
        public int BasePositionStart { get { return _BasePositionStart; } set { _BasePositionStart = value;} }
        public int  BasePositionEnd { get { return _BasePositionEnd; } set { _BasePositionEnd = value; } }
        public float PixelsPerBase { get { return _PixelsPerBase; } set { _PixelsPerBase = value; } }
        public int PixelBegin { get { return _PixelBegin; } set { _PixelBegin = value; } }
        public int PixelEnd { get { return _PixelEnd; } set { _PixelEnd = value; } }
        public int PixelBorderLeft { get { return _PixelBorderLeft; } set { _PixelBorderLeft = value; } }
        public int PixelBorderRight { get { return _PixelBorderRight; } set { _PixelBorderRight = value; } }
        public int PixelBorderDown { get { return _PixelBorderDown; } set { _PixelBorderDown = value; } }
        public int PixelBorderUp { get { return _PixelBorderUp; } set { _PixelBorderUp = value; } }
                
        //constructor, initializes starting position
        public ScaleData(Form1 myForm1)
        {
            MaxZoom = 500000.0f;
            PixelBegin = 100;
            PixelBorderLeft = PixelBegin;
            PixelEnd = 620;
            // The right border is stored as a distance from the form's right edge so
            // ChangeScreenSize can keep it when the window resizes.
            PixelBorderRight = myForm1.Width - PixelEnd;
            PixelBorderUp = 90;
            PixelBorderDown = 110;
            // 5 / 64000 gives 520 pixels across 6,656,000 bases, so the first view ends at base
            // 11,933,900.
            PixelsPerBase = (float)(5 / 64000.0);
            BasePositionStart = 5277900;
            BasePositionEnd = BasePositionStart + (int)((PixelEnd - PixelBegin) / PixelsPerBase);
            MaxBase = 247000000;
        }

        //sets start base position and changes end position based on zoom level
        public void ChangeBasePositionStart(int new_start)
        {
            //we have our new start, called by a dragging motion
            BasePositionStart = new_start;

            //end base position is start position + size of our pixel region divided by the zoom factor
            BasePositionEnd = BasePositionStart + (int)((PixelEnd - PixelBegin) / PixelsPerBase);

            //update things so we don't go where we don't want to go
            ValidateBaseStartEnd();
        }

        // changes start and end base position when the user chooses to change the random base position
        public void ChangeBasePositionCenter(int new_center)
        {
            // BaseRange is half the track width in pixels; dividing by the scale gives half the
            // visible span in bases.
            int BaseRange = (PixelEnd - PixelBegin) / 2;
            BasePositionStart = new_center - (int)(BaseRange / PixelsPerBase);
            BasePositionEnd = new_center + (int)(BaseRange / PixelsPerBase);
            ValidateBaseStartEnd();
        }

        //changes the zoom, reassigns start and end position based on zoom, called by user
        public void ChangeZoom(float new_zoom)
        {
            //set reference values to keep zoomed box in the center
            int BaseRange = (PixelEnd - PixelBegin) / 2;
            // The centre is kept so zooming grows or shrinks the view around it instead of around
            // the left edge.
            int OldCenter = BasePositionStart + (BasePositionEnd - BasePositionStart) / 2;

            //give it a new zoom
            PixelsPerBase = new_zoom;

            //give it the new boundaries
            BasePositionStart = OldCenter - (int)(BaseRange / PixelsPerBase);
            BasePositionEnd = OldCenter + (int)(BaseRange / PixelsPerBase);

            ValidateBaseStartEnd();
        }

        //get the pixel location from a base position
        public int GetXPixelLocation(int BasePosition)
        {
            // The result may fall outside PixelBegin..PixelEnd for bases outside the view; the int
            // cast truncates toward zero.
            return PixelBegin + (int)((BasePosition - BasePositionStart) * PixelsPerBase);
        }

        //get base location from a pixel position
        public int GetBaseFromXPixel(int x_pixel)
        {
            // Inverse of GetXPixelLocation, so a round trip can be off by the truncation.
            return BasePositionStart + (int)((x_pixel - PixelBegin) / PixelsPerBase);
        }
        
        //update when the user changes the screen size
        public void ChangeScreenSize(int new_height, int new_width)
        {
            // Only the width matters; the right border distance set in the constructor fixes the
            // new PixelEnd.
            PixelEnd = new_width - PixelBorderRight;
            ChangeBasePositionStart(BasePositionStart);
        }
        
        //called whenever trying to change values, called often so that we don't try to display non-existant sections of chromosone
        public void ValidateBaseStartEnd()
        {
            // Running past MaxBase jumps the view back to base 0, with the end rebuilt from the
            // start at the same zoom. ChangeBasePositionStart would do the same but call back here,
            // without end once the view is wider than the chromosome.
            if (BasePositionEnd > MaxBase)
            {
                BasePositionStart = 0;
                BasePositionEnd = BasePositionStart + (int)((PixelEnd - PixelBegin) / PixelsPerBase);
            }
            if (BasePositionStart < 0) ChangeBasePositionStart(0);
        }
    }
}
