// Stand-in for the Nevron chart's panels, charts, series, legends and tools, which is not served: members
// the code reads hold their values, settings that nothing reads are taken and dropped; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Chart
{
    public interface INChartControl
    {
        NChartCollection Charts { get; }

        NLegendCollection Legends { get; }

        NPanelCollection Panels { get; }
    }

    public abstract class NPanel
    {
        internal Control Owner { get; set; }
    }

    public class NContentPanel : NPanel
    {
        public NContentPanel()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }

    public class NPanelCollection : NCollection<NPanel>
    {
        private readonly Control m_Owner;

        public NPanelCollection(Control owner)
        {
            m_Owner = owner;
        }

        protected override void OnAdded(NPanel item)
        {
            item.Owner = m_Owner;
        }
    }

    /// <summary>
    /// The charts among the panels, in panel order.
    /// </summary>
    public class NChartCollection
    {
        private readonly NPanelCollection m_Panels;

        public NChartCollection(NPanelCollection panels)
        {
            m_Panels = panels;
        }

        public NChart this[int index]
        {
            get { return m_Panels.OfType<NChart>().ElementAt(index); }
        }
    }

    /// <summary>
    /// The legends among the panels, in panel order.
    /// </summary>
    public class NLegendCollection
    {
        private readonly NPanelCollection m_Panels;

        public NLegendCollection(NPanelCollection panels)
        {
            m_Panels = panels;
        }

        public NLegend this[int index]
        {
            get { return m_Panels.OfType<NLegend>().ElementAt(index); }
        }

        public NLegend Add()
        {
            var legend = new NLegend();
            m_Panels.Add(legend);
            return legend;
        }

        public void Clear()
        {
            foreach (var legend in m_Panels.OfType<NLegend>().ToList())
                m_Panels.Remove(legend);
        }
    }

    public class NProjection
    {
        /// <summary>
        /// Empty here, so the projection is never changed; in Nevron this applies the named preset
        /// to the chart's projection.
        /// </summary>
        public void SetPredefinedProjection(PredefinedProjection projection)
        {
        }
    }

    public class NPlotArea
    {
        private readonly NChart m_Chart;

        internal NPlotArea(NChart chart)
        {
            m_Chart = chart;
        }

        /// <summary>
        /// The chart's place in its control, from Location and Size.
        /// </summary>
        internal RectangleF Bounds
        {
            get
            {
                var size = m_Chart.Owner != null ? m_Chart.Owner.ClientSize : Size.Empty;
                return new RectangleF(m_Chart.Location.X.ToPixels(size.Width), m_Chart.Location.Y.ToPixels(size.Height),
                                      m_Chart.Size.Width.ToPixels(size.Width), m_Chart.Size.Height.ToPixels(size.Height));
            }
        }

        public bool Contains(NPointF point)
        {
            return Bounds.Contains(point.X, point.Y);
        }
    }

    public class NChart : NContentPanel
    {
        private readonly Dictionary<StandardAxis, NAxis> m_StandardAxes = new Dictionary<StandardAxis, NAxis>();

        public NChart()
        {
            Axes = new NAxisCollection(this);
            Projection = new NProjection();
            PlotArea = new NPlotArea(this);
            Series = new NSeriesCollection();
            Location = new NPointL(new NLength(0, NRelativeUnit.ParentPercentage), new NLength(0, NRelativeUnit.ParentPercentage));
            Size = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage), new NLength(100, NRelativeUnit.ParentPercentage));
        }

        public NAxisCollection Axes { get; private set; }

        public NProjection Projection { get; private set; }

        public BoundsMode BoundsMode { get; set; }

        public NPointL Location { get; set; }

        public NSizeL Size { get; set; }

        public NPlotArea PlotArea { get; private set; }

        public NSeriesCollection Series { get; private set; }

        public NLegend DisplayOnLegend { get; set; }

        /// <summary>
        /// The same axis object on every call.
        /// </summary>
        public NAxis Axis(StandardAxis axis)
        {
            NAxis result;
            if (!m_StandardAxes.TryGetValue(axis, out result))
            {
                var orientation = axis == StandardAxis.PrimaryX ? AxisOrientation.X : axis == StandardAxis.Depth ? AxisOrientation.Depth : AxisOrientation.Y;
                result = new NAxis(this, (int)axis, orientation);
                m_StandardAxes.Add(axis, result);
            }
            return result;
        }

        internal NAxis AxisById(int axisId)
        {
            return Enum.IsDefined(typeof(StandardAxis), axisId) ? Axis((StandardAxis)axisId) : Axes.First(a => a.AxisId == axisId);
        }
    }

    public class NCartesianChart : NChart
    {
        public NCartesianChart()
        {
            RangeSelections = new NCollection<NRangeSelection>();
        }

        public NCollection<NRangeSelection> RangeSelections { get; private set; }
    }

    public class NSeriesCollection : NCollection<NSeriesBase>
    {
        /// <summary>
        /// The type is ignored and a line series is always made; Nevron makes a series of the type
        /// asked for, which for Line is also a line series.
        /// </summary>
        public NSeriesBase Add(SeriesType type)
        {
            var series = new NLineSeries();
            Add((object)series);
            return series;
        }
    }

    public class NSeriesLegend
    {
        public NLegend DisplayOnLegend { get; set; }
    }

    public abstract class NSeriesBase
    {
        protected NSeriesBase()
        {
            Visible = true;
            Legend = new NSeriesLegend();
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public NSeriesLegend Legend { get; set; }
    }

    public abstract class NValueFormatter
    {
    }

    public class NNumericValueFormatter : NValueFormatter
    {
        /// <summary>
        /// The format string is dropped, so nothing here formats values with it; a Nevron numeric
        /// formatter formats the values it shows with this string.
        /// </summary>
        public NNumericValueFormatter(string formatString)
        {
        }
    }

    public class NDataSeriesDouble : List<double>
    {
        public string Name { get; set; }

        public NValueFormatter ValueFormatter { get; set; }

        /// <summary>
        /// Dates are held as OLE Automation dates.
        /// </summary>
        public void Add(DateTime value)
        {
            Add(value.ToOADate());
        }
    }

    public class NVisibleStyle
    {
        public bool Visible { get; set; }
    }

    public class NSeries : NSeriesBase
    {
        private readonly Dictionary<int, bool> m_DisplayOnAxis = new Dictionary<int, bool>
        {
            { (int)StandardAxis.PrimaryX, true },
            { (int)StandardAxis.PrimaryY, true }
        };

        public NSeries()
        {
            Values = new NDataSeriesDouble();
            DataLabelStyle = new NVisibleStyle();
            MarkerStyle = new NVisibleStyle();
            BorderStyle = new NStrokeStyle();
        }

        public NDataSeriesDouble Values { get; private set; }

        public NVisibleStyle DataLabelStyle { get; private set; }

        public NVisibleStyle MarkerStyle { get; private set; }

        public bool InflateMargins { get; set; }

        public NStrokeStyle BorderStyle { get; private set; }

        public NFillStyle FillStyle { get; set; }

        public SeriesSamplingMode SamplingMode { get; set; }

        public void DisplayOnAxis(int axisId, bool display)
        {
            m_DisplayOnAxis[axisId] = display;
        }

        public void DisplayOnAxis(StandardAxis axis, bool display)
        {
            DisplayOnAxis((int)axis, display);
        }

        internal bool IsDisplayedOnAxis(int axisId)
        {
            bool display;
            return m_DisplayOnAxis.TryGetValue(axisId, out display) && display;
        }

        internal virtual IEnumerable<double> GetXValues()
        {
            return Enumerable.Range(0, Values.Count).Select(i => (double)i);
        }
    }

    public class NXYScatterSeries : NSeries
    {
        public NXYScatterSeries()
        {
            XValues = new NDataSeriesDouble();
        }

        public NDataSeriesDouble XValues { get; private set; }

        public bool UseXValues { get; set; }

        internal override IEnumerable<double> GetXValues()
        {
            return UseXValues ? XValues : base.GetXValues();
        }
    }

    public class NLineSeries : NXYScatterSeries
    {
        public MultiLineMode MultiLineMode { get; set; }
    }

    public class NLegendHeader
    {
        public string Text { get; set; }
    }

    public class NLegendItemCellData
    {
        public string Text { get; set; }

        public NFillStyle MarkFillStyle { get; set; }
    }

    public class NLegendData
    {
        public NLegendData()
        {
            Items = new NCollection<NLegendItemCellData>();
        }

        public NCollection<NLegendItemCellData> Items { get; private set; }
    }

    public class NLegend : NContentPanel
    {
        public NLegend()
        {
            Header = new NLegendHeader();
            Data = new NLegendData();
        }

        public LegendMode Mode { get; set; }

        public NLegendHeader Header { get; private set; }

        public NLegendData Data { get; private set; }

        /// <summary>
        /// Empty here; in Nevron this places and styles the legend by the named preset.
        /// </summary>
        public void SetPredefinedLegendStyle(PredefinedLegendStyle style)
        {
        }
    }

    public abstract class NTool
    {
    }

    public class NAxisScrollTool : NTool
    {
    }

    public class NSelectorTool : NTool
    {
    }

    public class NDataPanTool : NTool
    {
    }

    public class NDataCursorTool : NTool
    {
    }

    public class NDataZoomTool : NTool
    {
        public bool AlwaysZoomIn { get; set; }
    }

    public abstract class NValueSnapper
    {
    }

    public class NAxisMinorTickSnapper : NValueSnapper
    {
    }

    public class NAxisRulerMinMaxSnapper : NValueSnapper
    {
    }

    public class NRangeSelection
    {
        public NValueSnapper HorizontalValueSnapper { get; set; }

        public NValueSnapper VerticalValueSnapper { get; set; }
    }

    public class NViewContext
    {
    }

    /// <summary>
    /// Maps a point in the control to a value on the X axis, linearly over the plot area.
    /// </summary>
    public class NViewToScale1DTransformation
    {
        private readonly NChart m_Chart;
        private readonly int m_XAxisId;

        public NViewToScale1DTransformation(NViewContext context, NChart chart, int xAxisId, int yAxisId)
        {
            m_Chart = chart;
            m_XAxisId = xAxisId;
        }

        public bool Transform(NPointF point, ref double value)
        {
            // The view context and Y axis id are ignored and the mapping is linear over the plot
            // area's bounds, where Nevron maps through the drawn chart's view; for example, bounds
            // from 100 to 500 pixels, a view range of 0 to 10 and point X 300 give 0 + 200 / 400 ×
            // 10 = 5.
            var bounds = m_Chart.PlotArea.Bounds;
            if (bounds.Width <= 0)
                return false;
            var range = m_Chart.AxisById(m_XAxisId).GetViewRange();
            value = range.Begin + (point.X - bounds.Left) / bounds.Width * (range.End - range.Begin);
            return true;
        }
    }
}
