// Stand-in for Nevron.GraphicsCore (lengths, points, fill and stroke styles), which is not served:
// plain value holders; nothing is drawn.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public enum NGraphicsUnit
    {
        Pixel,
        Point
    }

    public enum NRelativeUnit
    {
        ParentPercentage
    }

    public enum ShapeRenderingMode
    {
        None,
        All
    }

    public enum LinePattern
    {
        Solid,
        Dot
    }

    public struct NLength
    {
        public NLength(float value) : this(value, NGraphicsUnit.Point)
        {
        }

        public NLength(float value, NGraphicsUnit unit) : this()
        {
            Value = value;
            Unit = unit;
        }

        public NLength(float value, NRelativeUnit unit) : this()
        {
            Value = value;
            IsRelative = true;
        }

        public float Value { get; private set; }

        public NGraphicsUnit Unit { get; private set; }

        /// <summary>
        /// True for a percentage of the parent.
        /// </summary>
        internal bool IsRelative { get; private set; }

        /// <summary>
        /// The length in pixels, against a parent of the given size in pixels.
        /// </summary>
        internal float ToPixels(float parentPixels)
        {
            if (IsRelative)
                return parentPixels * Value / 100f;
            // Points are taken at 96 pixels per inch on any display, so 12 points give 16 pixels;
            // Nevron converts with the resolution of the device it draws on.
            return Unit == NGraphicsUnit.Point ? Value * 96f / 72f : Value;
        }
    }

    public struct NPointF
    {
        public NPointF(float x, float y) : this()
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public struct NPointL
    {
        public NPointL(float x, float y) : this(new NLength(x, NGraphicsUnit.Pixel), new NLength(y, NGraphicsUnit.Pixel))
        {
        }

        public NPointL(NLength x, NLength y) : this()
        {
            X = x;
            Y = y;
        }

        public NLength X { get; set; }

        public NLength Y { get; set; }
    }

    public struct NSizeL
    {
        public NSizeL(NLength width, NLength height) : this()
        {
            Width = width;
            Height = height;
        }

        public NLength Width { get; set; }

        public NLength Height { get; set; }
    }

    public abstract class NFillStyle
    {
    }

    public class NColorFillStyle : NFillStyle
    {
        public NColorFillStyle(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class NStrokeStyle
    {
        public NLength Width { get; set; }

        public Color Color { get; set; }

        public LinePattern Pattern { get; set; }
    }
}
