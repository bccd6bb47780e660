/*
 * Builds the Home ribbon tab from two untitled groups. One holds New Project and Close Project,
 * the other About and Preferences. Each button is bound to a ShellViewModel command and a 48x48
 * icon built by ImageUri.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DALRIZO.DataStudio.Ribbon.Images;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
  public class HomeTab : TabData
  {
    private readonly ShellViewModel m_ShellViewModel;

    public HomeTab(ShellViewModel shellViewModel) : base("Home")
    {
      m_ShellViewModel = shellViewModel;

      var projectGroup = new GroupData(String.Empty);
      // Each command object is read once here, so a button keeps the instance it got at
      // construction.
      projectGroup.ControlDataCollection.Add(new ButtonData {Label = "New Project", Command = m_ShellViewModel.NewProjectCommand, LargeImage = ImageUri.GetImageUri("48x48/page-edit-48x48.png")});
      projectGroup.ControlDataCollection.Add(new ButtonData { Label = "Close Project", Command = m_ShellViewModel.CloseProjectCommand, LargeImage = ImageUri.GetImageUri("48x48/DeleteRed.png") });

      // Groups and buttons are stored in the order they are added.
      GroupDataCollection.Add(projectGroup);


      var utilGroup = new GroupData(String.Empty);

      utilGroup.ControlDataCollection.Add(new ButtonData { Label = "About", Command = m_ShellViewModel.ShowAboutCommand, LargeImage = ImageUri.GetImageUri("48x48/info-48x48.png") });
      utilGroup.ControlDataCollection.Add(new ButtonData { Label = "Preferences", Command = m_ShellViewModel.ShowPreferencesCommand, LargeImage = ImageUri.GetImageUri("48x48/Windows-Tools-48x48.png")});

      GroupDataCollection.Add(utilGroup);
    }
  }
}
