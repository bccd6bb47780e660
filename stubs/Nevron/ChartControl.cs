// Stand-in for Nevron.Chart.WinForm.NChartControl, which is not served: a WinForms control that
// holds the chart model; nothing is drawn.
using System.Drawing;
using System.Drawing.Imaging;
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
            ImageExporter = new NImageExporter(this);
            Wizard = new NWizard(this);

            var legend = new NLegend();
            Panels.Add(new NCartesianChart { DisplayOnLegend = legend });
            Panels.Add(legend);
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
        /// Shows the chart model in a property grid.
        /// </summary>
        public void ShowEditor()
        {
            ShowProperties(this, Charts[0]);
        }

        internal static void ShowProperties(Control owner, object target)
        {
            using (var form = new Form { Text = "Chart", Width = 400, Height = 500 })
            {
                form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = target });
                form.ShowDialog(owner);
            }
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
    /// Saves the control's image to a PNG file the user picks.
    /// </summary>
    public class NImageExporter
    {
        private readonly Control m_Control;

        public NImageExporter(Control control)
        {
            m_Control = control;
        }

        public void ShowDialog()
        {
            using (var dialog = new SaveFileDialog { Filter = "PNG image|*.png", DefaultExt = "png" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                using (var bitmap = new Bitmap(System.Math.Max(1, m_Control.Width), System.Math.Max(1, m_Control.Height)))
                {
                    m_Control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    bitmap.Save(dialog.FileName, ImageFormat.Png);
                }
            }
        }
    }

    public class NWizard
    {
        private readonly NChartControl m_Control;

        public NWizard(NChartControl control)
        {
            m_Control = control;
        }

        public void ShowDialog()
        {
            NChartControl.ShowProperties(m_Control, m_Control);
        }
    }
}
