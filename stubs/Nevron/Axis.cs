// Stand-in for the Nevron chart's axes, scales, stripes and cursors, which is not served: members the
// code reads hold their values, settings that nothing reads are taken and dropped; nothing is drawn.
using System;
using System.Drawing;
using System.Linq;
using Nevron.GraphicsCore;

namespace Nevron.Chart
{
    public class NAxis
    {
        private readonly NChart m_Chart;

        internal NAxis(NChart chart, int axisId, AxisOrientation orientation)
        {
            m_Chart = chart;
            AxisId = axisId;
            Orientation = orientation;
            Visible = true;
            ScrollBar = new NAxisScrollBar();
            Cursors = new NCollection<NAxisCursor>();
            Stripes = new NAxisStripeCollection();
            View = new NContentAxisView();
        }

        public int AxisId { get; private set; }

        public AxisOrientation Orientation { get; private set; }

        public bool Visible { get; set; }

        public NScaleConfigurator ScaleConfigurator { get; set; }

        public NAxisAnchor Anchor { get; set; }

        public NAxisView View { get; set; }

        public NAxisScrollBar ScrollBar { get; private set; }

        public NAxisPagingView PagingView { get; set; }

        public NCollection<NAxisCursor> Cursors { get; private set; }

        public NAxisStripeCollection Stripes { get; private set; }

        /// <summary>
        /// The range shown: the fixed range of an NRangeAxisView, else the range of the values of the
        /// series displayed on this axis.
        /// </summary>
        internal NRange1DD GetViewRange()
        {
            var rangeView = View as NRangeAxisView;
            if (rangeView != null)
                return rangeView.Range;
            var values = m_Chart.Series.OfType<NSeries>()
                                .Where(s => s.IsDisplayedOnAxis(AxisId))
                                .SelectMany(s => Orientation == AxisOrientation.X ? s.GetXValues() : s.Values)
                                .ToList();
            return values.Count == 0 ? new NRange1DD(0, 1) : new NRange1DD(values.Min(), values.Max());
        }
    }

    public class NAxisCollection : NCollection<NAxis>
    {
        private readonly NChart m_Chart;

        internal NAxisCollection(NChart chart)
        {
            m_Chart = chart;
        }

        public NAxis AddCustomAxis(AxisOrientation orientation, AxisDockZone dockZone)
        {
            var axis = new NAxis(m_Chart, 100 + Count, orientation) { Anchor = new NDockAxisAnchor(dockZone) };
            Add(axis);
            return axis;
        }
    }

    public struct NRange1DD
    {
        public NRange1DD(double begin, double end) : this()
        {
            Begin = begin;
            End = end;
        }

        public double Begin { get; set; }

        public double End { get; set; }
    }

    public abstract class NAxisAnchor
    {
    }

    public class NDockAxisAnchor : NAxisAnchor
    {
        /// <summary>
        /// The dock zone passed in is dropped in this stub, while Nevron docks the axis in that
        /// zone of the chart.
        /// </summary>
        public NDockAxisAnchor(AxisDockZone dockZone)
        {
        }
    }

    public abstract class NAxisView
    {
    }

    public class NContentAxisView : NAxisView
    {
    }

    public class NRangeAxisView : NAxisView
    {
        public NRangeAxisView(NRange1DD range)
        {
            Range = range;
        }

        public NRange1DD Range { get; private set; }
    }

    public abstract class NAxisPagingView
    {
    }

    public class NDateTimeAxisPagingView : NAxisPagingView
    {
    }

    public class NNumericAxisPagingView : NAxisPagingView
    {
    }

    public class NScrollBarButton
    {
        public bool Visible { get; set; }
    }

    public class NAxisScrollBar
    {
        public NAxisScrollBar()
        {
            ResetButton = new NScrollBarButton();
        }

        public bool Visible { get; set; }

        public bool ShowSliders { get; set; }

        public bool ShowResetButtonAtEnd { get; set; }

        public NScrollBarButton ResetButton { get; private set; }
    }

    public class NAxisStripe
    {
        public NFillStyle FillStyle { get; set; }

        public double From { get; set; }

        public double To { get; set; }

        public string Text { get; set; }

        public ContentAlignment TextAlignment { get; set; }

        public NPointL TextOffset { get; set; }
    }

    public class NAxisStripeCollection : NCollection<NAxisStripe>
    {
        public NAxisStripe Add(double from, double to)
        {
            var stripe = new NAxisStripe { From = from, To = to };
            Add((object)stripe);
            return stripe;
        }
    }

    public class NAxisCursor
    {
        private double m_Value;

        public NAxisCursor()
        {
            StrokeStyle = new NStrokeStyle();
        }

        public event EventHandler ValueChanged;

        public double Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                    return;
                m_Value = value;
                var handler = ValueChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public NStrokeStyle StrokeStyle { get; private set; }

        public int BeginEndAxis { get; set; }

        public MouseAction SynchronizeOnMouseAction { get; set; }
    }

    public class NScaleTitleStyle
    {
        public string Text { get; set; }
    }

    public struct NScaleLabelAngle
    {
        public NScaleLabelAngle(ScaleLabelAngleMode mode, float angle) : this()
        {
            Mode = mode;
            Angle = angle;
        }

        public ScaleLabelAngleMode Mode { get; private set; }

        public float Angle { get; private set; }
    }

    public class NScaleLabelStyle
    {
        public NScaleLabelAngle Angle { get; set; }
    }

    public class NScaleGridStyle
    {
        public NScaleGridStyle()
        {
            LineStyle = new NStrokeStyle();
            ShowAtWalls = new ChartWallType[0];
        }

        public ChartWallType[] ShowAtWalls { get; set; }

        public NStrokeStyle LineStyle { get; private set; }
    }

    public abstract class NScaleConfigurator
    {
        protected NScaleConfigurator()
        {
            Title = new NScaleTitleStyle();
            LabelStyle = new NScaleLabelStyle();
            MajorGridStyle = new NScaleGridStyle();
            LabelFitModes = new LabelFitMode[0];
        }

        public NScaleTitleStyle Title { get; set; }

        public NScaleLabelStyle LabelStyle { get; private set; }

        public NScaleGridStyle MajorGridStyle { get; private set; }

        public NLength MinTickDistance { get; set; }

        public MajorTickMode MajorTickMode { get; set; }

        public bool InflateViewRangeBegin { get; set; }

        public bool InflateViewRangeEnd { get; set; }

        public LabelFitMode[] LabelFitModes { get; set; }

        public LabelGenerationMode LabelGenerationMode { get; set; }
    }

    public class NDateTimeScaleConfigurator : NScaleConfigurator
    {
        public bool EnableUnitSensitiveFormatting { get; set; }

        public NDateTimeUnit[] AutoDateTimeUnits { get; set; }
    }

    public class NLinearScaleConfigurator : NScaleConfigurator
    {
        public bool RoundToTickMax { get; set; }

        public bool RoundToTickMin { get; set; }
    }
}
