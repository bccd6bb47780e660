using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DALRIZO.Utilities.CustomControls;
using DALRIZO.Utilities.CustomControls.WizardControl;

namespace ControlsExample
{
  /// <summary>
  /// Shows 009's WinForms controls: the splash screen with a status and a version field, then a form
  /// hosting a wizard page with its banner. It closes itself after a few seconds.
  /// </summary>
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      using (var background = new Bitmap(400, 200))
      using (var splash = new SplashScreen())
      {
        using (var graphics = Graphics.FromImage(background))
          graphics.Clear(Color.SteelBlue);

        splash.Show(background, new SplashScreenField(10, 170, "Starting"), new SplashScreenField(10, 10, "Version 1.0"));
        splash.UpdateStatus("Loading settings");
        Console.WriteLine("Splash screen shown");
        Thread.Sleep(1500);
        splash.Hide(null);
        Console.WriteLine("Splash screen hidden");
      }

      var page = new InternalWizardPage { Dock = DockStyle.Fill };
      page.Banner.Title = "Import instrument data";
      page.Banner.Subtitle = "Choose the files to import.";
      using (var form = new Form { Text = "Wizard page", ClientSize = new Size(400, 200) })
      using (var timer = new System.Windows.Forms.Timer { Interval = 3000 })
      {
        form.Controls.Add(page);
        timer.Tick += (sender, e) => form.Close();
        form.Shown += (sender, e) => Console.WriteLine("Wizard page shown: " + page.Banner.Title);
        timer.Start();
        Application.Run(form);
      }
      Console.WriteLine("Closed");
    }
  }
}
