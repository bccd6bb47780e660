/*
 * Draws parameter time series as Nevron line charts against a date-time X axis, with coloured
 * background stripes for tagged value runs and a two-cursor range selection. AddData sets up the X
 * axis and legends and then calls InternalAddData, which does the full rebuild: it computes tag
 * stripes, adds line series per parameter split into tag segments, applies visibility and paints
 * the stripes. In Select mode, mouse down places up to two axis cursors, and their values define a
 * shaded selection stripe and the stored range m_CursorValue1/m_CursorValue2; once both exist,
 * later clicks drag the nearer cursor. Tag menu entries add or remove a tag on every value inside
 * that range and then rebuild the chart.
 */
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.Utilities.Classes;
using DALRIZO.DataStudio.Utilities.Extensions;
using Microsoft.Practices.Prism.Events;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
  /// <summary>
  /// Legends are addressed by index: Legends[0] is switched off in AddData, and Legends[1] is used
  /// as the series legend by SetSeriesVisibility and GetShowLegendMenuItem.
  /// </summary>
  public class ChartViewModel : ChartViewModelBase
  {
    private readonly IEnumerable<TagDefinition> m_AllTags;
    /// <summary>
    /// Stripes computed by InitializeTagBackground, in OA-date X coordinates; UpdateTagBackground
    /// turns them into axis stripes and UpdateTagLegendVisibility checks whether any exist.
    /// </summary>
    private readonly IList<ChartViewModel.ColorTagStripe> m_TagStripes = (IList<ChartViewModel.ColorTagStripe>) new List<ChartViewModel.ColorTagStripe>();
    /// <summary>
    /// One inner list per parameter that had values, in AddSeries call order; each tuple pairs a
    /// segment's joined tag names with the line series drawn for that segment.
    /// </summary>
    private readonly IList<IList<Tuple<string, NSeriesBase>>> m_TagSeries = (IList<IList<Tuple<string, NSeriesBase>>>) new List<IList<Tuple<string, NSeriesBase>>>();
    /// <summary>
    /// Ordered selection range (first value not greater than second) in OA-date units, written only
    /// by UpdateSelectionStripe when both cursors exist; RemoveSelection does not reset it, so the
    /// last complete range stays available to AddTag, RemoveTag and Show datalist.
    /// </summary>
    private double m_CursorValue1;
    private double m_CursorValue2;
    /// <summary>
    /// Starts from the ColorTagBackground setting and is flipped by the Show Tags menu item.
    /// </summary>
    private bool m_ColorTagBackground;
    /// <summary>
    /// Manual-mode legend created in CreateTagBackgroundLegend; InitializeTagBackground fills its
    /// items with one entry per tag that has a stripe.
    /// </summary>
    private NLegend m_TagLegend;
    private bool m_ShowTagLegend = true;
    private bool m_ShowTagNames;
    /// <summary>
    /// Set on a mouse down in Select mode inside the plot area; MouseUp only releases capture and
    /// cursor dragging while it is true.
    /// </summary>
    private bool m_Dragging;
    /// <summary>
    /// Created lazily by TryGetAxisCursor, first click fills m_AxisCursor1 and second
    /// m_AxisCursor2; RemoveSelection sets both back to null.
    /// </summary>
    private NAxisCursor m_AxisCursor1;
    private NAxisCursor m_AxisCursor2;
    private NAxisStripe m_SelectionStripe;
    /// <summary>
    /// Defaults to Zoom, the enum's first value, which matches the Zoom menu item being created
    /// checked.
    /// </summary>
    private ChartViewModel.EInteractiveTool m_ActiveTool;
    private ETagLevel m_TagLevel;

    public ChartViewModel(IList<ParameterSeriesStrongReferenceWrapper> parameters, IEnumerable<TagDefinition> allTags, IAvailableFeatures availableFeatures, IDataStudioSettings settings, IEventAggregator eventAggregator)
      : base(parameters, availableFeatures, settings, eventAggregator)
    {
      this.m_AllTags = allTags;
      this.m_ColorTagBackground = this.Settings.ColorTagBackground;
    }

    /// <summary>
    /// Acts only in Select mode and only for clicks inside the plot area. While a cursor slot is
    /// free, a new cursor is placed at the clicked X value and attached to the axis; once both
    /// cursors exist, the click picks the nearer one and lets it follow the drag.
    /// </summary>
    protected override void ChartControlMouseDown(object sender, MouseEventArgs e)
    {
      base.ChartControlMouseDown(sender, e);
      if (this.m_ChartControl == null || this.m_ActiveTool != ChartViewModel.EInteractiveTool.Select)
        return;
      this.m_Dragging = false;
      NChart chart = this.m_ChartControl.Charts[0];
      NPointF point = new NPointF((float) e.X, (float) e.Y);
      if (!chart.PlotArea.Contains(point))
        return;
      double xValue = 0.0;
      // Converts the pixel position into a PrimaryX scale value (an OA date on this axis); only
      // the X result is kept.
      new NViewToScale1DTransformation(this.m_ChartControl.View.Context, chart, (int) StandardAxis.PrimaryX, (int) StandardAxis.PrimaryY).Transform(point, ref xValue);
      NAxis axis = chart.Axis(StandardAxis.PrimaryX);
      NAxisCursor cursor1;
      if (this.TryGetAxisCursor(out cursor1))
      {
        this.m_Dragging = true;
        cursor1.Value = xValue;
        cursor1.StrokeStyle.Width = new NLength(1f);
        // BeginEndAxis 0 plus drag synchronisation let the new cursor follow the mouse while the
        // button is held, and ValueChanged keeps the selection stripe in step as it moves.
        cursor1.BeginEndAxis = 0;
        cursor1.SynchronizeOnMouseAction = MouseAction.Drag;
        cursor1.ValueChanged += new EventHandler(this.NewCursorValueChanged);
        axis.Cursors.Add((object) cursor1);
        // After the first click only one cursor exists, so this just refreshes; the stripe appears
        // once the second cursor is placed.
        this.UpdateSelectionStripe();
      }
      else
      {
        // Both cursors are detached first so only the chosen one moves; for example, cursors at 10
        // and 20 with a click at 16 give distances 6 and 4, so the cursor at 20 is dragged.
        this.m_AxisCursor1.SynchronizeOnMouseAction = MouseAction.None;
        this.m_AxisCursor2.SynchronizeOnMouseAction = MouseAction.None;
        NAxisCursor closesedCursor = this.GetClosesedCursor(xValue);
        closesedCursor.SynchronizeOnMouseAction = MouseAction.Drag;
        this.m_Dragging = true;
        // Capture keeps mouse events going to the chart while the pointer leaves it, so MouseUp
        // still runs and clears the WPF override cursor set next.
        this.m_ChartControl.Capture = true;
        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeWE;
      }
    }

    /// <summary>
    /// The tag legend must exist before InternalAddData, because InitializeTagBackground clears and
    /// fills m_TagLegend's items.
    /// </summary>
    protected override void AddData(NChartControl chartControl)
    {
      ChartViewModel.SetupDateTimeAxis((INChartControl) chartControl);
      chartControl.Legends[0].Mode = LegendMode.Disabled;
      chartControl.Legends.Add().SetPredefinedLegendStyle(PredefinedLegendStyle.TopLeft);
      this.CreateTagBackgroundLegend(chartControl);
      this.InternalAddData(chartControl);
    }

    /// <summary>
    /// Ends a drag begun in MouseDown: clears the override cursor, releases capture and detaches
    /// the first cursor found still set to follow the mouse.
    /// </summary>
    protected override void ChartControlMouseUp(object sender, MouseEventArgs e)
    {
      base.ChartControlMouseUp(sender, e);
      if (this.m_ChartControl == null || this.m_ActiveTool != ChartViewModel.EInteractiveTool.Select || !this.m_Dragging)
        return;
      System.Windows.Input.Mouse.OverrideCursor = (System.Windows.Input.Cursor) null;
      this.m_Dragging = false;
      this.m_ChartControl.Capture = false;
      // Checks cursor1 first; after the very first click only cursor1 is following the mouse, and
      // after the second click cursor1 has already been detached, so cursor2 is the one reset.
      if (this.m_AxisCursor1 != null && this.m_AxisCursor1.SynchronizeOnMouseAction != MouseAction.None)
        this.m_AxisCursor1.SynchronizeOnMouseAction = MouseAction.None;
      else {
                if (this.m_AxisCursor2 == null || this.m_AxisCursor2.SynchronizeOnMouseAction == MouseAction.None)
                    return;
                this.m_AxisCursor2.SynchronizeOnMouseAction = MouseAction.None;
      }
    }

    /// <summary>
    /// Orthogonal projection with a visible depth axis; the chart starts 5% from the left and 10%
    /// from the top and takes 90% by 85% of its parent.
    /// </summary>
    protected override void SetupChart(INChartControl chartControl)
    {
      NChart chart = chartControl.Charts[0];
      chart.Projection.SetPredefinedProjection(PredefinedProjection.Orthogonal);
      chart.Axis(StandardAxis.Depth).Visible = true;
      chart.BoundsMode = BoundsMode.Stretch;
      chart.Location = new NPointL(new NLength(5f, NRelativeUnit.ParentPercentage), new NLength(10f, NRelativeUnit.ParentPercentage));
      chart.Size = new NSizeL(new NLength(90f, NRelativeUnit.ParentPercentage), new NLength(85f, NRelativeUnit.ParentPercentage));
    }

    /// <summary>
    /// Alternates Y axes between sides: even indexes 0, 2, 4 dock FrontLeft and odd indexes dock
    /// FrontRight.
    /// </summary>
    protected override AxisDockZone GetAxisDockZone(int i)
    {
      return i % 2 != 0 ? AxisDockZone.FrontRight : AxisDockZone.FrontLeft;
    }

    /// <summary>
    /// Vertical snapping depends on the number of distinct units among the parameters: zero or one
    /// unit snaps to minor ticks, two or more snap to ruler min/max. Scroll, selector and pan tools
    /// are added after the range selection.
    /// </summary>
    protected override void SetupInteractivity(NChartControl chartControl)
    {
      NCartesianChart chart = (NCartesianChart) chartControl.Charts[0];
      chart.RangeSelections.Clear();
      NRangeSelection nrangeSelection = new NRangeSelection();
      nrangeSelection.HorizontalValueSnapper = (NValueSnapper) new NAxisMinorTickSnapper();
      nrangeSelection.VerticalValueSnapper = this.ParameterSeries.Select(p => p.Item.Unit).Distinct().Count() <= 1 ? (NValueSnapper) new NAxisMinorTickSnapper() : (NValueSnapper) new NAxisRulerMinMaxSnapper();
      chart.RangeSelections.Add((object) nrangeSelection);
      chartControl.Controller.Tools.Add((object) new NAxisScrollTool());
      chartControl.Controller.Tools.Add((object) new NSelectorTool());
      chartControl.Controller.Tools.Add((object) new NDataPanTool());
    }

    /// <summary>
    /// A segment is shown when its tags include any IncludeTags name, or when they include no
    /// ExcludeTags name. Within each parameter, only the first visible segment gets a fresh entry
    /// on Legends[1]; the rest are pointed at the disabled Legends[0], so each parameter is listed
    /// once.
    /// </summary>
    protected override void SetSeriesVisibility(NChartControl chartControl)
    {
      foreach (IList<Tuple<string, NSeriesBase>> segments in (IEnumerable<IList<Tuple<string, NSeriesBase>>>) this.m_TagSeries)
      {
        bool needsLegendEntry = true;
        foreach (Tuple<string, NSeriesBase> tuple in (IEnumerable<Tuple<string, NSeriesBase>>) segments)
        {
          // Keys are split on commas and trimmed. For example, key "Warm, Idle" with Include
          // {Other} and Exclude {Warm} gives false for the first test and !true for the second, so
          // the segment is hidden.
          bool visible = tuple.Item1.Split(new char[1]{ ',' }).Select<string, string>((Func<string, string>) (t => t.Trim())).ContainsAny<string>((IEnumerable<string>) this.IncludeTags.Select<TagDefinition, string>((Func<TagDefinition, string>) (t => t.TagName)).ToArray<string>()) || !tuple.Item1.Split(new char[1]{ ',' }).Select<string, string>((Func<string, string>) (t => t.Trim())).ContainsAny<string>((IEnumerable<string>) this.ExcludeTags.Select<TagDefinition, string>((Func<TagDefinition, string>) (t => t.TagName)).ToArray<string>());
          NSeriesBase nseriesBase = tuple.Item2;
          nseriesBase.Visible = visible;
          if (nseriesBase.Visible && needsLegendEntry)
          {
            NSeriesLegend nseriesLegend = new NSeriesLegend();
            nseriesLegend.DisplayOnLegend = (NLegend) chartControl.Legends[1];
            nseriesBase.Legend = nseriesLegend;
            needsLegendEntry = false;
          }
          else
            nseriesBase.Legend.DisplayOnLegend = (NLegend) chartControl.Legends[0];
        }
      }
      ((Control) chartControl).Refresh();
    }

    /// <summary>
    /// Separators split the menu into legend, tool, datalist and tag groups, appended after
    /// whatever items the menu already has.
    /// </summary>
    protected override void AddToContextMenu(NChartControl chartControl, ContextMenu contextMenu)
    {
      contextMenu.MenuItems.Add(ChartViewModel.CreateSeperator());
      contextMenu.MenuItems.Add(ChartViewModel.GetShowLegendMenuItem(chartControl));
      contextMenu.MenuItems.Add(ChartViewModel.CreateSeperator());
      contextMenu.MenuItems.AddRange(this.GetToolMenuItems(chartControl));
      contextMenu.MenuItems.Add(ChartViewModel.CreateSeperator());
      contextMenu.MenuItems.Add(this.CreateShowDatalistMenuItem());
      contextMenu.MenuItems.Add(ChartViewModel.CreateSeperator());
      contextMenu.MenuItems.AddRange(this.GetTagMenuItems(chartControl));
    }

    /// <summary>
    /// Full rebuild used by AddData and after each tag edit: clears all chart series and
    /// m_TagSeries, recomputes stripes, re-adds series with their index driving colour, then
    /// reapplies the scrollbar, visibility and stripes.
    /// </summary>
    private void InternalAddData(NChartControl chartControl)
    {
      chartControl.Charts[0].Series.Clear();
      this.m_TagSeries.Clear();
      // Stripes are recomputed only when parameters exist; with none, m_TagStripes keeps its
      // previous contents.
      if (this.ParameterSeries.Any<ParameterSeriesStrongReferenceWrapper>())
        this.InitializeTagBackground(this.ParameterSeries.Select<ParameterSeriesStrongReferenceWrapper, ParameterSeries>((Func<ParameterSeriesStrongReferenceWrapper, ParameterSeries>) (p => p.Item)).Select<ParameterSeries, IEnumerable<ParameterValueModel>>((Func<ParameterSeries, IEnumerable<ParameterValueModel>>) (p => p.Values.Values.OfType<ParameterValueModel>())));
      int index = 0;
      foreach (ParameterSeriesStrongReferenceWrapper parameter in (IEnumerable<ParameterSeriesStrongReferenceWrapper>) this.ParameterSeries)
      {
        this.AddSeries((ParameterSeriesBase) parameter.Item, index, chartControl);
        ++index;
      }
      this.UpdateAxisScrollbar(chartControl);
      this.SetSeriesVisibility(chartControl);
      // Axis stripes are rebuilt here only while the tag background is on; turning it off goes
      // through UpdateTagBackground from the Show Tags item.
      if (!this.m_ColorTagBackground)
        return;
      this.UpdateTagBackground(chartControl);
    }

    /// <summary>
    /// The Y scrollbar is added only when there is exactly one Y axis; with several unit axes, none
    /// of them get one.
    /// </summary>
    private void UpdateAxisScrollbar(NChartControl chartControl)
    {
      if (this.YAxisCount != 1)
        return;
      NAxis naxis = chartControl.Charts[0].Axis(StandardAxis.PrimaryY);
      naxis.ScrollBar.Visible = true;
      naxis.ScrollBar.ShowSliders = true;
      naxis.ScrollBar.ShowResetButtonAtEnd = false;
      naxis.ScrollBar.ResetButton.Visible = true;
      naxis.PagingView = (NAxisPagingView) new NNumericAxisPagingView();
    }

    /// <summary>
    /// Starts hidden; UpdateTagLegendVisibility shows it later once stripes exist and both options
    /// are on.
    /// </summary>
    private void CreateTagBackgroundLegend(NChartControl chartControl)
    {
      NLegend nlegend = chartControl.Legends.Add();
      nlegend.SetPredefinedLegendStyle(PredefinedLegendStyle.TopRight);
      nlegend.Header.Text = "Background Color";
      nlegend.Mode = LegendMode.Manual;
      ((NContentPanel) nlegend).Visible = false;
      this.m_TagLegend = nlegend;
    }

    /// <summary>
    /// Callers must ensure both cursors exist. On equal distances the &lt; comparison picks
    /// m_AxisCursor2.
    /// </summary>
    private NAxisCursor GetClosesedCursor(double value)
    {
      return Math.Abs(this.m_AxisCursor1.Value - value) < Math.Abs(this.m_AxisCursor2.Value - value) ? this.m_AxisCursor1 : this.m_AxisCursor2;
    }

    /// <summary>
    /// Returns a new cursor while a slot is free, storing it in the field before the caller
    /// configures it; returns false with null once both fields are set.
    /// </summary>
    private bool TryGetAxisCursor(out NAxisCursor cursor)
    {
      cursor = this.m_AxisCursor1 != null ? (this.m_AxisCursor2 != null ? (NAxisCursor) null : (this.m_AxisCursor2 = new NAxisCursor())) : (this.m_AxisCursor1 = new NAxisCursor());
      return cursor != null;
    }

    /// <summary>
    /// Min and Max make the range independent of which cursor is on the left, for example cursors
    /// at 45000.5 and 45000.2 give From 45000.2 and To 45000.5. The chart is refreshed whenever at
    /// least one cursor exists.
    /// </summary>
    private void UpdateSelectionStripe()
    {
      if (this.m_ChartControl == null)
        return;
      if (this.m_AxisCursor1 != null && this.m_AxisCursor2 != null)
      {
        NChart chart = this.m_ChartControl.Charts[0];
        NAxis nAxis = chart.Axis(StandardAxis.PrimaryX);
        double selectionFrom = Math.Min(this.m_AxisCursor1.Value, this.m_AxisCursor2.Value);
        double selectionTo = Math.Max(this.m_AxisCursor1.Value, this.m_AxisCursor2.Value);
        if (this.m_SelectionStripe == null)
        {
          this.m_SelectionStripe = nAxis.Stripes.Add(selectionFrom, selectionTo);
          // Alpha 125 makes the gray stripe semi-transparent so the lines stay visible under it.
          this.m_SelectionStripe.FillStyle = (NFillStyle) new NColorFillStyle(Color.FromArgb(125, Color.Gray));
        }
        else
        {
          this.m_SelectionStripe.From = selectionFrom;
          this.m_SelectionStripe.To = selectionTo;
        }
        this.m_CursorValue1 = selectionFrom;
        this.m_CursorValue2 = selectionTo;
      }
      if (this.m_AxisCursor1 == null && this.m_AxisCursor2 == null)
        return;
      ((Control) this.m_ChartControl).Refresh();
    }

    private void NewCursorValueChanged(object sender, EventArgs e)
    {
      this.UpdateSelectionStripe();
    }

    /// <summary>
    /// Clearing the axis removes the selection stripe too, so its reference is dropped and
    /// UpdateSelectionStripe re-adds it (when both cursors exist) before the tag stripes are added.
    /// </summary>
    private void UpdateTagBackground(NChartControl chartControl)
    {
      NAxis axis = chartControl.Charts[0].Axis(StandardAxis.PrimaryX);
      axis.Stripes.Clear();
      this.m_SelectionStripe = (NAxisStripe) null;
      this.UpdateSelectionStripe();
      if (this.m_ColorTagBackground)
      {
        foreach (ChartViewModel.ColorTagStripe colorTagStripe in (IEnumerable<ChartViewModel.ColorTagStripe>) this.m_TagStripes)
        {
          NAxisStripe nAxisStripe = axis.Stripes.Add(colorTagStripe.From, colorTagStripe.To);
          nAxisStripe.FillStyle = (NFillStyle) new NColorFillStyle(colorTagStripe.Color);
          // Names are drawn in each stripe's top-left corner, offset by 2,2.
          if (this.m_ShowTagNames)
          {
            nAxisStripe.TextOffset = new NPointL(2L, 2L);
            nAxisStripe.TextAlignment = ContentAlignment.TopLeft;
            nAxisStripe.Text = colorTagStripe.Name;
          }
        }
      }
      this.UpdateTagLegendVisibility();
      ((Control) chartControl).Refresh();
    }

    /// <summary>
    /// Visible only when the tag background is on, the tag legend option is on and at least one
    /// stripe was found.
    /// </summary>
    private void UpdateTagLegendVisibility()
    {
      ((NContentPanel) this.m_TagLegend).Visible = this.m_ColorTagBackground && this.m_ShowTagLegend && this.m_TagStripes.Any<ChartViewModel.ColorTagStripe>();
    }

    /// <summary>
    /// The checkbox starts from Legends[1]'s current visibility, and each click flips both the
    /// legend and the check mark together.
    /// </summary>
    private static MenuItem GetShowLegendMenuItem(NChartControl chartControl)
    {
      NLegend nlegend = chartControl.Legends[1];
      MenuItem menuItem = new MenuItem("Show legend") { Checked = ((NContentPanel) nlegend).Visible };
      menuItem.Click += (EventHandler) ((s, e) =>
      {
        menuItem.Checked = ((NContentPanel) nlegend).Visible = !menuItem.Checked;
        ((Control) chartControl).Refresh();
      });
      return menuItem;
    }

    /// <summary>
    /// A WinForms MenuItem whose text is "-" is shown as a separator line.
    /// </summary>
    private static MenuItem CreateSeperator()
    {
      return new MenuItem("-");
    }

    /// <summary>
    /// The shared action unchecks every item in menuItems; it reads the list when invoked, so it
    /// sees both items even though Select is added after Zoom is created.
    /// </summary>
    private MenuItem[] GetToolMenuItems(NChartControl chartControl)
    {
      List<MenuItem> menuItems = new List<MenuItem>();
      Action action = (Action) (() => menuItems.ForEach((Action<MenuItem>) (m => m.Checked = false)));
      menuItems.Add(this.CreateToolMenuItem("Zoom", action, true, (Action) (() => this.SetActiveTool(ChartViewModel.EInteractiveTool.Zoom, chartControl))));
      MenuItem menuItem = this.CreateToolMenuItem("Select", action, false, (Action) (() => this.SetActiveTool(ChartViewModel.EInteractiveTool.Select, chartControl)));
      menuItems.Add(menuItem);
      return menuItems.ToArray();
    }

    /// <summary>
    /// Show Tags flips the tag background and enables or disables the Tags submenu to match, then
    /// redraws the stripes.
    /// </summary>
    private MenuItem[] GetTagMenuItems(NChartControl chartControl)
    {
      MenuItem tagMenuItem = this.CreateTagMenuItem(chartControl);
      tagMenuItem.Enabled = this.m_ColorTagBackground;
      MenuItem menuItem = new MenuItem("Show Tags") { Checked = this.m_ColorTagBackground };
      menuItem.Click += (EventHandler) ((s, e) =>
      {
        tagMenuItem.Enabled = menuItem.Checked = this.m_ColorTagBackground = !menuItem.Checked;
        this.UpdateTagBackground(chartControl);
      });
      return new MenuItem[2]
      {
        menuItem,
        tagMenuItem
      };
    }

    /// <summary>
    /// Any tool change first removes both cursors and the selection stripe. Select installs a data
    /// cursor tool, and Zoom installs a data zoom tool that can zoom out as well as in.
    /// </summary>
    private void SetActiveTool(ChartViewModel.EInteractiveTool tool, NChartControl chartControl)
    {
      this.RemoveSelection(chartControl);
      this.m_ActiveTool = tool;
      switch (tool)
      {
        case ChartViewModel.EInteractiveTool.Select:
          this.SetActiveTool(chartControl, (NTool) new NDataCursorTool());
          break;
        case ChartViewModel.EInteractiveTool.Zoom:
          this.SetActiveTool(chartControl, (NTool) new NDataZoomTool()
          {
            AlwaysZoomIn = false
          });
          break;
      }
    }

    /// <summary>
    /// Removes each object from the axis only if it is present, then nulls all three fields in
    /// every case; the stored cursor values are left unchanged.
    /// </summary>
    private void RemoveSelection(INChartControl chartControl)
    {
      NAxis nAxis = chartControl.Charts[0].Axis(StandardAxis.PrimaryX);
      if (nAxis.Cursors.Contains((object) this.m_AxisCursor1))
        nAxis.Cursors.Remove((object) this.m_AxisCursor1);
      this.m_AxisCursor1 = (NAxisCursor) null;
      if (nAxis.Cursors.Contains((object) this.m_AxisCursor2))
        nAxis.Cursors.Remove((object) this.m_AxisCursor2);
      this.m_AxisCursor2 = (NAxisCursor) null;
      if (nAxis.Stripes.Contains((object) this.m_SelectionStripe))
        nAxis.Stripes.Remove((object) this.m_SelectionStripe);
      this.m_SelectionStripe = (NAxisStripe) null;
    }

    /// <summary>
    /// Uses the last stored selection range. Each value in range gets the tag once (no duplicates),
    /// the chart is rebuilt, and then the event is published; the level is only passed on to that
    /// event.
    /// </summary>
    private void AddTag(TagDefinition tag, ETagLevel level)
    {
      DateTime fromDate = DateTime.FromOADate(this.m_CursorValue1);
      DateTime toDate = DateTime.FromOADate(this.m_CursorValue2);
      this.UpdateTags(fromDate, toDate, (Action<IList<TagDefinition>>) (tags =>
      {
        if (tags.Contains(tag))
          return;
        tags.Add(tag);
      }));
      this.PublishTagValuesBetweenTimestampsEvent(tag, fromDate, toDate, ETagAction.Add, level);
    }

    /// <summary>
    /// Per parameter, SkipWhile/TakeWhile pick values from the first timestamp at or after fromDate
    /// up to, but not including, the first at or after toDate, so values must be in timestamp
    /// order. Timestamps 1,2,3,4 with range 2 to 4 yield 2 and 3. Nothing happens without a chart
    /// control; otherwise the selection is cleared and the chart rebuilt.
    /// </summary>
    private void UpdateTags(DateTime fromDate, DateTime toDate, Action<IList<TagDefinition>> action)
    {
      if (this.m_ChartControl == null)
        return;
      IList<ParameterSeriesStrongReferenceWrapper> parameterSeries = this.ParameterSeries;
      foreach (IList<TagDefinition> list in parameterSeries.Select<ParameterSeriesStrongReferenceWrapper, ParameterSeries>((Func<ParameterSeriesStrongReferenceWrapper, ParameterSeries>) (p => p.Item)).SelectMany<ParameterSeries, IList<TagDefinition>>((Func<ParameterSeries, IEnumerable<IList<TagDefinition>>>) (series => series.Values.Values.OfType<ParameterValueModel>().SkipWhile<ParameterValueModel>((Func<ParameterValueModel, bool>) (p => p.Timestamp < fromDate)).TakeWhile<ParameterValueModel>((Func<ParameterValueModel, bool>) (p => p.Timestamp < toDate)).Select<ParameterValueModel, IList<TagDefinition>>((Func<ParameterValueModel, IList<TagDefinition>>) (p => p.Tags)))))
        action(list);
      this.RemoveSelection((INChartControl) this.m_ChartControl);
      this.InternalAddData(this.m_ChartControl);
    }

    /// <summary>
    /// The loop repeats Remove until it returns false, so every duplicate of the tag is removed
    /// from each value in range.
    /// </summary>
    private void RemoveTag(TagDefinition tag, ETagLevel level)
    {
      DateTime fromDate = DateTime.FromOADate(this.m_CursorValue1);
      DateTime toDate = DateTime.FromOADate(this.m_CursorValue2);
      this.UpdateTags(fromDate, toDate, (Action<IList<TagDefinition>>) (tags =>
      {
        while (tags.Remove(tag))
          ;
      }));
      this.PublishTagValuesBetweenTimestampsEvent(tag, fromDate, toDate, ETagAction.Remove, level);
    }

    /// <summary>
    /// Only tags whose ReadOnly is 0 are offered. Copying to the local tag gives each click handler
    /// its own TagDefinition instead of sharing the loop variable.
    /// </summary>
    private MenuItem GetTagListMenuItem(string text, Action<TagDefinition> tagAction)
    {
      MenuItem listMenuItem = new MenuItem(text);
      foreach (TagDefinition tagDefinition in this.m_AllTags.Where<TagDefinition>((Func<TagDefinition, bool>) (t => t.ReadOnly == 0L)))
      {
        TagDefinition tag = tagDefinition;
        MenuItem tagMenuItem = new MenuItem(tag.TagName);
        tagMenuItem.Click += (EventHandler) ((s, e) => tagAction(tag));
        listMenuItem.MenuItems.Add(tagMenuItem);
      }
      return listMenuItem;
    }

    /// <summary>
    /// In Select mode the stored range is passed to JumpToDatalist; in other modes both bounds are
    /// null.
    /// </summary>
    private MenuItem CreateShowDatalistMenuItem()
    {
      return new MenuItem("Show datalist", (EventHandler) ((s, e) =>
      {
        double? fromValue;
        if (this.m_ActiveTool != ChartViewModel.EInteractiveTool.Select)
        {
          fromValue = new double?();
        }
        else
        {
          fromValue = new double?(this.m_CursorValue1);
        }
        double? toValue;
        if (this.m_ActiveTool != ChartViewModel.EInteractiveTool.Select)
        {
          toValue = new double?();
        }
        else
        {
          toValue = new double?(this.m_CursorValue2);
        }
        this.JumpToDatalist(fromValue, toValue);
      }));
    }

    /// <summary>
    /// Each tag level entry holds Add and Remove tag lists. The Popup handler re-checks the tool
    /// every time the menu opens and enables them only in Select mode, where a cursor range exists.
    /// </summary>
    private MenuItem CreateTagMenuItem(NChartControl chartControl)
    {
      MenuItem datasetTagLevel = this.CreateTagLevelMenuItem("Tag at Dataset level", ETagLevel.Record);
      MenuItem sensorTagLevel = this.CreateTagLevelMenuItem("Tag at Sensor level", ETagLevel.Sensor);
      MenuItem parameterTagLevel = this.CreateTagLevelMenuItem("Tag at Parameter level", ETagLevel.Parameter);
      MenuItem tagMenuItem = new MenuItem("Tags");
      tagMenuItem.MenuItems.Add(this.GetShowTagLegendMenuItem());
      tagMenuItem.MenuItems.Add(this.GetShowTagNames(chartControl));
      tagMenuItem.MenuItems.Add(new MenuItem("-"));
      tagMenuItem.MenuItems.Add(datasetTagLevel);
      tagMenuItem.MenuItems.Add(sensorTagLevel);
      tagMenuItem.MenuItems.Add(parameterTagLevel);
      tagMenuItem.Popup += (EventHandler) ((s, e) =>
      {
        bool isSelectTool = this.m_ActiveTool == ChartViewModel.EInteractiveTool.Select;
        datasetTagLevel.Enabled = isSelectTool;
        sensorTagLevel.Enabled = isSelectTool;
        parameterTagLevel.Enabled = isSelectTool;
      });
      return tagMenuItem;
    }

    /// <summary>
    /// Toggles drawing tag names inside the stripes and redraws them with UpdateTagBackground.
    /// </summary>
    private MenuItem GetShowTagNames(NChartControl chartControl)
    {
      MenuItem showName = new MenuItem("Show tag names") { Checked = this.m_ShowTagNames };
      showName.Click += (EventHandler) ((s, e) =>
      {
        showName.Checked = this.m_ShowTagNames = !showName.Checked;
        this.UpdateTagBackground(chartControl);
      });
      return showName;
    }

    /// <summary>
    /// Only changes the tag legend's visibility; the stripes are not rebuilt.
    /// </summary>
    private MenuItem GetShowTagLegendMenuItem()
    {
      MenuItem showLegend = new MenuItem("Show legend") { Checked = this.m_ShowTagLegend };
      showLegend.Click += (EventHandler) ((s, e) =>
      {
        showLegend.Checked = this.m_ShowTagLegend = !showLegend.Checked;
        this.UpdateTagLegendVisibility();
      });
      return showLegend;
    }

    /// <summary>
    /// The chosen ETagLevel is captured by both Add and Remove lambdas, so "Tag at Dataset level"
    /// always passes ETagLevel.Record.
    /// </summary>
    private MenuItem CreateTagLevelMenuItem(string name, ETagLevel eTagLevel)
    {
      return new MenuItem(name, new MenuItem[2]
      {
        this.GetTagListMenuItem("Add", (Action<TagDefinition>) (tag => this.AddTag(tag, eTagLevel))),
        this.GetTagListMenuItem("Remove", (Action<TagDefinition>) (tag => this.RemoveTag(tag, eTagLevel)))
      });
    }

    /// <summary>
    /// Every segment of one parameter shares a colour and a Y axis, which is keyed by unit, or by
    /// the series text when the unit is empty, so parameters with the same unit share an axis. The
    /// axis range is fixed when both RangeMin and RangeMax are set and otherwise follows the
    /// content. When Values is null, no series and no m_TagSeries entry are added.
    /// </summary>
    private void AddSeries(ParameterSeriesBase series, int index, NChartControl chartControl)
    {
      List<Tuple<string, NSeriesBase>> list = new List<Tuple<string, NSeriesBase>>();
      NCartesianChart chart = (NCartesianChart) chartControl.Charts[0];
      string axisKey = !string.IsNullOrEmpty(series.Unit) ? series.Unit : series.ToString();
      NAxis yaxis = this.GetYAxis(chart, axisKey);
      Color color = ChartViewModelBase.GetColor(index);
      yaxis.View = !series.RangeMax.HasValue || !series.RangeMin.HasValue ? (NAxisView) new NContentAxisView() : (NAxisView) new NRangeAxisView(new NRange1DD(series.RangeMin.Value, series.RangeMax.Value));
      ParameterValues parameterValues = series.Values;
      if (parameterValues == null)
        return;
      IEnumerable<ParameterValueModel> values = parameterValues.Values.OfType<ParameterValueModel>();
      // The segment key is the value's tag names joined with ", ", for example "Warm, Idle", or
      // the empty string when Tags is null; SetSeriesVisibility later parses this key.
      IEnumerable<KeyValuePair<string, IEnumerable<ParameterValueModel>>> pairs = values.SplitIntoKeyedSegments<ParameterValueModel>((Func<ParameterValueModel, string>) (p => p.Tags == null ? string.Empty : string.Join(", ", p.Tags.Select<TagDefinition, string>((Func<TagDefinition, string>) (t => t.TagName)))), ",", true);
      foreach (KeyValuePair<string, IEnumerable<ParameterValueModel>> keyValuePair in pairs)
      {
        NLineSeries lineSeries = ChartViewModel.GetLineSeries(series.ToString(), (INChartControl) chartControl);
        lineSeries.FillStyle = (NFillStyle) new NColorFillStyle(color);
        lineSeries.BorderStyle.Color = color;
        lineSeries.DisplayOnAxis(yaxis.AxisId, true);
        // A series on a secondary axis is detached from PrimaryY so it scales only against its own
        // axis.
        if (chart.Axis(StandardAxis.PrimaryY) != yaxis)
          lineSeries.DisplayOnAxis(StandardAxis.PrimaryY, false);
        foreach (ParameterValueModel parameterValueModel in keyValuePair.Value)
        {
          lineSeries.XValues.Add(parameterValueModel.Timestamp);
          lineSeries.Values.Add(parameterValueModel.Value);
        }
        list.Add(Tuple.Create<string, NSeriesBase>(keyValuePair.Key, (NSeriesBase) lineSeries));
      }
      this.m_TagSeries.Add((IList<Tuple<string, NSeriesBase>>) list);
    }

    /// <summary>
    /// Keeps the stored RGB but replaces its alpha with 100, so stripes are translucent whatever
    /// alpha the tag colour had.
    /// </summary>
    private static Color GetFromArgb(int color)
    {
      return Color.FromArgb(100, Color.FromArgb(color));
    }

    /// <summary>
    /// For each defined tag, this scans all parameters' values split into segments keyed by joined
    /// tag ids, and makes a stripe for each segment whose ids include that tag. Stripes with equal
    /// From, To and Name are kept once, so parameters sharing a tagged run give a single stripe. A
    /// legend item is added only for tags that produced at least one stripe.
    /// </summary>
    private void InitializeTagBackground(IEnumerable<IEnumerable<ParameterValueModel>> values)
    {
      this.m_TagStripes.Clear();
      this.m_TagLegend.Data.Items.Clear();
      int tagIndex = 0;
      DelegateEqualityComparer<ChartViewModel.ColorTagStripe> equalityComparer = new DelegateEqualityComparer<ChartViewModel.ColorTagStripe>((Func<ChartViewModel.ColorTagStripe, ChartViewModel.ColorTagStripe, bool>) ((c1, c2) => c1.From == c2.From && c1.To == c2.To && c1.Name == c2.Name), (Func<ChartViewModel.ColorTagStripe, int>) null);
      foreach (TagDefinition tagDefinition in this.m_AllTags)
      {
        TagDefinition tag = tagDefinition;
        bool addTagStrip = false;
        // A tag's own colour is used when it is non-zero. Otherwise the palette is picked by the
        // tag's position in m_AllTags. tagIndex counts every tag, shown or not, so a tag keeps the
        // same fallback colour between rebuilds.
        Color color = tagDefinition.Color != 0L ? ChartViewModel.GetFromArgb((int) tagDefinition.Color) : ChartViewModelBase.GetColor(tagIndex);
        string name = tagDefinition.TagName;
        List<KeyValuePair<string, IEnumerable<ParameterValueModel>>> list = values.SelectMany<IEnumerable<ParameterValueModel>, KeyValuePair<string, IEnumerable<ParameterValueModel>>>((Func<IEnumerable<ParameterValueModel>, IEnumerable<KeyValuePair<string, IEnumerable<ParameterValueModel>>>>) (v => v.SplitIntoKeyedSegments<ParameterValueModel>((Func<ParameterValueModel, string>) (p => p.Tags == null ? string.Empty : string.Join<long>(",", p.Tags.Select<TagDefinition, long>((Func<TagDefinition, long>) (t => t.Id)))), ",", false))).ToList<KeyValuePair<string, IEnumerable<ParameterValueModel>>>();
        for (int index = 0; index < list.Count; ++index)
        {
          // Splits on commas and spaces and stops at the first empty piece, so "3,7" yields 3 and
          // 7, while an empty key yields no ids.
          IEnumerable<long> tagIds = list[index].Key.Split(new char[2]
          {
            ',',
            ' '
          }).TakeWhile<string>((Func<string, bool>) (s => !string.IsNullOrEmpty(s))).Select<string, long>((Func<string, long>) (s => Convert.ToInt64(s.Trim())));
          if (tagIds.Any<long>((Func<long, bool>) (s => s == tag.Id)))
          {
            IEnumerable<ParameterValueModel> taggedValues = list[index].Value;
            addTagStrip = true;
            // The neighbouring entries' last and first values, when present, let GetTagInterval
            // widen the stripe toward the adjacent segments.
            ParameterValueModel valueBefore = index > 0 ? list[index - 1].Value.LastOrDefault<ParameterValueModel>() : (ParameterValueModel) null;
            ParameterValueModel valueAfter = index + 1 < list.Count ? list[index + 1].Value.FirstOrDefault<ParameterValueModel>() : (ParameterValueModel) null;
            Tuple<double, double> tagInterval = ChartViewModel.GetTagInterval(taggedValues, valueBefore, valueAfter);
            ChartViewModel.ColorTagStripe colorTagStripe = new ChartViewModel.ColorTagStripe() { Name = name, Color = color, From = tagInterval.Item1, To = tagInterval.Item2 };
            if (!this.m_TagStripes.Contains<ChartViewModel.ColorTagStripe>(colorTagStripe, (IEqualityComparer<ChartViewModel.ColorTagStripe>) equalityComparer))
              this.m_TagStripes.Add(colorTagStripe);
          }
        }
        if (addTagStrip)
        {
          this.m_TagLegend.Data.Items.Add(new NLegendItemCellData()
          {
            Text = name,
            MarkFillStyle = (NFillStyle) new NColorFillStyle(color)
          });
        }
        ++tagIndex;
      }
    }

    /// <summary>
    /// The stripe runs from the first to the last tagged timestamp and is widened halfway toward
    /// each neighbouring value. For example, tagged 10 to 12 with neighbours at 8 and 16 gives 9 to
    /// 14 (OA days). taggedValues must not be empty, or First throws.
    /// </summary>
    private static Tuple<double, double> GetTagInterval(IEnumerable<ParameterValueModel> taggedValues, ParameterValueModel valueBefore, ParameterValueModel valueAfter)
    {
      double oaDate1 = taggedValues.First<ParameterValueModel>().Timestamp.ToOADate();
      double oaDate2 = taggedValues.Last<ParameterValueModel>().Timestamp.ToOADate();
      if (valueBefore != null)
        oaDate1 -= Math.Abs(oaDate1 - valueBefore.Timestamp.ToOADate()) / 2.0;
      if (valueAfter != null)
        oaDate2 += Math.Abs(oaDate2 - valueAfter.Timestamp.ToOADate()) / 2.0;
      return Tuple.Create<double, double>(oaDate1, oaDate2);
    }

    /// <summary>
    /// Sets up the primary X axis with a date-time scale and date-time paging, plus a scrollbar
    /// that has sliders and its reset button at the end.
    /// </summary>
    private static void SetupDateTimeAxis(INChartControl chartControl)
    {
      NAxis nAxis = ((NCartesianChart) chartControl.Charts[0]).Axis(StandardAxis.PrimaryX);
      nAxis.ScrollBar.Visible = true;
      nAxis.ScrollBar.ShowSliders = true;
      nAxis.ScrollBar.ShowResetButtonAtEnd = true;
      nAxis.PagingView = (NAxisPagingView) new NDateTimeAxisPagingView();
      nAxis.ScaleConfigurator = (NScaleConfigurator) ChartViewModelBase.GetDateTimeScale();
    }

    /// <summary>
    /// UseXValues plots each point at its timestamp instead of by index; markers and labels are
    /// hidden, sampling is on, and values are formatted to one decimal place.
    /// </summary>
    private static NLineSeries GetLineSeries(string title, INChartControl chartControl)
    {
      NLineSeries lineSeries = (NLineSeries) chartControl.Charts[0].Series.Add(SeriesType.Line);
      lineSeries.Name = title;
      lineSeries.Values.Name = "values";
      lineSeries.MultiLineMode = MultiLineMode.Series;
      lineSeries.UseXValues = true;
      lineSeries.DataLabelStyle.Visible = false;
      lineSeries.MarkerStyle.Visible = false;
      lineSeries.InflateMargins = false;
      lineSeries.Values.ValueFormatter = (NValueFormatter) new NNumericValueFormatter("0.0");
      lineSeries.BorderStyle.Width = new NLength(2f, NGraphicsUnit.Pixel);
      lineSeries.SamplingMode = SeriesSamplingMode.Enabled;
      return lineSeries;
    }

    /// <summary>
    /// One background stripe: From and To are OA-date X values, and Name and Color come from the
    /// tag.
    /// </summary>
    private class ColorTagStripe
    {
      public double From { get; set; }

      public double To { get; set; }

      public string Name { get; set; }

      public Color Color { get; set; }
    }

    private enum EInteractiveTool
    {
      Zoom,
      Select,
      Cursor,
    }
  }
}
