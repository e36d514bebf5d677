/*
 * Shows a modal product search. The caller sets the company, store and name-type fields before
 * showing it. On show, the list is cleared and is searched at once if mbln初期表示 is set. A search
 * reads SYOHN rows for that company and for the given store or store 0 whose name, HINBAN or CD
 * contains the typed text, and lists one row per code. When the dialog closes with OK and a row
 * selected, mblnOutFlag is set and mlngOutCD gets that code, for the caller to read after
 * ShowDialog returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using H0401YA;
using Oracle.ManagedDataAccess.Client;

namespace FrmMT2_SYOHN_GET
{
	//******************************************************************
	//機　能：商品検索（検索文字で商品名・品番・コードを探し , 選んだ商品のコードを返す）
	//******************************************************************
	public class mFrmMT2_SYOHN_GET : Form
	{
		public int mintInKaisya, mintInTenpo;
		public bool mblnInColorNameType, mblnInSizeNameType, mbln初期表示, mblnOutFlag;
		public long mlngOutCD;
		public TextBox txtKey = new TextBox { Left = 8, Top = 10, Width = 300 };
		public ListView lvwSyohn = new ListView { Left = 8, Top = 42, Width = 660, Height = 300, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
		/// <summary>
		/// Because the button carries DialogResult.OK, clicking it closes the modal dialog, which
		/// runs OnFormClosing to pick up the selection.
		/// </summary>
		public Button btnOK = new Button { Text = "OK", Left = 480, Top = 350, Width = 90, Height = 30, DialogResult = DialogResult.OK };
		Button btnCancel = new Button { Text = "キャンセル", Left = 578, Top = 350, Width = 90, Height = 30, DialogResult = DialogResult.Cancel };
		OracleConnection mcn;

		public mFrmMT2_SYOHN_GET(OracleConnection cn)
		{
			mcn = cn;
			Text = "商品検索";
			Font = new System.Drawing.Font(Font.FontFamily, 9);
			ClientSize = new System.Drawing.Size(676, 388);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// Each entry is a "caption,width" pair split at the comma, such as "商品名,200" giving a
			// 200-pixel column.
			foreach (string strCol in new[] { "コード,110", "商品名,200", "品番,90", "ｶﾗｰ,80", "ｻｲｽﾞ,70", "上代,80" })
			{
				lvwSyohn.Columns.Add(strCol.Split(',')[0], int.Parse(strCol.Split(',')[1]));
			}
			Controls.AddRange(new Control[] { txtKey, new Button { Text = "検索", Left = 316, Top = 6, Height = 30 }, lvwSyohn, btnOK, btnCancel });
			// Controls[1] is the search button because of its place in the AddRange above;
			// changing that order would attach this handler to another control.
			Controls[1].Click += (s, e) => subSearch();
			txtKey.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { subSearch(); e.SuppressKeyPress = true; } };
			// Setting DialogResult on a modal form closes it, so a double-click or Enter on the
			// list returns the selected row the same way as OK.
			lvwSyohn.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
			lvwSyohn.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { DialogResult = DialogResult.OK; } };
			CancelButton = btnCancel;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Reset on every show, so a dialog object that is shown again does not report the
			// result of the previous time.
			mblnOutFlag = false;
			lvwSyohn.Items.Clear();
			if (mbln初期表示)
			{
				subSearch();
			}
			txtKey.Focus();
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// OK with nothing selected reports no result; Cancel or closing the window also leaves
			// mblnOutFlag false.
			mblnOutFlag = DialogResult == DialogResult.OK && lvwSyohn.SelectedItems.Count > 0;
			if (mblnOutFlag)
			{
				// Tag holds the boxed long code that subSearch stored, so the unboxing cast must
				// stay long.
				mlngOutCD = (long)lvwSyohn.SelectedItems[0].Tag;
			}
			base.OnFormClosing(e);
		}

		//機　能：検索文字を含む商品を一覧にする（店舗の商品を会社共通より先に）
		public void subSearch()
		{
			DataTable dtb = new DataTable();
			// Ordering by CD and then TENPO descending puts a code's store-specific row just
			// before its store-0 row, when the store number is above 0.
			OracleCommand cmd = new OracleCommand("SELECT * FROM SYOHN WHERE KAISYA = :KAISYA AND TENPO IN (:TENPO, 0)"
				+ " AND (NM LIKE :KEY OR HINBAN LIKE :KEY OR CD LIKE :KEY) ORDER BY CD, TENPO DESC", mcn);
			cmd.Parameters.Add("KAISYA", mintInKaisya);
			cmd.Parameters.Add("TENPO", mintInTenpo);
			// The trimmed text is wrapped in % for a contains-match; an empty box gives "%%",
			// which matches every non-null value.
			cmd.Parameters.Add("KEY", "%" + txtKey.Text.Trim() + "%");
			new OracleDataAdapter(cmd).Fill(dtb);
			lvwSyohn.Items.Clear();
			foreach (DataRow dtr in dtb.Rows)
			{
				long lngCD = Convert.ToInt64(dtr["CD"]);
				// Rows come sorted by code, so duplicate codes are next to each other. Comparing
				// with the last item added keeps only the first row of each code; for example, CD
				// 100 with TENPO 5 is kept and the CD 100 row with TENPO 0 is skipped.
				if (lvwSyohn.Items.Count > 0 && (long)lvwSyohn.Items[lvwSyohn.Items.Count - 1].Tag == lngCD)
				{
					continue;
				}
				// When a name-type flag is set, the text column is shown as stored; otherwise the
				// number column is looked up in the shared colour or size table.
				lvwSyohn.Items.Add(new ListViewItem(new[] { lngCD.ToString(), dtr["NM"].ToString(), dtr["HINBAN"].ToString(),
					mblnInColorNameType ? dtr["COLOR"].ToString() : modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbCOLOR, dtr["COLONO"]),
					mblnInSizeNameType ? dtr["SSIZE"].ToString() : modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbSIZE, dtr["SIZENO"]),
					Convert.ToDecimal(dtr["UKIN"]).ToString("#,##0") }) { Tag = lngCD });
			}
			if (lvwSyohn.Items.Count > 0)
			{
				// Selecting the first row lets Enter or OK return it without a click.
				lvwSyohn.Items[0].Selected = true;
			}
		}
	}
}
