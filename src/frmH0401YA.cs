/*
 * Runs the entry screen for transfer slips, built entirely in code: header panel, function-key
 * panel, labelled key boxes, print check box, MultiRow line grid and total labels. Leaving the
 * shipping-store box with a known store enables F6 to F9, and F6, F7 and F8 start new, change and
 * delete. In change and delete, Enter in the slip-number box reads the slip from gobjIDOTZ. F12
 * checks the lines, writes them through gobjIDOTZ, prints them if asked and resets the screen.
 * Shared state sits in modH0401YA: the mode, screen-definition items, and gudtMeisai, where grid
 * row r uses element r + 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.MultiRow;
using Microsoft.VisualBasic.CompilerServices;

namespace H0401YA
{
	public partial class frmH0401YA : Form
	{
		private const string C_FILE_MyXML = "H0401YA.xml";
		/// <summary>
		/// Function-button numbers. Numbers above 12 are reached with Shift, so F担当 13 is Shift+F1,
		/// F印刷ｸﾘｱ 15 is Shift+F3 and F設定 17 is Shift+F5.
		/// </summary>
		private const int F検索 = 11, F実行 = 12, F担当 = 13, F印刷ｸﾘｱ = 15, F設定 = 17;
		private XmlData mXml画面定義;
		/// <summary>
		/// Indexed by KeyCtrl values. The check-box slot has a control but no label, because
		/// subText is never called for it.
		/// </summary>
		private Control[] mctrlKey = new Control[10];
		private Label[] mlblKey = new Label[10];
		private bool[] mblnFKeyUse = new bool[25];
		/// <summary>
		/// mblnFlgMrsNG blocks sub実行 while set and is cleared by subClear_Meisai. mblnChk_Cancel is
		/// held true while rows are rebuilt in bulk.
		/// </summary>
		private bool mblnFlgMrsNG, mblnChk_Cancel;
		private string mstrNextFocus = "";

		public cntFkeyPanel.cntHeadPanel CntHP = new cntFkeyPanel.cntHeadPanel { Dock = DockStyle.Top, Height = 34 };
		public cntFkeyPanel.cntFkeyPanel CntFP = new cntFkeyPanel.cntFkeyPanel { Dock = DockStyle.Bottom, Height = 112 };
		public Label lblPrnTitle = new Label { Text = "プリンタ:", Left = 700, Top = 44, Width = 70 }, lblPrinter = new Label { Left = 770, Top = 44, Width = 200 };
		public Label lbl処理区分 = new Label { Left = 10, Top = 42, Width = 90, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
		public CheckBox chkPrint = new CheckBox { Left = 560, Top = 42, Width = 120, TabIndex = 2 };
		public NnsTextBox.NnsTextBox txtOutTenpo, txtInTenpo, txtTanto, txtBiko, txtSDate, txtDDate, txtDenp;
		public GcMultiRow mrsMeisai = new GcMultiRow { Left = 10, Top = 168, Width = 1080, Height = 420, TabIndex = 10 };
		public Label lblKOSU, lblTKosu, lblDKEI, lblTDkei, lblUKEI, lblTUkei;

		public frmH0401YA()
		{
			SuspendLayout();
			ClientSize = new Size(1100, 740);
			Font = new Font(Font.FontFamily, 10);
			txtOutTenpo = subText((int)modH0401YA.KeyCtrl.出荷店舗, 10, 76, 60);
			txtInTenpo = subText((int)modH0401YA.KeyCtrl.入荷店舗, 250, 76, 60);
			txtTanto = subText((int)modH0401YA.KeyCtrl.担当者, 490, 76, 60);
			txtBiko = subText((int)modH0401YA.KeyCtrl.備考, 10, 106, 560);
			txtSDate = subText((int)modH0401YA.KeyCtrl.処理日付, 10, 136, 90);
			txtDDate = subText((int)modH0401YA.KeyCtrl.伝票日付, 250, 136, 90);
			txtDenp = subText((int)modH0401YA.KeyCtrl.伝票番号, 490, 136, 90);
			// The check box shares the key array, so the focus-message and tab-stop loops over
			// 伝票印刷 to 伝票番号 include it.
			mctrlKey[(int)modH0401YA.KeyCtrl.伝票印刷] = chkPrint;
			lblKOSU = subLabel("数量計", 500);
			lblTKosu = subLabel("", 570);
			lblUKEI = subLabel("上代計", 680);
			lblTUkei = subLabel("", 750);
			lblDKEI = subLabel("下代計", 860);
			lblTDkei = subLabel("", 930);

			Template objTemplate = new Template();
			objTemplate.Add("JAN", "ColumnHeaderCell1", "JANｺｰﾄﾞ", 115, CellKind.Number, "0");
			objTemplate.Add("NM_JAN", "ColumnHeaderCell2", "商品名", 150, CellKind.Label, null);
			objTemplate.Add("SIIRE_NM", "ColumnHeaderCell3", "仕入先", 80, CellKind.Label, null);
			objTemplate.Add("HINBAN_CD", "ColumnHeaderCell4", "品番", 70, CellKind.Label, null);
			objTemplate.Add("ITEM", "ColumnHeaderCell5", "部門", 60, CellKind.Label, null);
			objTemplate.Add("KISETU", "ColumnHeaderCell6", "季節", 45, CellKind.Label, null);
			objTemplate.Add("SIZE_A", "ColumnHeaderCell7", "ｻｲｽﾞ", 50, CellKind.Label, null);
			objTemplate.Add("COLOR", "ColumnHeaderCell8", "ｶﾗｰ", 65, CellKind.Label, null);
			objTemplate.Add("KOSU", "ColumnHeaderCell9", "数量", 55, CellKind.Number, "#,##0");
			objTemplate.Add("DKIN", "ColumnHeaderCell14", "下代", 65, CellKind.Number, "#,##0");
			objTemplate.Add("DKEI", "ColumnHeaderCell15", "下代計", 75, CellKind.Label, "#,##0");
			objTemplate.Add("UKIN", "ColumnHeaderCell10", "上代", 65, CellKind.Number, "#,##0");
			objTemplate.Add("UKEI", "ColumnHeaderCell11", "上代計", 75, CellKind.Label, "#,##0");
			objTemplate.Add("ZAIKO", "ColumnHeaderCell12", "在庫", 70, CellKind.Label, null);
			objTemplate.Add("chkDelete", "ColumnHeaderCell13", "削除", 40, CellKind.Check, null);
			mrsMeisai.Template = objTemplate;

			Controls.AddRange(new Control[] { CntHP, CntFP, lblPrnTitle, lblPrinter, lbl処理区分, chkPrint, mrsMeisai });
			ResumeLayout();
			Load += frmH0401YA_Load;
			KeyDown += frmH0401YA_KeyDown;
			CntFP.mcntFP_Click += subFkey;
			txtOutTenpo.Validated += (s, e) => subCheck_Tenpo();
			// Every slot from 伝票印刷 to 伝票番号 must already hold a control here, because a handler is
			// attached to each.
			for (int intI = (int)modH0401YA.KeyCtrl.伝票印刷; intI <= (int)modH0401YA.KeyCtrl.伝票番号; intI++)
			{
				// A per-pass copy is captured, so each Enter handler shows its own item's strMemo1
				// and not the value left after the loop.
				int intKey = intI;
				mctrlKey[intI].Enter += (s, e) => { CntFP.mcntFPstrMsg = modH0401YA.gudt項目Data[intKey].strMemo1; CntFP.cntsubFP_Disp(5); };
			}
			mrsMeisai.CellEnter += mrsMeisai_CellEnter;
			mrsMeisai.CellLeave += mrsMeisai_CellLeave;
			mrsMeisai.CellValidating += mrsMeisai_CellValidating;
			// The grid can reuse one editing control and raise this event many times. Removing
			// each handler before adding it keeps exactly one subscription.
			mrsMeisai.EditingControlShowing += (s, e) =>
			{
				e.Control.KeyDown -= EditingControl_KeyDown;
				e.Control.KeyDown += EditingControl_KeyDown;
				e.Control.DoubleClick -= EditingControl_DoubleClick;
				e.Control.DoubleClick += EditingControl_DoubleClick;
			};
		}

		private NnsTextBox.NnsTextBox subText(int intIndex, int intLeft, int intTop, int intWidth)
		{
			// The label sits 3 pixels lower to line up with the text, and the box starts 85 pixels
			// to the right of it.
			mlblKey[intIndex] = new Label { Left = intLeft, Top = intTop + 3, Width = 80 };
			mctrlKey[intIndex] = new NnsTextBox.NnsTextBox { Left = intLeft + 85, Top = intTop, Width = intWidth, TabIndex = intIndex };
			Controls.Add(mlblKey[intIndex]);
			Controls.Add(mctrlKey[intIndex]);
			return (NnsTextBox.NnsTextBox)mctrlKey[intIndex];
		}
		private Label subLabel(string strText, int intLeft)
		{
			// An empty text makes a bordered value box for a total; any other text makes a plain
			// caption.
			Label lbl = new Label { Text = strText, Left = intLeft, Top = 596, Width = 68, TextAlign = ContentAlignment.MiddleRight, BorderStyle = strText == "" ? BorderStyle.Fixed3D : BorderStyle.None };
			Controls.Add(lbl);
			return lbl;
		}

		private void frmH0401YA_Load(object sender, EventArgs e)
		{
			subXml_画面定義_Read();
			subInit_HeadPanel();
			subInit_FuncPanel(ref mblnFKeyUse);
			subSet_MrsPropaty();
			CntFP.cntsubFP_Disp(0);
			// Both dates start as today in yyyyMMdd form, the same integer form the slip table
			// stores.
			txtSDate.Text = txtDDate.Text = DateTime.Today.ToString("yyyyMMdd");
			txtTanto.Text = modH0401YA.glngIni担当者.ToString();
			// The grid stays disabled and the mode stays 0 until a mode key is pressed.
			mrsMeisai.Enabled = false;
			modH0401YA.genmMode = 0;
		}
		//******************************************************************
		//機　能：画面定義を各項目に当てる（名称 , タブストップ , フォーカス , プリンタ）
		//******************************************************************
		private void sub画面項目セット処理()
		{
			// Element 1 of the screen-definition items supplies the printer name shown.
			lblPrinter.Text = modH0401YA.gudt項目Data[1].strName;
			chkPrint.Text = modH0401YA.gudt項目Data[(int)modH0401YA.KeyCtrl.伝票印刷].strName;
			for (int intI = (int)modH0401YA.KeyCtrl.伝票印刷; intI <= (int)modH0401YA.KeyCtrl.伝票番号; intI++)
			{
				// The check-box slot has no label, so only its tab stop and focus are set.
				if (mlblKey[intI] != null)
				{
					mlblKey[intI].Text = modH0401YA.gudt項目Data[intI].strName;
				}
				mctrlKey[intI].TabStop = modH0401YA.gudt項目Data[intI].intTabStop == 1;
				if (modH0401YA.gudt項目Data[intI].intFocus == 1)
				{
					// If more than one item has intFocus 1, the last one in the range wins.
					ActiveControl = mctrlKey[intI];
				}
			}
		}
		//******************************************************************
		//機　能：キー操作（F1～F12 , Shift で 13～24 , Enter で次の項目へ）
		//******************************************************************
		private void frmH0401YA_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F12)
			{
				// Maps a key to a button number. For example, Shift+F3 gives F3 - F1 + 1 = 3, plus
				// 12 = 15, which is F印刷ｸﾘｱ.
				subFkey(e.KeyCode - Keys.F1 + 1 + (e.Shift ? 12 : 0));
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Enter && Array.IndexOf(mctrlKey, ActiveControl) > 0)
			{
				// In change and delete (modes above 新規), Enter on the slip number reads the slip
				// instead of moving on.
				if (ActiveControl == txtDenp && modH0401YA.genmMode > modH0401YA.処理Mode.新規)
				{
					sub伝票読込();
				}
				else
				{
					SelectNextControl(ActiveControl, true, true, false, true);
				}
				e.SuppressKeyPress = true;
			}
		}
		//******************************************************************
		//機　能：ファンクションボタン（キー又はクリック）の処理
		//引　数：intF = ボタン番号 1～24
		//******************************************************************
		private void subFkey(int intF)
		{
			// A key press runs the same check as a click, so a disabled button's function can't be
			// reached from the keyboard.
			if (!CntFP.mcntFPintF_FUNC[intF])
			{
				return;
			}
			switch (intF)
			{
				case 1:
					Close();
					break;
				case 3:
					sub中止();
					break;
				case 6:
				case 7:
				case 8:
					// F6, F7 and F8 become modes 1, 2 and 3. The mode is later passed as an
					// integer to FncIdotz_Update, where 1 is new, 2 change and 3 delete.
					subMode((modH0401YA.処理Mode)(intF - 5));
					break;
				case 9:
					subPrint(fncMakePrintSQL(modH0401YA.gintKUBN));
					break;
				case F検索:
					// F11 reuses the editing control's double-click handler, and only while a cell
					// is being edited.
					if (mrsMeisai.CurrentCell != null && mrsMeisai.EditingControl != null)
					{
						EditingControl_DoubleClick(mrsMeisai.EditingControl, EventArgs.Empty);
					}
					break;
				case F実行:
					sub実行();
					break;
				case F担当:
					txtTanto.Focus();
					break;
				case F印刷ｸﾘｱ:
					if (MessageBox.Show("印刷待ちの伝票を印刷済にします。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						fncUpdatePrintFlg(modH0401YA.gintKUBN);
						subPrintEnd();
					}
					break;
				case F設定:
					subXml_画面定義_Read();
					break;
			}
		}
		//機　能：印刷し , 印刷した時は印刷済にする
		private void subPrint(string strSQL)
		{
			// The slips are marked printed only when printing reports success; subPrintEnd runs
			// either way to reset the cursor, bar and message.
			if (fncPrint(strSQL))
			{
				fncUpdatePrintFlg(modH0401YA.gintKUBN);
			}
			subPrintEnd();
		}
		private void subPrintEnd()
		{
			Cursor = Cursors.Default;
			CntFP.mcntFPintPbar[1] = 0;
			CntFP.cntsubFP_Disp(6);
			CntFP.mcntFPstrMsg = "";
			CntFP.cntsubFP_Disp(5);
		}
		//******************************************************************
		//機　能：出荷店舗が有れば 新規・変更・削除・印刷 を使えるようにする
		//******************************************************************
		private void subCheck_Tenpo()
		{
			// The store counts as known unless the name lookup returns the 未登録 text.
			bool blnOK = modMyMF_IndexGet.fncGetNM_MyTable(modH0401YA.gdtbTENPO, modMyTool.fncCheck_CInt(txtOutTenpo.Text)) != "未登録";
			for (int intF = 6; intF <= 9; intF++)
			{
				// F6 to F9 are enabled only when no mode is active, so leaving the store box
				// during entry does not turn the mode keys back on.
				CntFP.mcntFPintF_FUNC[intF] = blnOK && modH0401YA.genmMode == 0;
			}
			CntFP.cntsubFP_Disp(0);
			// An empty box just disables the mode keys without a message.
			if (!blnOK && txtOutTenpo.Text != "")
			{
				//出荷店舗へ戻してから知らせる
				BeginInvoke((MethodInvoker)delegate
				{
					txtOutTenpo.Focus();
					CntFP.mcntFPstrMsg = "出荷店舗が登録されていません。";
					CntFP.cntsubFP_Disp(5);
				});
			}
		}
		//******************************************************************
		//機　能：処理区分（新規・変更・削除）を始める
		//******************************************************************
		private void subMode(modH0401YA.処理Mode enmMode)
		{
			Color[] colMode = { modH0401YA.gcolB新規, modH0401YA.gcolF新規, modH0401YA.gcolB変更, modH0401YA.gcolF変更, modH0401YA.gcolB削除, modH0401YA.gcolF削除 };
			modH0401YA.genmMode = enmMode;
			lbl処理区分.Text = enmMode.ToString();
			// colMode holds back and fore colours in pairs by mode, so mode 2 uses elements 2 and
			// 3.
			lbl処理区分.BackColor = colMode[(int)enmMode * 2 - 2];
			lbl処理区分.ForeColor = colMode[(int)enmMode * 2 - 1];
			subSetFkey(true);
			// A new slip starts with one empty row; change and delete start with none until a slip
			// is read.
			subClear_Meisai(enmMode == modH0401YA.処理Mode.新規 ? 1 : 0);
			// The shipping store stays locked while a mode is active; sub中止 unlocks it.
			txtOutTenpo.ReadOnly = true;
			txtDenp.ReadOnly = false;
			if (enmMode == modH0401YA.処理Mode.新規)
			{
				for (int intI = (int)modH0401YA.KeyCtrl.伝票印刷; intI <= (int)modH0401YA.KeyCtrl.伝票番号; intI++)
				{
					string strNewSet = modH0401YA.gudt項目Data[intI].strNewSet;
					if (intI == (int)modH0401YA.KeyCtrl.伝票印刷)
					{
						// The print item's strNewSet of "1" checks the box. Other items take a
						// non-empty strNewSet as their default text and keep their current text
						// when it is empty.
						chkPrint.Checked = strNewSet == "1";
					}
					else if (strNewSet != "")
					{
						mctrlKey[intI].Text = strNewSet;
					}
				}
				mrsMeisai.Enabled = true;
				txtInTenpo.Focus();
			}
			else
			{
				// Change and delete clear the slip number and wait there, so that Enter reads the
				// slip.
				txtDenp.Text = "";
				txtDenp.Focus();
			}
		}
		//機　能：入力中（blnInput）と初期の状態でファンクションボタンを切り替える
		private void subSetFkey(bool blnInput)
		{
			// Cancel (3), search and run are enabled only while entering; F6 to F9 are enabled
			// only outside entry.
			foreach (int intF in new[] { 3, F検索, F実行 })
			{
				CntFP.mcntFPintF_FUNC[intF] = blnInput;
			}
			for (int intF = 6; intF <= 9; intF++)
			{
				CntFP.mcntFPintF_FUNC[intF] = !blnInput;
			}
			CntFP.cntsubFP_Disp(0);
		}
		//機　能：明細を intRows 行の空にする
		private void subClear_Meisai(int intRows)
		{
			mblnChk_Cancel = true;
			// Setting the count to 0 first drops every existing row, so the rows that follow all
			// start empty.
			mrsMeisai.RowCount = 0;
			mrsMeisai.RowCount = intRows;
			// Fresh arrays replace any lines kept from before; grid row r uses element r + 1, so
			// element 0 is never used.
			modH0401YA.gudtMeisai = new clsIDOT.ClsIDOT.Data_M[modH0401YA.gintMAX伝票行 + 2];
			modH0401YA.gudtIniValue = new modH0401YA.IniValue[modH0401YA.gintMAX伝票行 + 2];
			mblnFlgMrsNG = false;
			mstrNextFocus = "";
			subTotal_Mrs();
			mblnChk_Cancel = false;
		}
		//******************************************************************
		//機　能：中止（伝票を捨てて初期の状態へ）
		//******************************************************************
		private void sub中止()
		{
			subClear_Meisai(0);
			modH0401YA.genmMode = 0;
			lbl処理区分.Text = "";
			// The mode label goes back to the form's own colour.
			lbl処理区分.BackColor = BackColor;
			mrsMeisai.Enabled = false;
			mrsMeisai.ReadOnly = false;
			txtOutTenpo.ReadOnly = false;
			txtDenp.ReadOnly = false;
			subSetFkey(false);
			txtOutTenpo.Focus();
		}
		//******************************************************************
		//機　能：変更・削除する伝票（出荷店舗 , 伝票番号）を読む
		//******************************************************************
		private void sub伝票読込()
		{
			System.Data.DataTable dtb = new System.Data.DataTable();
			// The key is taken from the screen first, because FncIdotz_Select reads KUBN, TENPO
			// and DENP from gobjIDOTZ.
			subSetKey();
			if (modH0401YA.gobjIDOTZ.FncIdotz_Select(ref dtb) == 0)
			{
				MessageBox.Show("該当する伝票がありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Header fields come from the first line, since every line of a slip is written with
			// the same header values.
			System.Data.DataRow dtrH = dtb.Rows[0];
			txtInTenpo.Text = dtrH["ATEN"].ToString();
			txtTanto.Text = dtrH["TANTO"].ToString();
			txtBiko.Text = dtrH["MEMO"].ToString();
			txtSDate.Text = dtrH["S_DATE"].ToString();
			txtDDate.Text = dtrH["DDATE"].ToString();
			bool bln変更 = modH0401YA.genmMode == modH0401YA.処理Mode.変更;
			// A change gets one blank row for a new line unless the slip is already at the line
			// limit; for example, 3 lines give 4 rows. Delete gets exactly the read lines.
			subClear_Meisai(dtb.Rows.Count + (bln変更 && dtb.Rows.Count < modH0401YA.gintMAX伝票行 ? 1 : 0));
			// Taken after subClear_Meisai, because that call replaces the array.
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;
			mblnChk_Cancel = true;
			for (int intR = 0; intR < dtb.Rows.Count; intR++)
			{
				System.Data.DataRow dtr = dtb.Rows[intR];
				udtMeisai[intR + 1].decKOSU = Conversions.ToDecimal(dtr["KOSU"]);
				// An empty return from fncCell_JAN is taken to mean the product was found, and the
				// prices then go through the cell helpers.
				if (fncCell_JAN(intR, Conversions.ToLong(dtr["JAN"])) == "")
				{
					subCell_DKIN(intR, Conversions.ToDecimal(dtr["DKIN"]));
					subCell_UKIN(intR, Conversions.ToDecimal(dtr["UKIN"]));
				}
				else
				{
					//商品が無くなった行（JAN を入れ直すまで登録できない）
					udtMeisai[intR + 1].lngJAN = Conversions.ToLong(dtr["JAN"]);
					udtMeisai[intR + 1].decDKIN = Conversions.ToDecimal(dtr["DKIN"]);
					udtMeisai[intR + 1].decUKIN = Conversions.ToDecimal(dtr["UKIN"]);
					// intERR marks the line; sub実行 refuses to save new or changed slips while such
					// a line is kept.
					udtMeisai[intR + 1].intERR = 1;
				}
				udtMeisai[intR + 1].intGYO = Conversions.ToInteger(dtr["GYO"]);
				// The *_Old fields keep the line's values as read.
				udtMeisai[intR + 1].lngJan_Old = Conversions.ToLong(dtr["JAN"]);
				udtMeisai[intR + 1].decZKOSU_Old = Conversions.ToDecimal(dtr["KOSU"]);
				udtMeisai[intR + 1].decZDKEI_Old = Conversions.ToDecimal(dtr["DKEI"]);
				udtMeisai[intR + 1].decZUKEI_Old = Conversions.ToDecimal(dtr["UKEI"]);
				subDisp_MeisaiArray(intR);
				if (udtMeisai[intR + 1].intERR != 0)
				{
					ChangeRowColor(intR, Color.Orange);
				}
			}
			subTotal_Mrs();
			mblnChk_Cancel = false;
			txtDenp.ReadOnly = true;
			// Delete shows the lines read-only; only change allows editing.
			mrsMeisai.ReadOnly = !bln変更;
			mrsMeisai.Enabled = true;
			mrsMeisai.Focus();
		}
		//機　能：画面の見出しを伝票のキーにする
		private void subSetKey()
		{
			clsIDOT.ClsIDOT objIDOTZ = modH0401YA.gobjIDOTZ;
			objIDOTZ.mintKaisya = modH0401YA.gintIni会社;
			objIDOTZ.mstrPGMID = modH0401YA.gstrPGMID;
			objIDOTZ.mudtKey = new clsIDOT.ClsIDOT.Key { intS_DATE = modMyTool.fncCheck_CInt(txtSDate.Text), intTENPO = modMyTool.fncCheck_CInt(txtOutTenpo.Text),
				intDDATE = modMyTool.fncCheck_CInt(txtDDate.Text), intDENP = modMyTool.fncCheck_CInt(txtDenp.Text) };
			objIDOTZ.mudtH = new clsIDOT.ClsIDOT.Data_H { intKUBN = modH0401YA.gintKUBN, intTNMTNO = modH0401YA.gintIni端末, intATEN = modMyTool.fncCheck_CInt(txtInTenpo.Text),
				lngTANTO = modMyTool.fncCheck_CLng(txtTanto.Text), strMEMO = txtBiko.Text };
		}
		//******************************************************************
		//機　能：実行（新規・変更は伝票を書き , 削除は伝票を消す）
		//******************************************************************
		private void sub実行()
		{
			List<clsIDOT.ClsIDOT.Data_M> lstMeisai = new List<clsIDOT.ClsIDOT.Data_M>();
			string strMsg = "";
			// EndEdit commits the cell being edited, so the arrays read below include it.
			mrsMeisai.EndEdit();
			for (int intR = 0; intR < mrsMeisai.RowCount; intR++)
			{
				// Lines without a JAN or with the delete box checked are skipped. true.Equals also
				// handles a null Value, such as a box never ticked, without a cast.
				if (modH0401YA.gudtMeisai[intR + 1].lngJAN != 0 && !true.Equals(mrsMeisai[intR, "chkDelete"].Value))
				{
					lstMeisai.Add(modH0401YA.gudtMeisai[intR + 1]);
					if (modH0401YA.gudtMeisai[intR + 1].intERR != 0)
					{
						// Only the last error line's message is kept.
						strMsg = (intR + 1) + "行目の商品が登録されていません。JANコードを入れ直して下さい。";
					}
				}
			}
			// A grid error always blocks saving. Delete needs only a slip that has been read and
			// clears any error-line message. New and change need at least one line.
			if (mblnFlgMrsNG)
			{
				strMsg = "明細に誤りがあります。";
			}
			else if (modH0401YA.genmMode == modH0401YA.処理Mode.削除)
			{
				strMsg = mrsMeisai.RowCount == 0 ? "伝票番号を入力して下さい。" : "";
			}
			else if (lstMeisai.Count == 0)
			{
				strMsg = "登録する明細がありません。";
			}
			if (strMsg != "")
			{
				MessageBox.Show(strMsg, "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (modH0401YA.genmMode == modH0401YA.処理Mode.削除
				&& MessageBox.Show("この伝票を削除します。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			// The key is read from the screen again, so header edits are written. A blank slip
			// number leads FncIdotz_Update to assign one, which is shown afterwards.
			subSetKey();
			if (!modH0401YA.gobjIDOTZ.FncIdotz_Update((int)modH0401YA.genmMode, lstMeisai.ToArray()))
			{
				return;
			}
			txtDenp.Text = modH0401YA.gobjIDOTZ.mudtKey.intDENP.ToString();
			// Printing follows only a successful write and never a delete.
			if (modH0401YA.genmMode != modH0401YA.処理Mode.削除 && chkPrint.Checked)
			{
				subPrint(fncMakeNowSQL(modH0401YA.gintKUBN));
			}
			strMsg = "伝票番号 " + txtDenp.Text + " を" + (modH0401YA.genmMode == modH0401YA.処理Mode.削除 ? "削除" : "登録") + "しました。";
			// The message is set after sub中止, so it stays shown on the reset screen.
			sub中止();
			CntFP.mcntFPstrMsg = strMsg;
			CntFP.cntsubFP_Disp(5);
		}
		//******************************************************************
		//機　能：明細の合計（数量 , 下代 , 上代）を表示する（削除チェックの行を除く）
		//******************************************************************
		private void subTotal_Mrs()
		{
			decimal[] decTotal = new decimal[3];
			// The second limit keeps the index inside gudtMeisai if the grid has more rows than
			// the array.
			for (int intR = 0; intR < mrsMeisai.RowCount && intR + 1 < modH0401YA.gudtMeisai.Length; intR++)
			{
				if (!true.Equals(mrsMeisai[intR, "chkDelete"].Value))
				{
					decTotal[0] += modH0401YA.gudtMeisai[intR + 1].decKOSU;
					decTotal[1] += modH0401YA.gudtMeisai[intR + 1].decDKEI;
					decTotal[2] += modH0401YA.gudtMeisai[intR + 1].decUKEI;
				}
			}
			lblTKosu.Text = decTotal[0].ToString("#,##0");
			lblTDkei.Text = decTotal[1].ToString("#,##0");
			lblTUkei.Text = decTotal[2].ToString("#,##0");
		}
		//機　能：行の背景色を変える
		private void ChangeRowColor(int intMRow, Color colBack)
		{
			foreach (DataGridViewCell objCell in mrsMeisai.Rows[intMRow].Cells)
			{
				objCell.Style.BackColor = colBack;
			}
		}
		//機　能：行の文字色（数量がマイナスの行は赤）
		private void SetForeColor(int intMRow)
		{
			// Rows with a negative quantity are shown in red.
			mrsMeisai.Rows[intMRow].DefaultCellStyle.ForeColor = modH0401YA.gudtMeisai[intMRow + 1].decKOSU < 0 ? Color.Red : Color.Black;
		}
	}
}
