// Stand-in for the Nevron chart's enumerations, which is not served: the values the code names,
// and the defaults that properties hold until they are set.
namespace Nevron.Chart
{
    public enum StandardAxis
    {
        PrimaryY = 0,
        PrimaryX = 1,
        Depth = 4
    }

    public enum AxisOrientation
    {
        X,
        Y,
        Depth
    }

    public enum AxisDockZone
    {
        FrontLeft,
        FrontRight
    }

    public enum PredefinedLegendStyle
    {
        Top,
        TopLeft,
        TopRight
    }

    public enum LegendMode
    {
        Automatic,
        Disabled,
        Manual
    }

    public enum SeriesType
    {
        Line
    }

    public enum MultiLineMode
    {
        Overlapped,
        Series
    }

    public enum SeriesSamplingMode
    {
        Disabled,
        Enabled
    }

    public enum MouseAction
    {
        None,
        Drag
    }

    public enum ChartWallType
    {
        Left
    }

    public enum ScaleLabelAngleMode
    {
        View,
        Explicit
    }

    public enum LabelFitMode
    {
        UseStagger,
        WordWrap
    }

    public enum LabelGenerationMode
    {
        SingleLevel,
        AutomaticScaleBreaks
    }

    public enum MajorTickMode
    {
        AutoMaxCount,
        AutoMinMax
    }

    public enum BoundsMode
    {
        None,
        Stretch
    }

    public enum PredefinedProjection
    {
        Orthogonal
    }

    public enum NDateTimeUnit
    {
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second
    }
}
