/*
 * Supplies the chart-specific steps of ChartViewModelBase for array parameters: the chart's place
 * in its control, the series built from the data, the mouse tools, and which side each Y axis
 * docks on. AddData clears and rebuilds every series on each call, adding one line per multi-value
 * record. Each point's x is the value's array index and its y is the value. The colour comes from
 * the parameter's position in the list, and the axis comes from its unit.
 */
using System.Collections.Generic;
using System.Linq;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using Microsoft.Practices.Prism.Events;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// Chart of array parameters (spectrum, time series, vector): one line per record over the
    /// array index, coloured by parameter. Parameters that share a unit share one Y axis.
    /// </summary>
    public class ArrayValueChartViewModel : ChartViewModelBase
    {
        public ArrayValueChartViewModel(IList<ParameterSeriesStrongReferenceWrapper> parameters, IAvailableFeatures availableFeatures, IDataStudioSettings settings, IEventAggregator eventAggregator)
            : base(parameters, availableFeatures, settings, eventAggregator)
        {
        }

        protected override void SetupChart(INChartControl chartControl)
        {
            var chart = chartControl.Charts[0];
            chart.Projection.SetPredefinedProjection(PredefinedProjection.Orthogonal);
            chart.BoundsMode = BoundsMode.Stretch;
            // The chart is placed in percent of its parent: 5% from the left and 90% wide, 10%
            // from the top and 85% tall, which leaves 5% on the right and at the bottom.
            chart.Location = new NPointL(new NLength(5f, NRelativeUnit.ParentPercentage), new NLength(10f, NRelativeUnit.ParentPercentage));
            chart.Size = new NSizeL(new NLength(90f, NRelativeUnit.ParentPercentage), new NLength(85f, NRelativeUnit.ParentPercentage));
        }

        protected override void AddData(NChartControl chartControl)
        {
            var chart = (NCartesianChart)chartControl.Charts[0];
            chart.Axis(StandardAxis.PrimaryX).ScaleConfigurator = new NLinearScaleConfigurator { Title = new NScaleTitleStyle { Text = "Array index" } };
            // Clearing first stops repeated calls from stacking duplicate lines.
            chart.Series.Clear();

            var index = 0;
            foreach (var parameter in ParameterSeries)
            {
                var series = parameter.Item;
                // The axis key is the unit, or the series text when the unit is empty, so
                // parameters that share a unit land on one axis.
                var yAxis = GetYAxis(chart, !string.IsNullOrEmpty(series.Unit) ? series.Unit : series.ToString());
                // The colour index moves on before the null check, so a parameter without values
                // still uses up its colour and later parameters keep theirs.
                var color = GetColor(index++);
                if (series.Values == null)
                    continue;

                // OfType skips values that are not multi-value records.
                foreach (var record in series.Values.Values.OfType<ParameterMultiValueModel>())
                {
                    var line = (NLineSeries)chart.Series.Add(SeriesType.Line);
                    line.Name = string.Format("{0} {1:u}", series, record.Timestamp);
                    // With x values, points sit at their array index and not at their position in
                    // the list.
                    line.UseXValues = true;
                    line.DataLabelStyle.Visible = false;
                    line.MarkerStyle.Visible = false;
                    line.BorderStyle.Color = color;
                    line.FillStyle = new NColorFillStyle(color);
                    line.DisplayOnAxis(yAxis.AxisId, true);
                    // The line is taken off the primary Y axis unless that is its own axis, so it
                    // is scaled by one axis only.
                    if (chart.Axis(StandardAxis.PrimaryY) != yAxis)
                        line.DisplayOnAxis(StandardAxis.PrimaryY, false);
                    foreach (var value in record.Values)
                    {
                        // A value without an array index is plotted at x = 0.
                        line.XValues.Add((double)value.ArrayIndex.GetValueOrDefault());
                        line.Values.Add(value.Value);
                    }
                }
            }
        }

        protected override void SetupInteractivity(NChartControl chartControl)
        {
            chartControl.Controller.Tools.Add(new NAxisScrollTool());
            chartControl.Controller.Tools.Add(new NSelectorTool());
            chartControl.Controller.Tools.Add(new NDataZoomTool());
        }

        protected override AxisDockZone GetAxisDockZone(int i)
        {
            // Even positions dock on the left and odd ones on the right: 0 left, 1 right, 2 left.
            return i % 2 != 0 ? AxisDockZone.FrontRight : AxisDockZone.FrontLeft;
        }
    }
}
