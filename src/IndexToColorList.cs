/*
 * Builds seven colors and, for each, an upward-hatched, a downward-hatched and a solid brush. They
 * are kept in parallel lists, so one index picks the same color in every getter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WindowsFormsApplication1
{
    class IndexToColorList
    {
        List<Color> IndexToColor;
        List<HatchBrush> DownwardBrushList;
        List<HatchBrush> UpwardBrushList;
        List<SolidBrush> RegularBrushList;

        public IndexToColorList()
        {
            DownwardBrushList = new List<HatchBrush>();
            UpwardBrushList = new List<HatchBrush>();
            RegularBrushList = new List<SolidBrush>();
            IndexToColor = new List<Color>();
            IndexToColor.Add(Color.Blue);
            IndexToColor.Add(Color.Red);
            IndexToColor.Add(Color.Yellow);
            IndexToColor.Add(Color.Green);
            IndexToColor.Add(Color.Violet);
            IndexToColor.Add(Color.Pink);
            IndexToColor.Add(Color.White);
            // The hatch brushes draw the color as foreground lines over a black background. All
            // brushes are made once here, and the same instances are handed out on every call.
            for (int i = 0; i < IndexToColor.Count; i++)
            {
                UpwardBrushList.Add(new HatchBrush(HatchStyle.DarkUpwardDiagonal, IndexToColor[i], Color.Black));
                DownwardBrushList.Add(new HatchBrush(HatchStyle.DarkDownwardDiagonal, IndexToColor[i], Color.Black));
                RegularBrushList.Add(new SolidBrush(IndexToColor[i]));
            }
        }
        /// <summary>
        /// Any index outside 0 to 6 throws ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public HatchBrush GetUpwardDiagBrush(int index)
        {
            return UpwardBrushList[index];
        }
        public HatchBrush GetDownwardDiagBrush(int index)
        {
            return DownwardBrushList[index];
        }
        public SolidBrush GetSolidBrush(int index)
        {
            return RegularBrushList[index];
        }
        public Color GetColorFromIndex(int index)
        {
            return IndexToColor[index];
        }
    }
}
