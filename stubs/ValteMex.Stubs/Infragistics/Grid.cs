// Stand-in for the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid and the types its
// designer code sets), on WinForms' DataGridView. The layout settings are plain properties; what the
// License Manager's dialogs rely on works: the bound table's rows in the band's columns, the
// InitializeLayout event, column auto-resize, the active cell and row, and BeforeEnterEditMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum UIElementBorderStyle { None }

    public enum DefaultableBoolean { Default, True, False }

    public class FontData
    {
        public string UnderlineAsString { get; set; }
    }

    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public FontData FontData { get; } = new FontData();
        public string TextHAlignAsString { get; set; }
        public string TextVAlignAsString { get; set; }
    }
}

namespace Infragistics.Win.Layout
{
    public enum GridBagLayoutAllowSpanSizing { None }

    public enum GridBagLayoutAllowMoving { None }
}

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, ISupportInitialize
    {
        public UltraDataSource(IContainer container)
        {
            container.Add(this);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    using Infragistics.Win.Layout;

    public enum AutoFitStyle { None, ExtendLastColumn }
    public enum CellClickAction { Default, RowSelect, Edit }
    public enum RowLayoutSizing { None, Horizontal }
    public enum SortIndicator { Default, Disabled }
    public enum RowSizing { Default, Fixed }
    public enum EmptyRowStyle { ExtendFirstCell }
    public enum AllowAddNew { Default, No }
    public enum AllowColMoving { Default, NotAllowed }
    public enum AllowColSizing { Default, Free }
    public enum AllowColSwapping { Default, NotAllowed }
    public enum AllowMultiCellOperation { None }
    public enum AllowRowSummaries { Default, False }
    public enum ColumnAutoSizeMode { Default, None }
    public enum FixedHeaderIndicator { Default, None, Button }
    public enum HeaderClickAction { Default, Select }
    public enum RowSelectorHeaderStyle { Default, None }
    public enum SelectType { Default, None, Extended }
    public enum RowConnectorStyle { Default, None }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Deferred, Immediate }
    public enum TabNavigation { NextCell, NextControl }
    public enum UpdateMode { OnUpdate, OnCellChange }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public class HeaderBase
    {
        public string Caption { get; set; }
        public int VisiblePosition { get; set; }
    }

    public class RowLayoutColumnInfo
    {
        public RowLayoutSizing AllowCellSizing { get; set; }
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public Size PreferredCellSize { get; set; }
        public Size MinimumCellSize { get; set; }
    }

    public class EmptyRowSettings
    {
        public bool ShowEmptyRows { get; set; }
        public EmptyRowStyle Style { get; set; }
    }

    public class UltraGridOverride
    {
        public AllowAddNew AllowAddNew { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
        public GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
        public GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
        public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
        public GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public int CellPadding { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public Appearance RowAppearance { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSizing RowSizing { get; set; }
        public Appearance SelectedRowAppearance { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    public class UltraGridColumn
    {
        internal UltraGrid Grid;

        public UltraGridColumn(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
        public HeaderBase Header { get; } = new HeaderBase();
        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
        public CellClickAction CellClickAction { get; set; }
        public Appearance CellAppearance { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public bool Hidden { get; set; }

        /// <summary>
        /// Fits the column to its cells, on the grid's own thread.
        /// </summary>
        public void PerformAutoResize()
        {
            if (Grid != null)
                Grid.OnGridThread(() => Grid.AutoResizeColumn(Grid.Columns[Key].Index));
        }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        public UltraGridColumn this[string key]
        {
            get { return columns.Single(c => c.Key == key); }
        }

        public void AddRange(object[] range)
        {
            columns.AddRange(range.Cast<UltraGridColumn>());
        }

        public IEnumerator<UltraGridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UltraGridBand
    {
        /// <summary>
        /// In this stub the key and parent index are dropped, so a band has no key or parent,
        /// whereas Infragistics bands keep both.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
        }

        public ColumnsCollection Columns { get; } = new ColumnsCollection();
        public HeaderBase Header { get; } = new HeaderBase();
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public bool UseRowLayout { get; set; }
    }

    public class UltraGridLayout
    {
        public List<UltraGridBand> Bands { get; } = new List<UltraGridBand>();
        public List<UltraGridBand> BandsSerializer { get { return Bands; } }
        public Appearance Appearance { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public TabNavigation TabNavigation { get; set; }
    }

    public class UltraGridCell
    {
        public UltraGridColumn Column { get; internal set; }
        public object Value { get; internal set; }
    }

    public class UltraGridRow
    {
        /// <summary>
        /// Cells is a plain list here, reached only by position in the band's column order, whereas
        /// Infragistics row cells can also be looked up by column key.
        /// </summary>
        public List<UltraGridCell> Cells { get; } = new List<UltraGridCell>();
    }

    public class UltraGrid : DataGridView
    {
        private DataTable table;

        public UltraGrid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            EditMode = DataGridViewEditMode.EditProgrammatically;
        }

        public event InitializeLayoutEventHandler InitializeLayout;

        /// <summary>
        /// Raised, cancellable, when a cell whose column's CellClickAction is Edit is clicked.
        /// </summary>
        public event CancelEventHandler BeforeEnterEditMode;

        public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();
        public bool SyncWithCurrencyManager { get; set; }
        public UpdateMode UpdateMode { get; set; }

        private List<UltraGridColumn> BandColumns
        {
            // Only the first band is read, so the stub shows a flat list, whereas Infragistics
            // also shows rows of child bands beneath their parent rows.
            get { return DisplayLayout.Bands[0].Columns.ToList(); }
        }

        public UltraGridCell ActiveCell
        {
            get { return CurrentCell == null ? null : new UltraGridCell { Column = BandColumns[CurrentCell.ColumnIndex], Value = CurrentCell.Value }; }
        }

        public UltraGridRow ActiveRow
        {
            get
            {
                if (CurrentRow == null)
                    return null;
                var row = new UltraGridRow();
                foreach (DataGridViewCell cell in CurrentRow.Cells)
                    row.Cells.Add(new UltraGridCell { Column = BandColumns[cell.ColumnIndex], Value = cell.Value });
                return row;
            }
        }

        /// <summary>
        /// Shows the table's rows in the band's columns, after InitializeLayout has set their
        /// captions. The rows follow the table's changes from any thread.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns)
        {
            if (table != null)
            {
                table.RowChanged -= TableChanged;
                table.RowDeleted -= TableChanged;
                table.TableCleared -= TableCleared;
            }
            // The stub ignores dataMember and hideNewColumns, and dataSource must itself be a
            // DataTable or this cast throws; Infragistics also accepts a DataSet with dataMember
            // naming the table.
            table = (DataTable)dataSource;

            if (InitializeLayout != null)
                InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));

            Columns.Clear();
            foreach (UltraGridColumn column in BandColumns)
            {
                column.Grid = this;
                Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = column.Key,
                    HeaderText = column.Header.Caption ?? column.Key,
                    Visible = !column.Hidden,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = Math.Max(column.RowLayoutColumnInfo.PreferredCellSize.Width, 100),
                });
            }
            if (DisplayLayout.AutoFitStyle == AutoFitStyle.ExtendLastColumn)
                Columns.Cast<DataGridViewColumn>().Last(c => c.Visible).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            if (DisplayLayout.Appearance != null)
                BackgroundColor = DisplayLayout.Appearance.BackColor;

            table.RowChanged += TableChanged;
            table.RowDeleted += TableChanged;
            table.TableCleared += TableCleared;
            ShowRows();
        }

        internal void OnGridThread(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void TableChanged(object sender, DataRowChangeEventArgs e)
        {
            OnGridThread(ShowRows);
        }

        private void TableCleared(object sender, DataTableClearEventArgs e)
        {
            OnGridThread(ShowRows);
        }

        private void ShowRows()
        {
            // Every table change clears and refills all rows, which drops the current cell,
            // whereas Infragistics updates the changed row and keeps the active row.
            Rows.Clear();
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                    Rows.Add(BandColumns.Select(c => table.Columns.Contains(c.Key) ? row[c.Key] : null).ToArray());
            }
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || BandColumns[e.ColumnIndex].CellClickAction != CellClickAction.Edit)
                return;

            CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            var args = new CancelEventArgs();
            if (BeforeEnterEditMode != null)
                BeforeEnterEditMode(this, args);
            // An edit started here stays in the grid's cell and is not written to the bound table,
            // and the next table change redraws over it; Infragistics writes cell edits back to
            // the bound row.
            if (!args.Cancel)
                BeginEdit(true);
        }
    }
}
