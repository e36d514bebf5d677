// Stand-in for GrapeCity.Win.MultiRow (not served): the members the form calls, on a DataGridView.
// Numeric cells edit in a real NumericUpDown; a cell left cancelled keeps the cursor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.MultiRow
{
	public enum GradientDirection { Center }
	public enum GradientStyle { Vertical }
	public enum EditMode { EditOnKeystrokeOrShortcutKey }
	public enum CellKind { Label, Number, Check }

	public class CellStyle
	{
		internal DataGridViewCellStyle Base;
		/// <summary>
		/// Only the first colour is used, as a flat back colour, and direction and style have no
		/// effect, unlike MultiRow, which draws a gradient.
		/// </summary>
		public Color[] GradientColors { set { Base.BackColor = value[0]; } }
		public GradientDirection GradientDirection { get; set; }
		public GradientStyle GradientStyle { get; set; }
	}

	public class Cell
	{
		public string Name, HeaderName, Caption, Format;
		public int Width;
		public CellKind Kind;
		public bool Selectable = true;
		public virtual object Value { get; set; }
	}

	public class Cells : List<Cell>
	{
		public Cell this[string name] { get { return Find(c => c.Name == name || c.HeaderName == name); } }
	}

	public class Section { public Cells Cells = new Cells(); }

	public class Template
	{
		public Section Row = new Section();
		public void Add(string name, string header, string caption, int width, CellKind kind, string format)
		{
			Row.Cells.Add(new Cell { Name = name, HeaderName = header, Caption = caption, Width = width, Kind = kind, Format = format, Selectable = kind != CellKind.Label });
		}
	}

	public class CellPosition
	{
		public int RowIndex; public string CellName;
		public CellPosition(int row, string name) { RowIndex = row; CellName = name; }
	}

	public class CellEventArgs : EventArgs { public int RowIndex; public string CellName; }
	public class CellValidatingEventArgs : CellEventArgs { public object FormattedValue; public bool Cancel; }

	public abstract class Action { public abstract void Execute(GcMultiRow grid); }
	class MoveAction : Action
	{
		int mintRows;
		public MoveAction(int rows) { mintRows = rows; }
		public override void Execute(GcMultiRow grid)
		{
			// DataGridView refuses a move from inside its own cell events: the move waits for them
			grid.BeginInvoke((MethodInvoker)delegate { grid.MoveCell(mintRows); });
		}
	}
	public static class SelectionActions
	{
		public static readonly Action MoveToNextCell = new MoveAction(0), MoveToPreviousRow = new MoveAction(-1);
	}

	public class ShortcutKeyManager
	{
		internal Dictionary<Keys, Action> Keys = new Dictionary<Keys, Action>();
		public void Register(Action action, Keys key) { Keys[key] = action; }
	}

	public class GcMultiRow : DataGridView
	{
		Template mTemplate;
		public ShortcutKeyManager ShortcutKeyManager = new ShortcutKeyManager();
		public new event EventHandler<CellEventArgs> CellEnter, CellLeave;
		public new event EventHandler<CellValidatingEventArgs> CellValidating;

		public GcMultiRow()
		{
			RowHeadersVisible = false;
			AllowUserToResizeRows = false;
			SelectionMode = DataGridViewSelectionMode.CellSelect;
			MultiSelect = false;
		}
		public new CellStyle AlternatingRowsDefaultCellStyle { get { return new CellStyle { Base = base.AlternatingRowsDefaultCellStyle }; } }
		/// <summary>
		/// The value given is ignored and editing always starts on entering a cell, whereas
		/// MultiRow uses the mode that is set.
		/// </summary>
		public new EditMode EditMode { set { base.EditMode = DataGridViewEditMode.EditOnEnter; } }
		public List<Section> ColumnHeaders { get { return new List<Section> { new HeaderSection(this) }; } }
		/// <summary>
		/// Returns the template's cell for the current column, so its Value is the template default
		/// rather than the current row's value as in MultiRow.
		/// </summary>
		public new Cell CurrentCell { get { return base.CurrentCell == null ? null : mTemplate.Row.Cells[base.CurrentCell.ColumnIndex]; } }
		public DataGridViewCell this[int row, string name] { get { return Rows[row].Cells[name]; } }
		public CellPosition CurrentCellPosition
		{
			// The move is queued with BeginInvoke, so the cell changes only after the caller's
			// event finishes, not at once as in MultiRow.
			set { BeginInvoke((MethodInvoker)delegate { base.CurrentCell = Rows[value.RowIndex].Cells[value.CellName]; }); }
		}

		public Template Template
		{
			get { return mTemplate; }
			set
			{
				mTemplate = value;
				Columns.Clear();
				foreach (Cell c in value.Row.Cells)
				{
					DataGridViewColumn col = c.Kind == CellKind.Check ? new DataGridViewCheckBoxColumn()
						: c.Kind == CellKind.Number ? new DataGridViewColumn(new NumberCell()) : new DataGridViewTextBoxColumn();
					col.Name = c.Name; col.HeaderText = c.Caption; col.Width = c.Width;
					col.ReadOnly = !c.Selectable;
					col.SortMode = DataGridViewColumnSortMode.NotSortable;
					col.DefaultCellStyle.Format = c.Format;
					if (c.Kind != CellKind.Label) { col.DefaultCellStyle.BackColor = Color.LightYellow; }
					Columns.Add(col);
				}
			}
		}

		class HeaderSection : Section
		{
			public HeaderSection(GcMultiRow grid)
			{
				foreach (Cell c in grid.mTemplate.Row.Cells) { Cells.Add(new HeaderCell(grid.Columns[c.Name]) { Name = c.HeaderName }); }
			}
		}
		class HeaderCell : Cell
		{
			public HeaderCell(DataGridViewColumn col) { mCol = col; }
			DataGridViewColumn mCol;
			public override object Value { get { return mCol.HeaderText; } set { mCol.HeaderText = (string)value; } }
		}

		// 次の選択可能セルへ（mintRows = 0）、又は前の行の同じセルへ（-1）
		internal void MoveCell(int intRows)
		{
			if (base.CurrentCell == null) { return; }
			int intRow = base.CurrentCell.RowIndex, intCol = base.CurrentCell.ColumnIndex;
			if (intRows < 0) { intRow = Math.Max(0, intRow - 1); }
			else
			{
				do
				{
					if (++intCol >= ColumnCount) { intCol = 0; intRow++; }
				} while (intRow < RowCount && !mTemplate.Row.Cells[intCol].Selectable);
				if (intRow >= RowCount) { EndEdit(); return; }
			}
			try { base.CurrentCell = Rows[intRow].Cells[intCol]; } catch (InvalidOperationException) { }
		}

		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
			{
				foreach (Cell c in mTemplate.Row.Cells) { if (c.Value != null) { Rows[i].Cells[c.Name].Value = c.Value; } }
			}
			base.OnRowsAdded(e);
		}
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			// Mono の DataGridView は編集コントロールの無いセル（チェック）へ移っても前の数値の編集コントロールを持ち続け , 行を移れなくなる
			if (EditingControl != null)
			{
				EditingControl.Hide();
				var objProperty = typeof(DataGridView).GetProperty("EditingControlInternal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				if (objProperty != null) { objProperty.SetValue(this, null); }
			}
		}
		// 編集中のセルに値を入れた時は編集コントロールにも映す
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			NumberEdit objEdit = EditingControl as NumberEdit;
			if (objEdit != null && e.RowIndex == CurrentCellAddress.Y && e.ColumnIndex == CurrentCellAddress.X)
			{
				objEdit.Value = Convert.ToDecimal(Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? 0m);
			}
		}
		protected override void OnCellEnter(DataGridViewCellEventArgs e)
		{
			base.OnCellEnter(e);
			if (CellEnter != null) { CellEnter(this, new CellEventArgs { RowIndex = e.RowIndex, CellName = Columns[e.ColumnIndex].Name }); }
		}
		protected override void OnCellLeave(DataGridViewCellEventArgs e)
		{
			base.OnCellLeave(e);
			if (CellLeave != null) { CellLeave(this, new CellEventArgs { RowIndex = e.RowIndex, CellName = Columns[e.ColumnIndex].Name }); }
		}
		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			if (CellValidating == null || e.RowIndex >= RowCount) { return; }
			object objValue = e.FormattedValue;
			NumberEdit objEdit = EditingControl as NumberEdit;
			if (objEdit != null) { objValue = objEdit.Value; }
			else if (mTemplate.Row.Cells[e.ColumnIndex].Kind == CellKind.Number) { objValue = Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? 0m; }
			CellValidatingEventArgs a = new CellValidatingEventArgs { RowIndex = e.RowIndex, CellName = Columns[e.ColumnIndex].Name, FormattedValue = objValue };
			CellValidating(this, a);
			e.Cancel = a.Cancel;
		}
		// 登録したキーはその動作へ（編集中は ProcessDialogKey , セル上は ProcessDataGridViewKey に来る）
		bool fncShortcut(Keys keyData)
		{
			Action objAction;
			if (!ShortcutKeyManager.Keys.TryGetValue(keyData, out objAction)) { return false; }
			objAction.Execute(this);
			return true;
		}
		protected override bool ProcessDialogKey(Keys keyData) { return fncShortcut(keyData) || base.ProcessDialogKey(keyData); }
		protected override bool ProcessDataGridViewKey(KeyEventArgs e) { return fncShortcut(e.KeyData) || base.ProcessDataGridViewKey(e); }
	}

	class NumberCell : DataGridViewCell
	{
		public override Type EditType { get { return typeof(NumberEdit); } }
		public override Type ValueType { get { return typeof(decimal); } }
		public override Type FormattedValueType { get { return typeof(string); } }
		protected override void Paint(Graphics g, Rectangle clip, Rectangle bounds, int row, DataGridViewElementStates state, object value, object formattedValue,
			string error, DataGridViewCellStyle style, DataGridViewAdvancedBorderStyle border, DataGridViewPaintParts parts)
		{
			base.Paint(g, clip, bounds, row, state, value, formattedValue, error, style, border, parts & ~DataGridViewPaintParts.ContentForeground);
			TextRenderer.DrawText(g, "" + formattedValue, style.Font, bounds, (state & DataGridViewElementStates.Selected) != 0 ? style.SelectionForeColor : style.ForeColor,
				TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
		}
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle style)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, style);
			NumberEdit objEdit = (NumberEdit)DataGridView.EditingControl;
			objEdit.Value = Value == null || Value == DBNull.Value ? 0m : Convert.ToDecimal(Value);
		}
	}

	class NumberEdit : NumericUpDown, IDataGridViewEditingControl
	{
		public NumberEdit()
		{
			Maximum = 9999999999999m; Minimum = -9999999999999m;
			foreach (Control c in Controls) { c.MouseDown += (s, e) => { if (e.Clicks == 2) { OnDoubleClick(e); } }; }
		}
		public DataGridView EditingControlDataGridView { get; set; }
		public object EditingControlFormattedValue { get { return Value.ToString(); } set { } }
		public int EditingControlRowIndex { get; set; }
		public bool EditingControlValueChanged { get; set; }
		public Cursor EditingPanelCursor { get { return Cursor; } }
		public bool RepositionEditingControlOnValueChange { get { return false; } }
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			return key != Keys.Enter && key != Keys.Tab && key != Keys.Escape;
		}
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Value.ToString(); }
		public void PrepareEditingControlForEdit(bool selectAll) { Select(0, Text.Length); }
		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			EditingControlValueChanged = true;
			if (EditingControlDataGridView != null) { EditingControlDataGridView.NotifyCurrentCellDirty(true); }
		}
	}
}
