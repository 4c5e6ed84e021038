// Stand-in for the host's Autodesk.AutoCAD.Colors: a color by AutoCAD Color Index or by red, green and blue, and a transparency.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195
    }

    // a color as it was given: an index of the AutoCAD palette (ByAci) or red, green and blue (ByColor);
    // the other form is read from the palette (for a true color: the palette's nearest index)
    public sealed partial class Color : IDisposable
    {
        private static readonly string[] indexNames = { null, "red", "yellow", "green", "cyan", "blue", "magenta", "white" };

        private short colorIndex = 7;
        private byte red;
        private byte green;
        private byte blue;

        public ColorMethod ColorMethod { get; set; } = ColorMethod.ByAci;

        public short ColorIndex
        {
            get => ColorMethod != ColorMethod.ByColor ? colorIndex : NearestIndex(red, green, blue);
            set => colorIndex = value;
        }

        public byte Red
        {
            get => IsByAci ? Palette(colorIndex).R : red;
            set => red = value;
        }

        public byte Green
        {
            get => IsByAci ? Palette(colorIndex).G : green;
            set => green = value;
        }

        public byte Blue
        {
            get => IsByAci ? Palette(colorIndex).B : blue;
            set => blue = value;
        }

        public bool IsByAci => ColorMethod == ColorMethod.ByAci;

        public System.Drawing.Color ColorValue => System.Drawing.Color.FromArgb(Red, Green, Blue);

        // an index by its name (1 to 7) or its number, a true color as "r,g,b"
        public string ColorNameForDisplay
        {
            // A ByLayer or ByBlock color comes out as "0,0,0" here, where AutoCAD gives BYLAYER or
            // BYBLOCK.
            get
            {
                if (!IsByAci)
                {
                    return red + "," + green + "," + blue;
                }
                return colorIndex >= 1 && colorIndex < indexNames.Length ? indexNames[colorIndex] : colorIndex.ToString();
            }
        }

        /// <summary>
        /// This stub gives the display name; in AutoCAD ColorName is the color book name, empty for
        /// a color not taken from a book.
        /// </summary>
        public string ColorName => ColorNameForDisplay;

        public static Color FromRgb(byte red, byte green, byte blue) =>
            new Color { ColorMethod = ColorMethod.ByColor, red = red, green = green, blue = blue };

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) =>
            new Color { ColorMethod = colorMethod, colorIndex = colorIndex };

        public void Dispose()
        {
        }

        // the AutoCAD palette: 1-9 named colors, 10-249 hues in 15 degree steps (five shades, each full and
        // half saturated), 250-255 grays
        internal static System.Drawing.Color Palette(short index)
        {
            switch (index)
            {
                case 1: return System.Drawing.Color.FromArgb(255, 0, 0);
                case 2: return System.Drawing.Color.FromArgb(255, 255, 0);
                case 3: return System.Drawing.Color.FromArgb(0, 255, 0);
                case 4: return System.Drawing.Color.FromArgb(0, 255, 255);
                case 5: return System.Drawing.Color.FromArgb(0, 0, 255);
                case 6: return System.Drawing.Color.FromArgb(255, 0, 255);
                case 7: return System.Drawing.Color.FromArgb(255, 255, 255);
                case 8: return System.Drawing.Color.FromArgb(128, 128, 128);
                case 9: return System.Drawing.Color.FromArgb(192, 192, 192);
            }
            if (index >= 250 && index <= 255)
            {
                int gray = (int)(51 + (index - 250) * 40.8);
                return System.Drawing.Color.FromArgb(gray, gray, gray);
            }
            if (index < 10 || index > 249)
            {
                return System.Drawing.Color.FromArgb(0, 0, 0);
            }
            double[] shades = { 255, 204, 153, 127.5, 76.5 };
            double max = shades[index % 10 / 2];
            double min = index % 2 == 1 ? max / 2 : 0;
            double hue = (index / 10 - 1) * 15.0;
            int sector = (int)(hue / 60);
            double f = (hue - sector * 60) / 60;
            double rising = min + (max - min) * f;
            double falling = max - (max - min) * f;
            double[] rgb;
            switch (sector)
            {
                case 0: rgb = new[] { max, rising, min }; break;
                case 1: rgb = new[] { falling, max, min }; break;
                case 2: rgb = new[] { min, max, rising }; break;
                case 3: rgb = new[] { min, falling, max }; break;
                case 4: rgb = new[] { rising, min, max }; break;
                default: rgb = new[] { max, min, falling }; break;
            }
            return System.Drawing.Color.FromArgb((int)rgb[0], (int)rgb[1], (int)rgb[2]);
        }

        // the palette index (1-255) nearest to red, green and blue
        internal static short NearestIndex(byte red, byte green, byte blue)
        {
            short nearest = 1;
            int best = int.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                System.Drawing.Color c = Palette(i);
                int distance = (c.R - red) * (c.R - red) + (c.G - green) * (c.G - green) + (c.B - blue) * (c.B - blue);
                if (distance < best)
                {
                    best = distance;
                    nearest = i;
                }
            }
            return nearest;
        }
    }

    // a color as an entity holds it; the palette index nearest to red, green and blue
    public struct EntityColor
    {
        public static short LookUpAci(byte red, byte green, byte blue) => Color.NearestIndex(red, green, blue);
    }

    // a layer's transparency, copied from layer to layer as a whole
    public partial class Transparency
    {
    }
}
