using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Windows.Forms;
using cntFkeyPanel;
using NnsTextBox;

namespace H0401YA
{
	public partial class frmH0401YA : System.Windows.Forms.Form
	{
		private void mrsMeisai_CellEnter(object sender, GrapeCity.Win.MultiRow.CellEventArgs e)
		{
			NumericUpDown objControl;
			string strMsg;
			string strName;

			// RowIndex is 0-based, so with a limit of 10, rows 0 to 9 are allowed.
			if (modH0401YA.gintMAX伝票行 <= e.RowIndex)
			{
				strMsg = "登録は最大 " + modH0401YA.gintMAX伝票行.ToString() + "行までです。  追加出来ません。";
				MessageBox.Show(strMsg, "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				GrapeCity.Win.MultiRow.SelectionActions.MoveToPreviousRow.Execute(mrsMeisai);
				return;
			}

			mblnFlgMrsNG = false;
			objControl = mrsMeisai.EditingControl as NumericUpDown;
			if (objControl != null)
			{
				// This selects all text so typing replaces the value; 100 exceeds any length the
				// box shows.
				objControl.Select(0, 100);
			}
			strName = mrsMeisai.CurrentCell.Name;
			switch (strName)
			{
				case "JAN":
					CntFP.mcntFPstrMsg = "商品コードを入力して下さい。 Homeｷｰ 又は ﾀﾞﾌﾞﾙｸﾘｯｸ で商品検索";
					break;
				case "KOSU":
					if (!string.IsNullOrEmpty(mstrNextFocus))
					{
						// When a code is accepted on the last row a new row is appended, so the
						// edited row becomes RowCount - 2. Focus then jumps to mstrNextFocus on
						// the next row, skipping quantity. A failed move is ignored and focus
						// stays here.
						if (e.RowIndex == mrsMeisai.RowCount - 2)
						{
							try
							{
								mrsMeisai.CurrentCellPosition = new GrapeCity.Win.MultiRow.CellPosition(e.RowIndex + 1, mstrNextFocus);
							}
							catch (Exception)
							{
							}
						}
						// This is cleared either way, so the jump happens at most once per
						// accepted code.
						mstrNextFocus = "";
					}
					CntFP.mcntFPstrMsg = "数量を確認、入力して下さい";
					break;
				case "UKIN":
					CntFP.mcntFPstrMsg = "上代を確認、入力して下さい";
					break;
				case "DKIN":
					CntFP.mcntFPstrMsg = "下代を確認、入力してください";
					break;
				case "chkDelete":
					if (modH0401YA.genmMode == modH0401YA.処理Mode.新規)
					{
						//新規処理（取消）
						CntFP.mcntFPstrMsg = "この行を取り消す（登録しない）場合、チェックして下さい";
					}
					else
					{
						//変更（削除）
						CntFP.mcntFPstrMsg = "この行を削除する場合、チェックして下さい";
					}
					break;
			}
			CntFP.cntsubFP_Disp(5);
		}

		private void EditingControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (mrsMeisai.CurrentRow == null)
			{
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Home:
					//商品照会
					if (mrsMeisai.CurrentCell.Name == "JAN")
					{
						FrmMT2_SYOHN_GET.mFrmMT2_SYOHN_GET Form_商品情報取得 = modH0401YA.gFrmSyohn_Get;

						Form_商品情報取得.mintInKaisya = modH0401YA.gintIni会社;
						Form_商品情報取得.mintInTenpo = modMyTool.fncCheck_CInt(txtOutTenpo.Text);
						//初期商品検索時に出荷店ロックを参照し引数を渡す
						if (modH0401YA.gintSyohnTenpoLock == 1)
						{
							// With the store lock on, the search sees only company-wide products
							// (TENPO 0).
							Form_商品情報取得.mintInTenpo = 0;
						}
						Form_商品情報取得.mblnInColorNameType = modH0401YA.gblnColorNameType;
						Form_商品情報取得.mblnInSizeNameType = modH0401YA.gblnSizeNameType;
						Form_商品情報取得.mbln初期表示 = false;
						Form_商品情報取得.ShowDialog();

						this.Refresh();
						if (Form_商品情報取得.mblnOutFlag)
						{
							((NumericUpDown)sender).Value = Form_商品情報取得.mlngOutCD;
							GrapeCity.Win.MultiRow.SelectionActions.MoveToNextCell.Execute(mrsMeisai);
							e.Handled = true;
						}

						// Only the local reference is dropped; the shared form stays in
						// gFrmSyohn_Get for reuse.
						Form_商品情報取得 = null;
					}
					break;
			}
		}

		//******************************************************************
		//照会（商品）
		//******************************************************************
		private void EditingControl_DoubleClick(object sender, EventArgs e)
		{
			switch (mrsMeisai.CurrentCell.Name)
			{
				case "JAN":
					FrmMT2_SYOHN_GET.mFrmMT2_SYOHN_GET Form_商品情報取得 = modH0401YA.gFrmSyohn_Get;

					Form_商品情報取得.mintInKaisya = modH0401YA.gintIni会社;
					Form_商品情報取得.mintInTenpo = modMyTool.fncCheck_CInt(txtOutTenpo.Text);
					//初期商品検索時に出荷店ロックを参照し引数を渡す
					if (modH0401YA.gintSyohnTenpoLock == 1)
					{
						Form_商品情報取得.mintInTenpo = 0;
					}
					Form_商品情報取得.mblnInColorNameType = modH0401YA.gblnColorNameType;
					Form_商品情報取得.mblnInSizeNameType = modH0401YA.gblnSizeNameType;
					Form_商品情報取得.mbln初期表示 = false;
					Form_商品情報取得.ShowDialog();

					this.Refresh();
					if (Form_商品情報取得.mblnOutFlag)
					{
						((NumericUpDown)sender).Value = Form_商品情報取得.mlngOutCD;
						GrapeCity.Win.MultiRow.SelectionActions.MoveToNextCell.Execute(mrsMeisai);
					}

					Form_商品情報取得 = null;
					break;
			}
		}

		private void mrsMeisai_CellLeave(object sender, GrapeCity.Win.MultiRow.CellEventArgs e)
		{
		}

		private void mrsMeisai_CellValidating(object sender, GrapeCity.Win.MultiRow.CellValidatingEventArgs e)
		{
			int intMRow = mrsMeisai.CurrentRow.Index;

			//***************************************************************
			//検証処理
			//***************************************************************
			if (fncCheckSet_MrsValue(sender, e))
			{
				subDisp_MeisaiArray(intMRow);
				subTotal_Mrs();
			}
			else if (!mblnChk_Cancel)
			{
				e.Cancel = true;
				mblnFlgMrsNG = true;
			}
		}

		private bool fncCheckSet_MrsValue(object sender, GrapeCity.Win.MultiRow.CellValidatingEventArgs e)
		{
			int intMRow = mrsMeisai.CurrentRow.Index;
			//------------------------------------------------------------------
			//入力データチェック
			//------------------------------------------------------------------
			string strMsg = "";

			// The array index is grid row + 1 with index 0 unused, so the arrays must stay longer
			// than RowCount; for example, 10 rows with length 10 grows both to 16. Both grow
			// together, so an index valid in one is valid in the other.
			if (modH0401YA.gudtMeisai.Length <= mrsMeisai.RowCount)
			{
				//---------------------------------------------------------------------
				//グリッド行が配列数を超えた場合は、配列数を追加するので
				//同時に初期値の配列も拡張
				//---------------------------------------------------------------------
				Array.Resize(ref modH0401YA.gudtMeisai, mrsMeisai.RowCount + 5 + 1);
				Array.Resize(ref modH0401YA.gudtIniValue, mrsMeisai.RowCount + 5 + 1);
			}

			switch (mrsMeisai.CurrentCell.Name)
			{
				case "JAN":
					long lngCode = Conversions.ToLong(e.FormattedValue);
					// A blank code is accepted only on the trailing empty row; anywhere else the
					// cell cannot be left.
					if (lngCode == 0)
					{
						if (intMRow == mrsMeisai.RowCount - 1)
						{
							return true;
						}
						else
						{
							return false;
						}
					}

					//商品コードチェック
					if (!modMyTool.fncCheckJAN_Tool(lngCode.ToString(), mblnChk_Cancel))
					{
						return false;
					}

					// For the same code with no error and no reread required (gintReReadSyohn 0 or
					// a new slip), the master is not read again, so prices already edited on the
					// row are kept.
					if (lngCode == modH0401YA.gudtMeisai[intMRow + 1].lngJAN && modH0401YA.gudtMeisai[intMRow + 1].intERR == 0
						&& (modH0401YA.gintReReadSyohn == 0 || modH0401YA.genmMode == modH0401YA.処理Mode.新規))
					{
						return true;
					}

					//商品コード存在チェック取得・移送
					strMsg = fncCell_JAN(intMRow, lngCode);
					if (!string.IsNullOrEmpty(strMsg))
					{
						if (!mblnChk_Cancel)
						{
							MessageBox.Show(strMsg, "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						return false;
					}
					//エラーコードカラーを戻す
					if (mrsMeisai.Rows[intMRow].Cells[0].Style.BackColor == Color.Orange)
					{
						ChangeRowColor(intMRow, Color.GreenYellow);
						modH0401YA.gudtMeisai[intMRow + 1].intERR = 0;
					}

					//最終行の場合かつgintMAX伝票行以下だったらグリッド行追加
					if ((intMRow + 1) == mrsMeisai.RowCount && mrsMeisai.RowCount <= modH0401YA.gintMAX伝票行)
					{
						mrsMeisai.RowCount += 1;
					}

					//数量省略の設定だった場合、次のフォーカスをJANにする
					if (modH0401YA.gblnKosu1)
					{
						mstrNextFocus = "JAN";
					}
					break;

				case "KOSU":
					subCell_KOSU(intMRow, Conversions.ToDecimal(e.FormattedValue));
					break;

				case "DKIN":
					decimal decDKIN = Conversions.ToDecimal(e.FormattedValue);
					// The row is recalculated only on a real change, so an unchanged price keeps
					// its stored tax-included value.
					if (modH0401YA.gudtMeisai[intMRow + 1].decDKIN != decDKIN)
					{
						subCell_DKIN(intMRow, decDKIN);
					}
					break;

				case "UKIN":
					decimal decUKIN = Conversions.ToDecimal(e.FormattedValue);
					if (modH0401YA.gudtMeisai[intMRow + 1].decUKIN != decUKIN)
					{
						subCell_UKIN(intMRow, decUKIN);
					}
					break;
			}
			return true;
		}

		//******************************************************************
		//セル情報取得
		//******************************************************************
		private string fncCell_JAN(int intMRow, long lngJan)
		{
			modH0401YA.gobjSYOHN.mudtSYOHN = new clsSYOHN.mclsSYOHN.Data[1];
			modH0401YA.gobjSYOHN.mudtSYOHN[0].mintKAISYA = modH0401YA.gintIni会社;
			modH0401YA.gobjSYOHN.mudtSYOHN[0].mintTENPO = modMyTool.fncCheck_CInt(txtOutTenpo.Text);
			modH0401YA.gobjSYOHN.mudtSYOHN[0].mlngCD = lngJan;
			if (!modH0401YA.gobjSYOHN.fnc商品_get())
			{
				return modMessage.gstrMsg商品未登録;
			}

			modH0401YA.gobjBumon.mudtBUMON = new clsBUMON.mclsBUMON.Data[1];
			modH0401YA.gobjBumon.mudtBUMON[0].mintKAISYA = modH0401YA.gintIni会社;
			modH0401YA.gobjBumon.mudtBUMON[0].mintCD = modH0401YA.gobjSYOHN.mudtSYOHN[0].mintBUMON;
			if (!modH0401YA.gobjBumon.fnc部門_get())
			{
				return modMessage.gstrMsg部門未登録;
			}

			// A code of 9 means the product takes its tax code from its department.
			if (modH0401YA.gobjSYOHN.mudtSYOHN[0].mintSIRTAX == 9)
			{
				// 商品マスタの課税区分が、部門マスタの課税区分でセットされている場合
				modH0401YA.gobjSYOHN.mudtSYOHN[0].mintSIRTAX = modH0401YA.gobjBumon.mudtBUMON[0].mintSIRTAX;
			}

			// Codes other than 0, 1 and 2 return an error before the row or its initial prices are
			// touched.
			switch (modH0401YA.gobjSYOHN.mudtSYOHN[0].mintSIRTAX)
			{
				case 0:      //内税
					modH0401YA.gudtIniValue[intMRow + 1].decDKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecDKIN;
					modH0401YA.gudtIniValue[intMRow + 1].decUKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecUKIN;
					break;
				// Under tax code 1 the N values are the tax-included prices; under 0 and 2 they
				// are the plain ones.
				case 1:      //外税
					modH0401YA.gudtIniValue[intMRow + 1].decDKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecDKINS;
					modH0401YA.gudtIniValue[intMRow + 1].decUKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecUKINS;
					break;
				case 2:      //非課税
					modH0401YA.gudtIniValue[intMRow + 1].decDKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecDKIN;
					modH0401YA.gudtIniValue[intMRow + 1].decUKINN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecUKIN;
					break;
				default:
					return modMessage.gstrMsg税区分不正;
			}
			modH0401YA.gudtIniValue[intMRow + 1].decDKIN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecDKIN;
			modH0401YA.gudtIniValue[intMRow + 1].decUKIN = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecUKIN;
			modH0401YA.gudtIniValue[intMRow + 1].decDKINS = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecDKINS;
			modH0401YA.gudtIniValue[intMRow + 1].decUKINS = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecUKINS;

			//各データ描画
			subSet_MeisaiArray(intMRow, modH0401YA.gobjSYOHN.mudtSYOHN[0], modH0401YA.gobjBumon.mudtBUMON[0]);

			if (modH0401YA.gblnUseZAIKO)
			{
				//在庫表示：セット商品は表示しない
				if (modH0401YA.gobjSYOHN.mudtSYOHN[0].mintSETKUB == 1)
				{
					mrsMeisai[intMRow, "ZAIKO"].Value = "ｾｯﾄ商品 管理外";
				}
				else
				{
					// Without the lock, stock comes from the product read, which shows 0 when
					// there is no stock row. With the lock it is read again and shown blank when
					// there is no row.
					if (modH0401YA.gintSyohnTenpoLock == 0)
					{
						mrsMeisai[intMRow, "ZAIKO"].Value = modH0401YA.gobjSYOHN.mudtSYOHN[0].mdecZKOSU.ToString("###,##0");
					}
					else
					{
						modH0401YA.gobjSYOHN.mintKaisya = modH0401YA.gintIni会社;
						modH0401YA.gobjSYOHN.mintTenpo = modMyTool.fncCheck_CInt(txtOutTenpo.Text);
						modH0401YA.gobjSYOHN.mlngCd = lngJan;

						if (modH0401YA.gobjSYOHN.Fnc在庫取得())
						{
							mrsMeisai[intMRow, "ZAIKO"].Value = modH0401YA.gobjSYOHN.mdecZKOSU.ToString("#,##0");
						}
						else
						{
							mrsMeisai[intMRow, "ZAIKO"].Value = "";
						}
					}
				}
			}

			return "";
		}

		//******************************************************************
		//数量セット
		//******************************************************************
		private void subCell_KOSU(int intMRow, decimal decKOSU)
		{
			int intRow = intMRow + 1;      //明細配列行数
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;

			udtMeisai[intRow].decKOSU = decKOSU;
			//明細合計
			udtMeisai[intRow].decDKEI = udtMeisai[intRow].decDKIN * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decDKEIS = udtMeisai[intRow].decDKINS * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decUKEI = udtMeisai[intRow].decUKIN * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decUKEIS = udtMeisai[intRow].decUKINS * udtMeisai[intRow].decKOSU;
		}

		//******************************************************************
		//下代セット
		//******************************************************************
		private void subCell_DKIN(int intMRow, decimal decDKINN)
		{
			int intRow = intMRow + 1;      //明細配列行数
			int intDat = modMyTool.fncCheck_CInt(txtSDate.Text);
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;

			udtMeisai[intRow].decDKIN = decDKINN;
			switch (udtMeisai[intRow].intTAXKUBN)
			{
				case 0:          //内税
				case 1:          //外税
					// Typing back the master price restores the master's tax-included price
					// instead of recalculating it. Other prices are computed with the rounding
					// setting, the department and the slip date. Unknown tax codes leave DKINS
					// unchanged.
					if (modH0401YA.gudtIniValue[intRow].decDKIN == decDKINN)
					{
						udtMeisai[intRow].decDKINS = modH0401YA.gudtIniValue[intRow].decDKINS;
					}
					else
					{
						udtMeisai[intRow].decDKINS = modMyTool.fncGet税込額(udtMeisai[intRow].decDKIN, modH0401YA.gint端数処理, udtMeisai[intRow].intBUMON, intDat);
					}
					break;
				case 2:          //非課税
					udtMeisai[intRow].decDKINS = decDKINN;
					break;
			}
			udtMeisai[intRow].decDKEI = udtMeisai[intRow].decDKIN * udtMeisai[intRow].decKOSU;       //明細合計
			udtMeisai[intRow].decDKEIS = udtMeisai[intRow].decDKINS * udtMeisai[intRow].decKOSU;
		}

		//******************************************************************
		//上代セット
		//******************************************************************
		private void subCell_UKIN(int intMRow, decimal decUKINN)
		{
			int intRow = intMRow + 1;      //明細配列行数
			int intDat = modMyTool.fncCheck_CInt(txtSDate.Text);
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;

			udtMeisai[intRow].decUKIN = decUKINN;
			switch (udtMeisai[intRow].intTAXKUBN)
			{
				case 0:          //内税
				case 1:          //外税
					// Typing back the master price restores the master's tax-included price; other
					// prices are computed with the rounding setting, the department and the slip
					// date.
					if (modH0401YA.gudtIniValue[intRow].decUKIN == decUKINN)
					{
						udtMeisai[intRow].decUKINS = modH0401YA.gudtIniValue[intRow].decUKINS;
					}
					else
					{
						udtMeisai[intRow].decUKINS = modMyTool.fncGet税込額(udtMeisai[intRow].decUKIN, modH0401YA.gint端数処理, udtMeisai[intRow].intBUMON, intDat);
					}
					break;
				case 2:          //非課税
					udtMeisai[intRow].decUKINS = decUKINN;
					break;
			}
			udtMeisai[intRow].decUKEI = udtMeisai[intRow].decUKIN * udtMeisai[intRow].decKOSU;       //明細合計
			udtMeisai[intRow].decUKEIS = udtMeisai[intRow].decUKINS * udtMeisai[intRow].decKOSU;
		}

		//******************************************************************
		//明細配列写像処理
		//******************************************************************
		private void subSet_MeisaiArray(int intMRow, clsSYOHN.mclsSYOHN.Data udtSYOHN, clsBUMON.mclsBUMON.Data udtBUMON)
		{
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;
			int intRow = intMRow + 1;      //明細配列行数

			udtMeisai[intRow].intLine = intMRow + 1;
			udtMeisai[intRow].intMKUBN = udtSYOHN.mintSETKUB;
			udtMeisai[intRow].intBGYO = 0;
			udtMeisai[intRow].lngTANTO = modMyTool.fncCheck_CLng(txtTanto.Text);
			udtMeisai[intRow].intSIIRE = udtSYOHN.mintSIIRE;
			udtMeisai[intRow].intMAKER = udtSYOHN.mintMAKER;
			udtMeisai[intRow].intBUMON = udtSYOHN.mintBUMON;
			udtMeisai[intRow].intABUMON = udtSYOHN.mintBUMON;
			udtMeisai[intRow].lngJAN = udtSYOHN.mlngCD;
			udtMeisai[intRow].intITAK = udtSYOHN.mintITAK;
			udtMeisai[intRow].intTAXKUBN = udtSYOHN.mintSIRTAX;
			// A new row starts at quantity 1; a quantity already entered survives a code change.
			if (udtMeisai[intRow].decKOSU == 0)
			{
				udtMeisai[intRow].decKOSU = 1;
			}

			udtMeisai[intRow].decDKIN = udtSYOHN.mdecDKIN;
			udtMeisai[intRow].decDKINS = udtSYOHN.mdecDKINS;
			udtMeisai[intRow].decUKIN = udtSYOHN.mdecUKIN;
			udtMeisai[intRow].decUKINS = udtSYOHN.mdecUKINS;

			udtMeisai[intRow].decDKEI = udtMeisai[intRow].decDKIN * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decDKEIS = udtMeisai[intRow].decDKINS * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decUKEI = udtMeisai[intRow].decUKIN * udtMeisai[intRow].decKOSU;
			udtMeisai[intRow].decUKEIS = udtMeisai[intRow].decUKINS * udtMeisai[intRow].decKOSU;
			// GYO 0 means the row was not read from a stored slip, so the old-value fields are
			// reset.
			if (udtMeisai[intRow].intGYO == 0)
			{
				udtMeisai[intRow].intFRKUBN = 0;
				udtMeisai[intRow].intSKUBN = 0;
				udtMeisai[intRow].intZKOSIN = 0;
				udtMeisai[intRow].intNDATE = 0;
				udtMeisai[intRow].lngJan_Old = 0;
				udtMeisai[intRow].decZKOSU_Old = 0;
				udtMeisai[intRow].decZDKEI_Old = 0;
				udtMeisai[intRow].decZUKEI_Old = 0;
			}

			udtMeisai[intRow].strHINBAN = udtSYOHN.mstrHINBAN;
			udtMeisai[intRow].intCOLONO = udtSYOHN.mintCOLONO;
			udtMeisai[intRow].intSIZENO = udtSYOHN.mintSIZENO;
			udtMeisai[intRow].intKISETU = udtSYOHN.mintKISETU;
			udtMeisai[intRow].intKIKAKCD1 = udtSYOHN.mintKIKAKCD1;
			udtMeisai[intRow].intKIKAKCD2 = udtSYOHN.mintKIKAKCD2;
			udtMeisai[intRow].intKIKAKCD3 = udtSYOHN.mintKIKAKCD3;
			udtMeisai[intRow].intKIKAKCD4 = udtSYOHN.mintKIKAKCD4;
			udtMeisai[intRow].intKIKAKCD5 = udtSYOHN.mintKIKAKCD5;
			udtMeisai[intRow].intKIKAKCD6 = udtSYOHN.mintKIKAKCD6;
			udtMeisai[intRow].intHINKUBN1 = udtSYOHN.mintHINKUBN1;
			udtMeisai[intRow].intHINKUBN2 = udtSYOHN.mintHINKUBN2;
			udtMeisai[intRow].intGENKA = udtSYOHN.mintGENKA;
			udtMeisai[intRow].intPRES = udtSYOHN.mintPRES;

			udtMeisai[intRow].strNAME = udtSYOHN.mstrNM;
			udtMeisai[intRow].strCOLONAME = udtSYOHN.mstrCOLOR;
			udtMeisai[intRow].strSIZENAME = udtSYOHN.mstrSSIZE;
			udtMeisai[intRow].intSIRTAX = udtSYOHN.mintSIRTAX;

			udtMeisai[intRow].strBUMONNM = udtBUMON.mstrNM;
			udtMeisai[intRow].strKISETUNM = modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtb季節, udtMeisai[intRow].intKISETU);

			udtMeisai[intRow].decTEIKA = udtSYOHN.mdecTEIKA;
			// Prefixing "" turns a null name into an empty string.
			udtMeisai[intRow].strCOLONAME = "" + udtSYOHN.mstrCOLOR;
			udtMeisai[intRow].strSIZENAME = "" + udtSYOHN.mstrSSIZE;
			udtMeisai[intRow].intCLASS = udtSYOHN.mintCLASS;
		}

		//******************************************************************
		//ディスプレイ対応（明細　単位）
		//******************************************************************
		private void subDisp_MeisaiArray(int intMRow)
		{
			clsIDOT.ClsIDOT.Data_M[] udtMeisai = modH0401YA.gudtMeisai;
			int intRow = intMRow + 1;      //明細配列行数

			mrsMeisai[intMRow, "JAN"].Value = udtMeisai[intRow].lngJAN;
			mrsMeisai[intMRow, "NM_JAN"].Value = udtMeisai[intRow].strNAME;
			mrsMeisai[intMRow, "SIIRE_NM"].Value = modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbSIIRE, udtMeisai[intRow].intSIIRE);
			mrsMeisai[intMRow, "HINBAN_CD"].Value = udtMeisai[intRow].strHINBAN;
			mrsMeisai[intMRow, "ITEM"].Value = udtMeisai[intRow].strBUMONNM;
			mrsMeisai[intMRow, "KISETU"].Value = udtMeisai[intRow].strKISETUNM;
			// When names are not kept per product they are looked up by number and written back
			// into the array, so the saved COLOR and SSIZE follow.
			if (!modH0401YA.gblnColorNameType)
			{
				udtMeisai[intRow].strCOLONAME = modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbCOLOR, udtMeisai[intRow].intCOLONO);
			}
			if (!modH0401YA.gblnSizeNameType)
			{
				udtMeisai[intRow].strSIZENAME = modH0401YA.fncGetSIZE_NM(6, udtMeisai[intRow].intSIZENO);
			}
			mrsMeisai[intMRow, "SIZE_A"].Value = udtMeisai[intRow].strSIZENAME;         //サイズ名称
			mrsMeisai[intMRow, "COLOR"].Value = udtMeisai[intRow].strCOLONAME;          //カラー名称
			mrsMeisai[intMRow, "KOSU"].Value = udtMeisai[intRow].decKOSU;
			//下代を表示する設定の場合のみ下代を表示
			if (modH0401YA.gintIni下代表示 > 0)
			{
				mrsMeisai[intMRow, "DKIN"].Value = udtMeisai[intRow].decDKIN;
				// Totals shown here are recomputed from price × quantity, not taken from DKEI or
				// UKEI.
				mrsMeisai[intMRow, "DKEI"].Value = udtMeisai[intRow].decDKIN * udtMeisai[intRow].decKOSU;
			}

			mrsMeisai[intMRow, "UKIN"].Value = udtMeisai[intRow].decUKIN;
			mrsMeisai[intMRow, "UKEI"].Value = udtMeisai[intRow].decUKIN * udtMeisai[intRow].decKOSU;

			//色指定
			SetForeColor(intMRow);
		}
	}
}
