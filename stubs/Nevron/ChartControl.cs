// Stand-in for Nevron.Chart.WinForm.NChartControl, which is not served: a WinForms control that
// holds the chart model; nothing is drawn.
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.GraphicsCore;

namespace Nevron.Chart.WinForm
{
    public class NChartControl : Control, INChartControl
    {
        public NChartControl()
        {
            Panels = new NPanelCollection(this);
            Charts = new NChartCollection(Panels);
            Legends = new NLegendCollection(Panels);
            Settings = new NSettings();
            Controller = new NController();
            View = new NView();
            ImageExporter = new NImageExporter();
            Wizard = new NWizard();

            // The one chart the code reads as Charts[0]; its legends are added by the code.
            Panels.Add(new NCartesianChart());
        }

        public NChartCollection Charts { get; private set; }

        public NLegendCollection Legends { get; private set; }

        public NPanelCollection Panels { get; private set; }

        public NSettings Settings { get; private set; }

        public NController Controller { get; private set; }

        public NView View { get; private set; }

        public NImageExporter ImageExporter { get; private set; }

        public NWizard Wizard { get; private set; }

        /// <summary>
        /// The chart editor edits a drawn chart; nothing is drawn here, so nothing is shown.
        /// </summary>
        public void ShowEditor()
        {
        }
    }

    public class NSettings
    {
        public ShapeRenderingMode ShapeRenderingMode { get; set; }
    }

    public class NController
    {
        public NController()
        {
            Selection = new NCollection<object>();
            Tools = new NCollection<NTool>();
        }

        public NCollection<object> Selection { get; private set; }

        public NCollection<NTool> Tools { get; private set; }
    }

    public class NView
    {
        public NView()
        {
            Context = new NViewContext();
        }

        public NViewContext Context { get; private set; }
    }

    /// <summary>
    /// Exports the drawn chart as an image; nothing is drawn here, so nothing is exported.
    /// </summary>
    public class NImageExporter
    {
        public void ShowDialog()
        {
        }
    }

    /// <summary>
    /// The chart wizard edits a drawn chart; nothing is drawn here, so nothing is shown.
    /// </summary>
    public class NWizard
    {
        public void ShowDialog()
        {
        }
    }
}
