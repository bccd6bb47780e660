/*
 * Builds the columns of a WPF DataGrid at runtime from a DataGridViewModel and keeps the grid's
 * row selection in step with that view model. When the grid loads or its data context changes, the
 * handler moves the PropertyChanged subscription to the current view model and rebuilds the
 * columns: three fixed record columns, then one column per header bound to Values[i]. After the
 * rebuild, the view model's SelectedItems are selected and scrolled into view. Cell backgrounds
 * and tooltips are bound to status values through the shared static converters. Later
 * SelectedItems changes repeat the scroll, and opening the context menu first passes the selected
 * rows to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Converters;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Views.Dataset {
    /// <summary>
    /// Interaction logic for DataGridUserControl.xaml
    /// </summary>
    public partial class DataGridUserControl:UserControl {

        #region ( Private Fields )

        // Converters
        private static readonly IValueConverter s_StatusToColorCoverter = new StatusToColorCoverter();
        /// <summary>
        /// Each single-value converter is paired with a multi-value one. CreateBinding uses the
        /// single one when a style has one status path and the multi one otherwise, and these
        /// instances are shared by every grid.
        /// </summary>
        private static readonly IMultiValueConverter s_MultiStatusToColorConverter = new MultiStatusToColorConverter();
        private static readonly IValueConverter s_StatusToDescConverter = new StatusToDescConverter();
        private static readonly IMultiValueConverter s_MultiStatusToDescConverter = new MultiStatusToDescConverter();

        // Datagrid selection changing
        private bool m_SelectionChanging = false;

        #endregion
        #region // Construction

        /// <summary>
        /// Constructs a DataGridUserControl.
        /// </summary>
        public DataGridUserControl() {
            InitializeComponent();
        }

        #endregion
        #region // UI

        /// <summary>
        /// Fires when the datagrid is loaded.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void DataGridLoaded( object sender, RoutedEventArgs e ) {

            // Remove event handler on previous data context datagrid.
            var dataGridViewModel = DataContext as DataGridViewModel;
            // The control's own DataContext is checked here, so a handler attached on an earlier
            // Loaded is removed before the grid's view model is subscribed again. Removing a
            // handler that is not attached has no effect, so Loaded firing repeatedly does not
            // stack subscriptions on the same view model.
            if ( dataGridViewModel != null ) {
                dataGridViewModel.PropertyChanged -= DataGridUserControlPropertyChanged;
            }

            // Is this the correct sender type.
            var dataGrid = sender as DataGrid;
            if ( dataGrid == null ) {
                return;
            }

            // Make sure the data context is datagrid viewmodel
            var vm = dataGrid.DataContext as DataGridViewModel;
            if ( vm == null ) {
                return;
            }

            vm.PropertyChanged += DataGridUserControlPropertyChanged;

            // Loaded can fire more than once, and each time the columns are cleared and rebuilt.
            GenerateDatagridColumns( dataGrid, vm );
        }

        /// <summary>
        /// Fires when the datacontext changes.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void DataGridDataContextChanged( object sender, DependencyPropertyChangedEventArgs e ) {
            // Remove event handler on previous data context datagrid.
            var dataGridViewModel = e.OldValue as DataGridViewModel;
            // Unsubscribing from the old view model first stops it from calling back into this
            // control after the grid has switched away.
            if ( dataGridViewModel != null ) {
                dataGridViewModel.PropertyChanged -= DataGridUserControlPropertyChanged;
            }

            // Is this the correct sender type.
            var dataGrid = sender as DataGrid;
            if ( dataGrid == null ) {
                return;
            }

            // Make sure the data context is datagrid viewmodel
            var vm = e.NewValue as DataGridViewModel;
            if ( vm == null ) {
                return;
            }

            vm.PropertyChanged += DataGridUserControlPropertyChanged;

            GenerateDatagridColumns( dataGrid, vm );
        }

        /// <summary>
        /// Generates the datagrid columns
        /// </summary>
        /// <param name="dataGrid">Datagrid to generate columns for.</param>
        /// <param name="vm">DataGridViewModel to base the column on.</param>
        private static void GenerateDatagridColumns( DataGrid dataGrid, DataGridViewModel vm ) {

            // Clear columns from datagrid.
            dataGrid.Columns.Clear();

            // Set common columns
            Int32 staticColumnCount = AddCommonColumns( dataGrid );

            // Set parameter columns
            AddParameterColumns( dataGrid, vm, staticColumnCount );

            // Selection is applied after the columns exist, so rows already selected in the view
            // model show as selected and come into view straight away.
            ScrollSelectionIntoView( dataGrid, vm );
        }

        /// <summary>
        /// Adds the common columns for every datagrid to the provided datagrid.
        /// </summary>
        /// <param name="dataGrid">Datagrid to add the columns to.</param>
        /// <returns>Total column count</returns>
        private static Int32 AddCommonColumns( DataGrid dataGrid ) {

            var columnIndex = 0;
            // Two paths are passed, so the fixed columns colour cells through a MultiBinding over
            // the record's Status and SensorStatus.
            var cellStyle = GetCellStyle( "Status", "SensorStatus" );

            dataGrid.Columns.Add( CreateDataGridTextColumn( columnIndex++, "Record Number", "RecordNumber", cellStyle ) );
            dataGrid.Columns.Add( CreateDataGridTextColumn( columnIndex++, "Timestamp", "TimeString", cellStyle ) );
            // Tags text can be long, so this column adds wrapping and ellipsis on top of the same
            // status style.
            dataGrid.Columns.Add( CreateDataGridTextColumn( columnIndex++, "Tags", "DataRecordTagsDescription", GetCellWrappingStyle( cellStyle ) ) );

            // Returns 3, the number of fixed columns, which becomes the display-index offset for
            // the parameter columns.
            return columnIndex;
        }

        /// <summary>
        /// Adds one column per header in vm.Headers, bound to Values[i], with DisplayIndex i plus
        /// the fixed count. For example, with 3 fixed columns the second header gets DisplayIndex 4
        /// and binds Values[1]. Its colour and tooltip come from the single path Values[1].Status,
        /// so the single-value converters apply. columnIndex and valueIndex always advance
        /// together.
        /// </summary>
        private static void AddParameterColumns( DataGrid dataGrid, DataGridViewModel vm, Int32 staticColumnCount ) {

            var headerStyle = GetHeaderStyle();
            var columnIndex = 0;
            var valueIndex = 0;
            // Set parameter columns
            foreach ( var header in vm.Headers ) {
                var cellStyle = GetCellStyle( String.Format( "Values[{0}].Status", valueIndex ) );
                dataGrid.Columns.Add( CreateDataGridTextColumn( columnIndex + staticColumnCount, header.ToString(), String.Format( "Values[{0}]", valueIndex ), cellStyle, headerStyle ) );
                columnIndex++;
                valueIndex++;
            }
        }

        /// <summary>
        /// When headerStyle is null, the column keeps the grid's default header style; only the
        /// parameter columns pass one.
        /// </summary>
        private static DataGridTextColumn CreateDataGridTextColumn( Int32 displayIndex, String header, String bindingPath, Style cellStyle, Style headerStyle = null ) {
            var textCol = new DataGridTextColumn {
                                                        DisplayIndex = displayIndex,
                                                        Header = header,
                                                        Binding = new Binding( bindingPath ),
                                                        CellStyle = cellStyle
                                                    };
            if ( headerStyle != null ) {
                textCol.HeaderStyle = headerStyle;
            }
            return textCol;
        }

        /// <summary>
        /// Gives the parameter column headers black, right-aligned text.
        /// </summary>
        private static Style GetHeaderStyle() {
            return new Style {
                Setters = {
                              new Setter( Control.ForegroundProperty, Brushes.Black ),
                              new Setter( TextBlock.TextAlignmentProperty, TextAlignment.Right )
                          }
            };
        }

        /// <summary>
        /// Creates a cell style which sets the correct background and tooltip based on a binding on Status of the record.
        /// </summary>
        /// <param name="paths">Binding paths to the status value.</param>
        /// <returns>Cell Style</returns>
        private static Style GetCellStyle( params String[] paths ) {
            // Background and tooltip are bound to the same paths, so a cell's colour and its
            // description always come from the same status values.
            return new Style( typeof( DataGridCell ) ) {
                Setters = {
                              new Setter( Control.ForegroundProperty, Brushes.Black ),
                              new Setter( Control.BackgroundProperty, CreateBinding( paths, s_StatusToColorCoverter, s_MultiStatusToColorConverter ) ),
                              new Setter( FrameworkElement.ToolTipProperty, CreateBinding( paths, s_StatusToDescConverter, s_MultiStatusToDescConverter ) ),
                              new Setter( TextBlock.TextAlignmentProperty, TextAlignment.Right )
                          }
            };
        }

        /// <summary>
        /// BasedOn keeps the status colour, tooltip and alignment setters of baseStyle and adds
        /// wrapping on top of them.
        /// </summary>
        private static Style GetCellWrappingStyle( Style baseStyle ) {
            return new Style( typeof( DataGridCell ) ) {
                BasedOn = baseStyle,
                Setters = { 
                    new Setter( TextBlock.TextWrappingProperty, TextWrapping.Wrap ),
                    new Setter( TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis )
                }
            };
        }

        private static BindingBase CreateBinding( String[] path, IValueConverter converter, IMultiValueConverter multiConverter ) {
            // One path gives a plain Binding with the single-value converter. Two or more give a
            // MultiBinding whose child bindings follow path order, so the multi converter receives
            // Status before SensorStatus for the fixed columns. An empty array also falls through
            // to a MultiBinding, one with no child bindings.
            if ( path.Length == 1 ) {
                return new Binding( path[0] ) { Converter = converter };
            }
            var multiBinding = new MultiBinding { Converter = multiConverter };
            foreach ( var s in path ) {
                multiBinding.Bindings.Add( new Binding( s ) );
            }
            return multiBinding;
        }

        private void DataGridUserControlPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e ) {
            // Only SelectedItems changes matter here. The type check ensures the cast below yields
            // a view model, and the named grid theDataGrid is the one updated.
            if ( e.PropertyName.Equals( "SelectedItems" ) && sender is DataGridViewModel ) {
                ScrollSelectionIntoView( theDataGrid, sender as DataGridViewModel );
            }
        }

        private static void ScrollSelectionIntoView( DataGrid dataGrid, DataGridViewModel vm ) {
            // The grid's selection is replaced, not merged, with the view model's. With several
            // items the view ends scrolled to the last one, and a null SelectedItems leaves the
            // grid untouched.
            if ( vm.SelectedItems != null ) {
                dataGrid.SelectedItems.Clear();
                foreach ( var item in vm.SelectedItems ) {
                    dataGrid.SelectedItems.Add( item );
                    dataGrid.ScrollIntoView( item );
                }
            }
        }

        private IEnumerable<ISelectable> GetSelectedValues() {
            // Cells in the same row share one Item, so Distinct reduces the selection to one entry
            // per row. Items that are not ISelectable become null and collapse into a single null
            // entry.
            return theDataGrid.SelectedCells.Select( cell => cell.Item as ISelectable ).Distinct();
        }

        private void DataGridSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
            // Adding to SelectedItems inside this handler can raise SelectedCellsChanged again.
            // The flag makes such nested calls return at once, and the finally block clears it
            // even on the early return or an exception.
            if (m_SelectionChanging) {
                return;    
            }

            m_SelectionChanging = true;
            try {

                if (theDataGrid.SelectedCells.Count == 0) {
                    return;
                }

                // Only get the unique rows
                var selectedRows = theDataGrid.SelectedCells.Select(cell => cell.Item as SensorRecordViewModel);
                foreach (var selectedRow in selectedRows) {
                    // Adding each cell's row item extends the row selection to every row that has
                    // any selected cell.
                    theDataGrid.SelectedItems.Add(selectedRow);
                }
            } finally {
                m_SelectionChanging = false;
            }
        }

        private void DataGridContextMenuOpening( object sender, ContextMenuEventArgs e ) {
            var vm = theDataGrid.DataContext as DataGridViewModel;
            if ( vm != null ) {
                // The current selection is handed to the view model before the menu is bound to
                // its MenuViewModel, so the menu opens against up-to-date values.
                vm.SetSelectedValues( GetSelectedValues() );
                contextMenu.DataContext = vm.MenuViewModel;
            }
        }

        private void DataGridPreviewKeyDown(object sender, KeyEventArgs e) {
            // Marking every key as handled in the tunnelling preview phase stops the grid's own
            // key handling from running, including navigation and editing keys.
            e.Handled = true;
        }

        #endregion
    }
}
