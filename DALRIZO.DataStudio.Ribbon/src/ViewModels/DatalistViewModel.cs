/*
 * Non-closeable "Data List" tab that shows one dataset at a time. When the parameter selection
 * changes, it clears the current grid and asks the factory to build a DataGridViewModel over the
 * selected series and all writable tags. When the grid's Completed task finishes, it clears the
 * loading flags on the UI scheduler, publishes the grid as Selection, and applies any pending jump
 * timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.DataStudio.Data.Project.Model;
using System.Threading;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Images;
using DALRIZO.DataStudio.ViewModels;
using System.Linq.Expressions;
using DALRIZO.DataStudio.Ribbon.Events;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
  public class DatalistViewModel : ParameterListingViewModelBase
  {
    /// <summary>
    /// Factory that receives the wrapped series, the cancellation token and the tags to show, and
    /// returns a grid whose Completed task signals when loading is done.
    /// </summary>
    private readonly Func<IList<ParameterSeriesStrongReferenceWrapper>, CancellationToken, IEnumerable<TagDefinition>, DataGridViewModel> m_DataGridFactory;
    private DataGridViewModel m_GridData;


    public DatalistViewModel(ProjectViewModel project, Func<IList<ParameterSeriesStrongReferenceWrapper>, CancellationToken, IEnumerable<TagDefinition>, DataGridViewModel> dataGridFactory, IEnumerable<IPointStatisticProvider> statisticProviders, IApplicationResources applicationResources, IExceptionHandler exceptionHandler)
      : base(project,statisticProviders, applicationResources, exceptionHandler)
    {
      m_DataGridFactory = dataGridFactory;

      Header = "Data List";
      Closeable = false;

      ImageSource = ImageUri.GetImageUri("48x48/Table2.png");
    }

    public DataGridViewModel Selection
    {
      get
      {
        return m_GridData;
      }
      private set
      {
        m_GridData = value;
        RaisePropertyChanged(() => Selection);
      }
    }

    public bool NotLoading { get; private set; }

    

    public override bool AllowMultipleDatasets
    {
      get { return false; }
    }

    #region IParameterListing members
    public override bool AllowCheckSensor
    {
      get { return true; }
    }

    public override bool AllowMultiAndPointSeriesSelectionMix
    {
      get { return true; }
    }


    protected override void ParameterSelectedChanged(IEnumerable<ParameterSeries> parameterSessions, CancellationToken token)
    {
      var wrappedSeries = parameterSessions.Select(p => new ParameterSeriesStrongReferenceWrapper(p)).ToList();

      // A request already cancelled here returns before Selection is cleared, so the previous grid
      // stays visible.
      if (token.IsCancellationRequested)
        return;


      // Cleared even when the new selection is empty, in which case nothing is loaded and
      // Selection stays null.
      Selection = null;
      if (wrappedSeries.Any())
      {
        Loading = true;
        // NotLoading has a plain auto-property setter, so its change is announced by hand.
        NotLoading = !Loading;
        RaisePropertyChanged(() => NotLoading);

        // Only tags with ReadOnly equal to 0 are passed to the grid.
        var data = m_DataGridFactory.Invoke(wrappedSeries.ToList(), token, Project.Tags.Where(t => t.ReadOnly == 0));

        // A continuation without options runs however Completed ends, including faulted or
        // cancelled. The UI scheduler makes the property changes fire on the UI thread.
        data.Completed.ContinueWith(t =>
        {
          Loading = false;
          NotLoading = !Loading;

          RaisePropertyChanged(() => NotLoading);
          Selection = data;
          // The pending timestamp is applied once and then cleared, so later reloads do not jump
          // again.
          if (m_JumpTimestamp != null)
          {
            data.SetSelectedValue(m_JumpTimestamp.Value);
            m_JumpTimestamp = null;
          }
        }, ApplicationResources.UiTaskScheduler);
      }
    }
    #endregion //IParameterListing members
  }
}
