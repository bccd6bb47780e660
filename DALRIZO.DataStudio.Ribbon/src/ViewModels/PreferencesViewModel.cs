/*
 * Edit model for the preferences dialog. It copies the settings into fields at construction.
 * Property setters mark the model dirty, and the dirty flag enables OkCommand. OK writes the
 * fields back to the shared settings object and then calls CloseDialog, which the view supplies.
 */
using System;
using DALRIZO.DataStudio.Infrastructure;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using DALRIZO.DataStudio.Utilities.Classes;
using Caliburn.Micro;
using DALRIZO.DataStudio.Ribbon.Events;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
  public class PreferencesViewModel : NotificationObject
  {
    private bool m_ColorTagBackground;
    private FilteredGraphMode m_FilteredGraphMode;
    private string m_StatusOkData;
    private string m_TimeOffsetUndefinedData;
    private bool m_IsDirty;
    private readonly DataStudioSettings m_Settings;
    private readonly IWindowManager m_WindowManager;
    private DelimiterCharacter m_ExportDelimiter;
    private CultureInfo m_SelectedCulture;
    private bool m_DebugMode;


    public PreferencesViewModel(DataStudioSettings settings, IWindowManager windowManager)
    {
      m_Settings = settings;
      m_WindowManager = windowManager;

      // LoadExportSettings picks the stored delimiter from this list with First, so the stored
      // character must be one of these three or construction throws.
      DelimiterCharacters = new []
      {
        new DelimiterCharacter { DisplayName = "Semicolon (;)", Character = ";" },
        new DelimiterCharacter { DisplayName = "Comma (,)", Character = "," },
        new DelimiterCharacter { DisplayName = "Tab (\\t)", Character = "\t" },
      };

      // Changes are applied before closing. CloseDialog must have been assigned by then.
      Action ok = () =>
      {
        ApplyChanges();
        CloseDialog();
      };

      // Created before LoadSettings because the IsDirty setter calls
      // OkCommand.RaiseCanExecuteChanged, which the loading steps reach.
      OkCommand = new MyDelegateCommand(ok, () => IsDirty);

      LoadSettings();
    }

    public bool DebugMode
    {
      get { return m_DebugMode; }
      set
      {
        // only update and show changes if the password accepted or the value is off
        if (DebugMode != value)
        {
          // if debug mode is requested ask for password and proceed
          if (value)
          {
            var view = new NonSecurePasswordDialogViewModel { Header = "Enter Debug Mode password:" };

            // A null dialog result counts as false.
            bool v =  m_WindowManager.ShowDialog(view).GetValueOrDefault();
            if (v && view.Password == "1000")
            {
              m_DebugMode = true;
              IsDirty = true;
            }
          }
          else // if requested to be turned of, just proceed that
          {
            m_DebugMode = false;
            IsDirty = true;
          }

          RaisePropertyChanged(() => DebugMode);
        }
      }
    }

    public IEnumerable<CultureInfo> InstalledCultures
    {
      get
      {
        // Queried again on every read and sorted by DisplayName.
        return
          CultureInfo.GetCultures(CultureTypes.AllCultures).OrderBy(c => c.DisplayName);
      }
    }

    public IEnumerable<DelimiterCharacter> DelimiterCharacters { get; private set; }

    public FilteredGraphMode FilteredGraphMode
    {
      get { return m_FilteredGraphMode; }
      set
      {
        // Marks the model dirty even when the same value is assigned again.
        m_FilteredGraphMode = value;
        IsDirty = true;
        RaisePropertyChanged(()=> FilteredGraphMode);
      }
    }

    public CultureInfo SelectedCulture
    {
      get { return m_SelectedCulture; }
      set
      {
        m_SelectedCulture = value;
        IsDirty = true;
        RaisePropertyChanged(() => SelectedCulture);
      }
    }

    public DelimiterCharacter SelectedDelimiter
    {
      get { return m_ExportDelimiter; }
      set
      {
        m_ExportDelimiter = value;
        IsDirty = true;
        RaisePropertyChanged(() => SelectedDelimiter);
      }
    }

    public string StatusOkData
    {
      get { return m_StatusOkData; }
      set
      {
        m_StatusOkData = value;
        IsDirty = true;
      }
    }

    public bool ColorTagBackground
    {
      get { return m_ColorTagBackground; }
      set
      {
        m_ColorTagBackground = value;
        IsDirty = true;
      }
    }

    public string EmptyTimeOffsetData
    {
      get { return m_TimeOffsetUndefinedData; }
      set
      {
        m_TimeOffsetUndefinedData = value;
        IsDirty = true;
      }
    }

    public bool IsDirty
    {
      get { return m_IsDirty; }
      set
      {
        // Every assignment requeries OkCommand, so OK is enabled only while edits are pending.
        m_IsDirty = value;
        OkCommand.RaiseCanExecuteChanged();
      }
    }

    public MyDelegateCommand OkCommand { get; set; }
    public Action CloseDialog { get; set; }

    private void ApplyChanges()
    {
      if (!IsDirty)
        return;
      
      // If a settings assignment throws, the finally still clears IsDirty. The exception then
      // propagates, so the OK action never reaches CloseDialog.
      try
      {
        m_Settings.ExportCulture = SelectedCulture;
        m_Settings.ExportCsvDelimiter = SelectedDelimiter.Character;
        m_Settings.ExportEmptyTimeOffsetData = EmptyTimeOffsetData;
        m_Settings.ExportStatusOkData = StatusOkData;
        m_Settings.FilterdValuesGraphMode = FilteredGraphMode;
        m_Settings.ColorTagBackground = ColorTagBackground;

        m_Settings.DebugMode = DebugMode;
      }
      finally
      {
        IsDirty = false;
      }
    }

    private void LoadSettings()
    {
      // Export values are written straight to their fields, so they mark nothing dirty.
      LoadExportSettings();
      
      // These two go through their setters, which set IsDirty. That is why IsDirty is reset at the
      // end.
      ColorTagBackground = m_Settings.ColorTagBackground;
      FilteredGraphMode = m_Settings.FilterdValuesGraphMode;

      // Written to the field so that loading an enabled debug mode does not open the password
      // dialog.
      m_DebugMode = m_Settings.DebugMode;

      IsDirty = false;
    }

    private void LoadExportSettings()
    {
      m_SelectedCulture = m_Settings.ExportCulture;
      m_ExportDelimiter = DelimiterCharacters.First(d => d.Character == m_Settings.ExportCsvDelimiter);
      m_TimeOffsetUndefinedData = m_Settings.ExportEmptyTimeOffsetData;
      m_StatusOkData = m_Settings.ExportStatusOkData;
    }
  }

  /// <summary>
  /// A delimiter choice. ToString returns DisplayName for display, and Character is the string
  /// saved to the settings.
  /// </summary>
  public class DelimiterCharacter
  {
    public string DisplayName { get; set; }
    public string Character { get; set; }

    public override string ToString()
    {
      return DisplayName;
    }
  }
}
