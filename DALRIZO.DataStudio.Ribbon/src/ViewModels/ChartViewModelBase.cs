/*
 * Builds and owns a Nevron chart control for a list of parameter series, and leaves chart layout,
 * data, interactivity and axis placement to subclasses through abstract hooks. The control is
 * built on first access to ChartControl, in this order: layout, tools, legend, data, selection of
 * the first chart, context menu, then mouse handlers. Y axes are shared per unit string. The first
 * unit takes the primary axis, and each later unit gets a custom axis docked where the subclass
 * decides. Loading-animation events are raised again as LoadingStateChanged, and the chart is
 * hidden while the animation shows. Helpers publish aggregator events that open a data list or act
 * on tags over a time range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Infrastructure.Evnts;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Events;
using Microsoft.Practices.Prism.Events;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using INChartControl = Nevron.Chart.INChartControl;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public abstract class ChartViewModelBase
    {
        /// <summary>
        /// Palette read by GetColor, which wraps indexes past the end back to the start.
        /// </summary>
        private static readonly Color[] s_SeriesColors = new[]
            {
                Color.Blue, 
                Color.Red, 
                Color.Green, 
                Color.Yellow,
                Color.Black,
                Color.Pink, 
                Color.Cyan, 
                Color.Maroon ,
                Color.MediumSpringGreen
            };

        protected readonly IDataStudioSettings Settings;
        private readonly IAvailableFeatures m_AvailableFeatures;
        private readonly IEventAggregator m_EventAggregator;
        
        private readonly IList<ParameterSeriesStrongReferenceWrapper> m_Data;
        protected NChartControl m_ChartControl;

        /// <summary>
        /// Tag filters stay null until SetTags stores them. Subclasses read them in
        /// SetSeriesVisibility.
        /// </summary>
        protected IEnumerable<TagDefinition> ExcludeTags;
        protected IEnumerable<TagDefinition> IncludeTags;
        /// <summary>
        /// Maps unit text to its Y axis. The number of entries decides which dock zone the next new
        /// axis gets.
        /// </summary>
        private readonly Dictionary<string,NAxis> m_YAxes = new Dictionary<string, NAxis>();

        protected abstract void SetupChart(INChartControl chartControl);
        protected abstract void AddData(NChartControl chartControl);
        protected abstract void SetupInteractivity(NChartControl chartControl);
        protected abstract AxisDockZone GetAxisDockZone(int i);

        protected ChartViewModelBase(IList<ParameterSeriesStrongReferenceWrapper> data, IAvailableFeatures availableFeatures, IDataStudioSettings settings, IEventAggregator eventAggregator)
        {
            m_AvailableFeatures = availableFeatures;
            Settings = settings;
            m_EventAggregator = eventAggregator;
            ParameterSeries = data;

            // Delivered on the UI thread because the handler changes the control's Visible
            // property.
            m_EventAggregator.GetEvent<ShowLoadingAnimationEvent>().Subscribe(OnShowLoading, ThreadOption.UIThread);
        }

        /// <summary>
        /// Raises LoadingStateChanged before hiding or showing the chart. Reading ChartControl here
        /// builds the chart if it does not exist yet.
        /// </summary>
        private void OnShowLoading(ShowLoadingAnimationEventArgs obj)
        {
            InvokeLoadingStateChanged(obj);

            ChartControl.Visible = !obj.ShowLoadingAnimation;
        }

        public IList<ParameterSeriesStrongReferenceWrapper> ParameterSeries
        {
            get;
            private set;
        }

        public NChartControl ChartControl
        {
            get
            {
                // The first access builds and stores the control. Later accesses return the same
                // instance.
                return m_ChartControl ?? (m_ChartControl = BuildChart());
            }
        }

        public void TimePlotsExportToFile(object sender, EventArgs e)
        {
            if (ChartControl != null) ChartControl.ImageExporter.ShowDialog();
        }

        /// <summary>
        /// Stores both filters, then runs the visibility pass. That pass builds the chart if needed
        /// and does nothing unless a subclass overrides it.
        /// </summary>
        public void SetTags(IEnumerable<TagDefinition> excludeTags, IEnumerable<TagDefinition> includeTags)
        {
            ExcludeTags = excludeTags;
            IncludeTags = includeTags;
            SetSeriesVisibility(ChartControl);
        }

        protected virtual void SetSeriesVisibility(NChartControl chartControl)
        {
        }

        /// <summary>
        /// X scale for timestamps. Labels are turned 90 degrees, the range is not padded past the
        /// data, ticks stay at least 20 pixels apart, and units run from years down to seconds.
        /// </summary>
        protected static NDateTimeScaleConfigurator GetDateTimeScale()
        {
            var scale = new NDateTimeScaleConfigurator
            {
                Title = { Text = "Timestamp" },
                InflateViewRangeBegin = false,
                InflateViewRangeEnd = false,
                LabelStyle = { Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Explicit, 90) },
                LabelFitModes = new[] { LabelFitMode.UseStagger, LabelFitMode.WordWrap },
                LabelGenerationMode = LabelGenerationMode.AutomaticScaleBreaks,
                MinTickDistance = new NLength(20, NGraphicsUnit.Pixel),
                MajorTickMode = MajorTickMode.AutoMinMax,
                EnableUnitSensitiveFormatting = true,
                AutoDateTimeUnits = new[] { NDateTimeUnit.Year, NDateTimeUnit.Month, NDateTimeUnit.Day, NDateTimeUnit.Hour, NDateTimeUnit.Minute, NDateTimeUnit.Second}
            };

            return scale;
        }

        protected virtual void AddToContextMenu(NChartControl chartControl, ContextMenu contextMenu)
        {
        }

        /// <summary>
        /// The cast needs Charts[0] to be a cartesian chart, or it throws InvalidCastException. Any
        /// existing legends are dropped, and the first chart is bound to one new legend styled for
        /// the top.
        /// </summary>
        private static void SetupLegend(INChartControl chartControl)
        {
            var chart0 = (NCartesianChart)chartControl.Charts[0];
            chartControl.Legends.Clear();
            var nLegend = new NLegend();
            chartControl.Panels.Add(nLegend);
            nLegend.SetPredefinedLegendStyle(PredefinedLegendStyle.Top);
            chart0.DisplayOnLegend = nLegend;
        }

        /// <summary>
        /// The legend is set up last, so it sees the first chart after SetupChart and
        /// SetupInteractivity have configured it.
        /// </summary>
        private NChartControl SetupChartControl()
        {
            var chartControl = new NChartControl();
            chartControl.Settings.ShapeRenderingMode = ShapeRenderingMode.All;
            SetupChart(chartControl);
            SetupInteractivity(chartControl);
            
            SetupLegend(chartControl);

            return chartControl;
        }

        protected int YAxisCount
        {
            get
            {
                return m_YAxes.Count;
            }
        }

        /// <summary>
        /// Menu order is Export Image, then subclass items, then debug items at the end.
        /// </summary>
        private void SetupFunctionMenu(NChartControl chartControl)
        {
            var contextMenu = new ContextMenu(new []
                                                  {
                                                      new MenuItem("Export Image", (s, e) => chartControl.ImageExporter.ShowDialog())
                                                  });
            AddToContextMenu(chartControl, contextMenu);

            AddDebugModeMenuItems(contextMenu, chartControl);

            chartControl.ContextMenu = contextMenu;
        }

        private void AddDebugModeMenuItems(Menu contextMenu, NChartControl chartControl)
        {
            // The separator and the runtime editor entries appear only when the feature flag is
            // on.
            if (m_AvailableFeatures.ShowNevronRuntimeEditors)
            {
                contextMenu.MenuItems.Add(new MenuItem("-"));
                contextMenu.MenuItems.Add(new MenuItem("Chart Editor", (s, e) => chartControl.ShowEditor()));
                contextMenu.MenuItems.Add(new MenuItem("Chart Wizard", (s, e) => chartControl.Wizard.ShowDialog()));
            }
        }

        /// <summary>
        /// Data is added only after the control is configured, so subclasses fill a chart whose
        /// layout and tools are in place. The first chart then becomes the controller's only
        /// selected item.
        /// </summary>
        private NChartControl BuildChart()
        {
            var chartControl = SetupChartControl();

            AddData(chartControl);
            
            var chart0 = chartControl.Charts[0];
            chartControl.Controller.Selection.Clear();
            chartControl.Controller.Selection.Add(chart0);

            SetupFunctionMenu(chartControl);

            chartControl.MouseDown += ChartControlMouseDown;
            chartControl.MouseUp += ChartControlMouseUp;

            return chartControl;
        }

        protected virtual void ChartControlMouseUp(object sender, MouseEventArgs e)
        {
        }

        protected virtual void ChartControlMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Wraps the index by repeated subtraction of the palette length, 9. For example, 20
        /// becomes 11, then 2, which gives Green. A negative index is not wrapped and throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected static Color GetColor(int colorIndex)
        {
            while (colorIndex >= s_SeriesColors.Length)
                colorIndex -= s_SeriesColors.Length;
            return s_SeriesColors[colorIndex];
        }

        /// <summary>
        /// Called before the new axis is stored, so YAxisCount is the number of existing axes. The
        /// first unit reuses the primary Y axis. The second asks GetAxisDockZone(1) for its zone,
        /// the third GetAxisDockZone(2), and so on.
        /// </summary>
        private NAxis CreateYAxisIfNeeded(NChart chart)
        {
            if (YAxisCount == 0)
            {
                return chart.Axis(StandardAxis.PrimaryY);
            }
            else
            {
                var dockZone = GetAxisDockZone(YAxisCount);
                var axis = chart.Axes.AddCustomAxis(AxisOrientation.Y, dockZone);
                axis.Anchor = new NDockAxisAnchor(dockZone);
                return axis;
            }
        }

        /// <summary>
        /// A null unit throws. A known unit returns the cached axis, even if a different chart is
        /// passed in. A new unit gets an axis whose scale is titled with the unit text.
        /// </summary>
        protected NAxis GetYAxis(NCartesianChart chart, string unit)
        {
            if (unit == null)
                throw new ArgumentNullException("unit");
            if (!m_YAxes.ContainsKey(unit))
            {
                var yAxis = CreateYAxisIfNeeded(chart);
                yAxis.ScaleConfigurator = GetYScale(unit);
                m_YAxes[unit] = yAxis;
            }
            return m_YAxes[unit];
        }

        /// <summary>
        /// Tick rounding is off, so the range follows the data. Major grid lines are dotted and
        /// drawn only on the left wall. Subclasses may override this.
        /// </summary>
        protected virtual NLinearScaleConfigurator GetYScale(string text)
        {
            var scale = new NLinearScaleConfigurator
                            {
                                Title = new NScaleTitleStyle {Text = text},
                                RoundToTickMax = false,
                                RoundToTickMin = false,
                                MinTickDistance = new NLength(10, NGraphicsUnit.Point),
                                MajorGridStyle =
                                    {
                                        ShowAtWalls = new[] {ChartWallType.Left},
                                        LineStyle = {Pattern = LinePattern.Dot}
                                    }
                            };

            return scale;
        }

        /// <summary>
        /// Clears every tool, restores the subclass's base tools, then adds the given one. This
        /// leaves only one extra tool active at a time.
        /// </summary>
        protected void SetActiveTool(NChartControl chartControl, NTool tool)
        {
            chartControl.Controller.Tools.Clear();
            SetupInteractivity(chartControl);
            chartControl.Controller.Tools.Add(tool);
        }

        /// <summary>
        /// Radio-style menu item. Clicking an item that is already checked does nothing. Otherwise
        /// deselectAll must uncheck the sibling items before this one is checked and its action
        /// runs. A default item runs its action as soon as it is created.
        /// </summary>
        protected MenuItem CreateToolMenuItem(string title, Action deselectAll, bool isDefault, Action activateAction)
        {
            var menuItem = new MenuItem(title) {RadioCheck = true, Checked = isDefault};
            menuItem.Click += (s, e) =>
                                  {
                                      if (menuItem.Checked) return;

                                      deselectAll();

                                      menuItem.Checked = true;
                                      activateAction();
                                  };

            if (isDefault)
                activateAction();
            return menuItem;
        }

        /// <summary>
        /// Both x values are OLE Automation dates. A null bound is passed on as null, and all
        /// series are included.
        /// </summary>
        protected void JumpToDatalist(double? xValue1, double? xValue2)
        {
            m_EventAggregator.GetEvent<OpenDatalistEvent>().Publish(
                new OpenDatalistEventArgs
                {
                    Series = ParameterSeries.Select(d => d.Item),
                    StartRecordTime = GetToDateTime(xValue1),
                    EndRecordTime = GetToDateTime(xValue2),
                });
        }

        protected void PublishTagValuesBetweenTimestampsEvent(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp, ETagAction tagAction, ETagLevel level)
        {
            m_EventAggregator.GetEvent<TagValuesBetweenTimestampsEvent>().Publish(
                new TagValuesBetweenRecordsByTimestampEventArgs
                {
                    Action = tagAction,
                    Tag = tag,
                    Series = ParameterSeries.Select(d => d.Item),
                    FromTimestamp = fromTimestamp,
                    ToTimestamp = toTimestamp,
                    TagLevel = level
                });
        }

        /// <summary>
        /// Converts an OLE Automation date. For example, 0 gives midnight on 30 December 1899, and
        /// 1.5 gives noon on 31 December 1899. A value outside the supported range throws
        /// ArgumentException.
        /// </summary>
        private static DateTime? GetToDateTime(double? xValue)
        {
            return xValue != null ? DateTime.FromOADate(xValue.GetValueOrDefault()) : default(DateTime?);
        }

        public event EventHandler<ShowLoadingAnimationEventArgs> LoadingStateChanged;

        /// <summary>
        /// Copies the delegate first, so a handler removed between the null check and the call
        /// cannot cause a NullReferenceException.
        /// </summary>
        private void InvokeLoadingStateChanged(ShowLoadingAnimationEventArgs e)
        {
            EventHandler<ShowLoadingAnimationEventArgs> loadingStateChanged = LoadingStateChanged;
            if (loadingStateChanged != null) loadingStateChanged(this, e);
        }
    }
}
