using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using GrapeCity.ActiveReports;

namespace H0401YA
{
    public partial class frmH0401YA : Form
    {
        //************************************************************************************
        //機　能：Printボタン処理
        //引　数：strSQL = 印刷用SQL
        //戻り値：True = 印刷 , False = 印刷しない
        //************************************************************************************
        private bool fncPrint(string strSQL)
        {
            int intJ;
            int intResult = -1;
            int intI;
            rptYA0401 frmV;
            string[] strDenpKind;
            string strErrMsg = "";
            // The wait cursor and progress bar stay set on every return path; subPrint resets them
            // through subPrintEnd.
            this.Cursor = Cursors.WaitCursor;
            CntFP.mcntFPstrMsg = " 印刷データ収集中・・・";
            CntFP.cntsubFP_Disp(5);
            CntFP.Refresh();
            // The bar runs from 0 to 100: it reaches 30 once the data is read and 100 once the
            // report is built.
            CntFP.mcntFPintPbar[0] = 100;
            CntFP.mcntFPintPbar[1] = 0;
            // The table lives in the module and is created only on the first print. Later prints
            // hand the same table to the query again.
            if (modH0401YA.gdtbPrint == null)
            {
                modH0401YA.gdtbPrint = new DataTable();
                modH0401YA.gdtbPrint.Columns.Add("COLOR_NM", typeof(string));
                modH0401YA.gdtbPrint.Columns["COLOR_NM"].MaxLength = 20;
                modH0401YA.gdtbPrint.Columns["COLOR_NM"].DefaultValue = "";
                modH0401YA.gdtbPrint.Columns.Add("SIZE_NM", typeof(string));
                modH0401YA.gdtbPrint.Columns["SIZE_NM"].MaxLength = 20;
                modH0401YA.gdtbPrint.Columns["SIZE_NM"].DefaultValue = "                     ";
            }
            intResult = modH0401YA.gobjIDOTZ.FncSQL_DataTable_EXEC(strSQL, ref modH0401YA.gdtbPrint);
            // A result of 0 means there are no slips to print. A negative result returns false
            // without showing a message here.
            if (intResult == 0)
            {
                strErrMsg = "印刷する伝票はありません。";
                MessageBox.Show(strErrMsg, "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (intResult < 0)
            {
                return false;
            }
            // Columns filled by the query may come back read-only, so this lets subSetColorSizeNM
            // overwrite the name columns.
            foreach (DataColumn Column in modH0401YA.gdtbPrint.Columns)
            {
                Column.ReadOnly = false;
            }
            subSetColorSizeNM(ref modH0401YA.gdtbPrint);
            CntFP.mcntFPintPbar[1] = 30;
            CntFP.cntsubFP_Disp(6);
            frmV = new rptYA0401();
            intResult = 0;
            intJ = 0;
            intI = 0;
            // The setting is a comma list of slip kinds, and each entry gets one full copy of the
            // report. An empty setting still gives one copy with a blank header. An empty item,
            // such as the middle of "A,,B", also gives a blank-headed copy.
            if (string.IsNullOrEmpty(modH0401YA.gstr伝票種別設定値))
            {
                intResult = 1;
                strDenpKind = new string[] { "" };
            }
            else
            {
                strDenpKind = modH0401YA.gstr伝票種別設定値.Trim().Split(',');
                intResult = strDenpKind.Length;
            }
            ((GrapeCity.ActiveReports.SectionReportModel.TextBox)frmV.Sections["PageHeader"].Controls["txtDENPKIND"]).Text = strDenpKind[0].Trim();
            frmV.DataSource = modH0401YA.gdtbPrint;
            frmV.Document.Printer.Landscape = true;
            // Run comes after the header text and data source are set, so every page of this copy
            // carries the kind.
            frmV.Run();
            // Each kind after the first gets its own report over the same rows, and its pages are
            // appended to frmV so the viewer prints one document. With "A,B,C" there are three
            // kinds: frmV prints A, and objRp[0] and objRp[1] print B and C.
            if (intResult > 1)
            {
                //2件の場合分ける前に１件目がまずは印刷される
                rptYA0401[] objRp = new rptYA0401[intResult - 1];
                for (intJ = 0; intJ <= intResult - 2; intJ++)
                {
                    objRp[intJ] = new rptYA0401();
                    ((GrapeCity.ActiveReports.SectionReportModel.TextBox)objRp[intJ].Sections["PageHeader"].Controls["txtDENPKIND"]).Text = strDenpKind[intJ + 1].Trim();
                    objRp[intJ].DataSource = modH0401YA.gdtbPrint;
                    objRp[intJ].Document.Printer.Landscape = true;
                    objRp[intJ].Run();
                }
                for (intJ = 0; intJ <= intResult - 2; intJ++)
                {
                    for (intI = 0; intI <= objRp[intJ].Document.Pages.Count - 1; intI++)
                    {
                        // InsertNew at Count appends a blank page. Its size and orientation are
                        // copied before Overlay so the borrowed page is drawn at the same
                        // dimensions.
                        frmV.Document.Pages.InsertNew(frmV.Document.Pages.Count);
                        frmV.Document.Pages[frmV.Document.Pages.Count - 1].Height = objRp[intJ].Document.Pages[intI].Height;
                        frmV.Document.Pages[frmV.Document.Pages.Count - 1].Width = objRp[intJ].Document.Pages[intI].Width;
                        frmV.Document.Pages[frmV.Document.Pages.Count - 1].Orientation = GrapeCity.ActiveReports.Document.Section.PageOrientation.Landscape;
                        frmV.Document.Pages[frmV.Document.Pages.Count - 1].Overlay(objRp[intJ].Document.Pages[intI]);
                    }
                }
            }
            modH0401YA.frmViewH0401YA.Viewer1.Document = frmV.Document;
            CntFP.mcntFPintPbar[1] = 100;
            CntFP.cntsubFP_Disp(6);
            // Only a Yes from the viewer counts as printed, and only then does the caller mark the
            // slips as printed.
            if (modH0401YA.frmViewH0401YA.ShowDialog() == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }
        //************************************************************************************
        //機　能：印刷用SQLを作成する
        //引　数：intKUBN = 印刷区分
        //戻り値：作成されたSQL
        //************************************************************************************
        private string fncMakePrintSQL(int intKUBN)
        {
            int intTenpo;
            string strData = "";
            intTenpo = modMyTool.fncCheck_CInt(txtOutTenpo.Text);
            strData += " SELECT ";
            strData += "   NVL(A.TENPO    ,0 ) AS TENPO   ";
            strData += "  ,NVL(C.NM    ,' '  ) AS TENPO_NM ";
            strData += "  ,NVL(A.ATEN    ,0 ) AS ATEN   ";
            strData += "  ,NVL(D.NM    ,' '  ) AS ATEN_NM ";
            strData += "  ,NVL(A.DDATE   ,0 ) AS DDATE  ";
            strData += "  ,NVL(A.DENP    ,0 ) AS DENP   ";
            strData += "  ,NVL(A.GYO     ,0 ) AS GYO    ";
            strData += "  ,NVL(A.TANTO   ,0 ) AS TANTO  ";
            strData += "  ,NVL(E.NM   ,' '  ) AS TANTO_NM ";
            strData += "  ,NVL(A.JAN     ,0 ) AS JAN    ";
            strData += "  ,NVL(B.NM     ,' ') AS JAN_NM    ";
            strData += "  ,NVL(A.BUMON   ,0 ) AS BUMON  ";
            strData += "  ,NVL(A.COLONO  ,0 ) AS COLONO ";
            strData += "  ,NVL(A.SIZENO  ,0 ) AS SIZENO ";
            strData += "  ,NVL(A.HINBAN ,' ') AS HINBAN ";
            // This is a placeholder only, since C is the store table. subSetColorSizeNM replaces
            // it with the name from the department table.
            strData += "  ,NVL(C.NM   ,' ' )  AS BUMON_NM ";
            // The colour and size text stored on the line is kept only when the matching name-type
            // setting is true. Otherwise subSetColorSizeNM replaces it by lookup.
            strData += "  ,NVL(A.COLOR ,' ' ) AS COLOR_NM ";
            strData += "  ,NVL(A.SSIZE ,' ' ) AS SIZE_NM ";
            strData += "  ,NVL(A.KOSU    ,0 ) AS KOSU   ";
            strData += "  ,NVL(A.DKIN    ,0 ) AS DKIN   ";
            strData += "  ,NVL(A.UKIN    ,0 ) AS UKIN   ";
            strData += "  ,NVL(A.DKEI    ,0 ) AS DKEI   ";
            strData += "  ,NVL(A.UKEI    ,0 ) AS UKEI   ";
            strData += "  ,NVL(A.MEMO  ,' ' ) AS MEMO ";
            strData += "  ,NVL(C.GYOUTAICD ,0 ) AS GYOUTAICD      ";
            strData += "  ,NVL(D.GYOUTAICD ,0 ) AS GYOUTAICD_ATEN ";
            strData += "  ,NVL(F.GENKARITU ,0 ) AS GENKARITU      ";
            strData += " FROM IDOTZ A, SYOHN B, TENPO C, TENPO D, TANTO E, BUMON F ";
            strData += " WHERE ";
            // Every value joined into the text is an integer, so none needs quoting.
            strData += "      A.KAISYA = " + Conversions.ToString(modH0401YA.gintIni会社);
            strData += "  AND A.KUBN   = " + intKUBN.ToString();
            strData += "  AND A.TENPO  = " + intTenpo.ToString();
            strData += "  AND A.TNMTNO = " + modH0401YA.gintIni端末.ToString();
            // (+) is Oracle's outer join: a slip line is kept even when a master row is missing,
            // and NVL then supplies 0 or a space.
            strData += "  AND A.KAISYA = B.KAISYA(+)";
            // With the lock setting at 1, products are looked up under store 0 for every store;
            // otherwise they are looked up under the slip's own store.
            if (modH0401YA.gintSyohnTenpoLock == 1)
            {
                strData += "  AND 0 = B.TENPO(+)";
            }
            else
            {
                strData += "  AND A.TENPO  = B.TENPO(+)";
            }
            strData += "  AND A.JAN    = B.CD(+)";
            strData += "  AND A.KAISYA = C.KAISYA(+)";
            strData += "  AND A.TENPO = C.CD(+)";
            strData += "  AND A.KAISYA = D.KAISYA(+)";
            strData += "  AND A.ATEN = D.CD(+)";
            strData += "  AND A.KAISYA = E.KAISYA(+)";
            strData += "  AND A.TANTO = E.CD(+)";
            strData += "  AND A.KAISYA = F.KAISYA(+)";
            strData += "  AND A.BUMON = F.CD(+)";
            // DENPR = 1 limits this to slips still waiting to be printed. fncMakeNowSQL leaves it
            // out, so a slip just saved prints whatever its flag.
            strData += "  AND A.DENPR = 1 ";
            strData += "  AND (A.DELDATE = 0 OR A.DELDATE = 99999999)";
            strData += "  AND A.BGYO = 0 ";
            // This keeps each slip's lines together and in line order for the report.
            strData += " ORDER BY A.TENPO, A.ATEN, A.DDATE, A.DENP, A.GYO ";
            return strData;
        }
        private bool fncUpdatePrintFlg(int intKUBN)
        {
            CntFP.mcntFPstrMsg = " 印刷済フラグ更新中・・・";
            CntFP.cntsubFP_Disp(5);
            CntFP.Refresh();
            // The shared IDOTZ object gets the company and program id before the update, as
            // subSetKey does before other calls.
            modH0401YA.gobjIDOTZ.mintKaisya = modH0401YA.gintIni会社;
            modH0401YA.gobjIDOTZ.mstrPGMID = modH0401YA.gstrPGMID;
            return modH0401YA.gobjIDOTZ.FncIdotz_Update_DENPR(intKUBN, intKUBN + 1);
        }
        private void subSetColorSizeNM(ref DataTable dtbPrint)
        {
            foreach (DataRow dtrPrint in dtbPrint.Rows)
            {
                //部門名称取得
                dtrPrint["BUMON_NM"] = modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbBUMON, dtrPrint["BUMON"]);
                // "未登録" is the text the lookups give for an unknown code. It is blanked so nothing
                // prints there.
                if (dtrPrint["BUMON_NM"].ToString() == "未登録")
                {
                    dtrPrint["BUMON_NM"] = "";
                }
                // When the setting is true, the colour text already on the line is printed as is.
                if (modH0401YA.gblnColorNameType == false)
                {
                    dtrPrint["COLOR_NM"] = modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbCOLOR, dtrPrint["COLONO"]);
                    if (dtrPrint["COLOR_NM"].ToString() == "未登録")
                    {
                        dtrPrint["COLOR_NM"] = "";
                    }
                }
                if (modH0401YA.gblnSizeNameType == false)
                {
                    // NVL in the query turns a missing SIZENO into 0 rather than null, so the
                    // integer conversion never meets DBNull.
                    dtrPrint["SIZE_NM"] = modH0401YA.fncGetSIZE_NM(6, Conversions.ToInteger(dtrPrint["SIZENO"]));
                    if (dtrPrint["SIZE_NM"].ToString() == "未登録")
                    {
                        dtrPrint["SIZE_NM"] = "";
                    }
                }
            }
        }
        //************************************************************************************
        //機　能：今登録した伝票のSQLを作る
        //引　数：intKUBN = 印刷区分
        //戻り値：作成されたSQL
        //************************************************************************************
        private string fncMakeNowSQL(int intKUBN)
        {
            string strData = "";
            strData += " SELECT ";
            strData += "   NVL(A.TENPO    ,0 ) AS TENPO   ";
            strData += "  ,NVL(C.NM    ,' '  ) AS TENPO_NM ";
            strData += "  ,NVL(A.ATEN    ,0 ) AS ATEN   ";
            strData += "  ,NVL(D.NM    ,' '  ) AS ATEN_NM ";
            strData += "  ,NVL(A.DDATE   ,0 ) AS DDATE  ";
            strData += "  ,NVL(A.DENP    ,0 ) AS DENP   ";
            strData += "  ,NVL(A.GYO     ,0 ) AS GYO    ";
            strData += "  ,NVL(A.TANTO   ,0 ) AS TANTO  ";
            strData += "  ,NVL(E.NM   ,' '  ) AS TANTO_NM ";
            strData += "  ,NVL(A.JAN     ,0 ) AS JAN    ";
            strData += "  ,NVL(B.NM     ,' ') AS JAN_NM    ";
            strData += "  ,NVL(A.BUMON   ,0 ) AS BUMON  ";
            strData += "  ,NVL(A.COLONO  ,0 ) AS COLONO ";
            strData += "  ,NVL(A.SIZENO  ,0 ) AS SIZENO ";
            strData += "  ,NVL(A.HINBAN ,' ') AS HINBAN ";
            strData += "  ,NVL(C.NM   ,' ' )  AS BUMON_NM ";
            strData += "  ,NVL(A.COLOR ,' ' ) AS COLOR_NM ";
            strData += "  ,NVL(A.SSIZE ,' ' ) AS SIZE_NM ";
            strData += "  ,NVL(A.KOSU    ,0 ) AS KOSU   ";
            strData += "  ,NVL(A.DKIN    ,0 ) AS DKIN   ";
            strData += "  ,NVL(A.UKIN    ,0 ) AS UKIN   ";
            strData += "  ,NVL(A.DKEI    ,0 ) AS DKEI   ";
            strData += "  ,NVL(A.UKEI    ,0 ) AS UKEI   ";
            strData += "  ,NVL(A.MEMO  ,' ' ) AS MEMO ";
            strData += "  ,NVL(C.GYOUTAICD ,0 ) AS GYOUTAICD      ";
            strData += "  ,NVL(D.GYOUTAICD ,0 ) AS GYOUTAICD_ATEN ";
            strData += "  ,NVL(F.GENKARITU ,0 ) AS GENKARITU      ";
            strData += " FROM IDOTZ A, SYOHN B, TENPO C, TENPO D, TANTO E, BUMON F ";
            strData += " WHERE ";
            strData += "      A.KAISYA = " + Conversions.ToString(modH0401YA.gintIni会社);
            strData += "  AND A.KUBN   = " + intKUBN.ToString();
            // The key must be the one left by FncIdotz_Update for the slip just written. subSetKey
            // does not set intSEQ, so its value here is whatever the key holds after that update.
            strData += "  AND A.S_DATE   = " + Conversions.ToString(modH0401YA.gobjIDOTZ.mudtKey.intS_DATE);
            strData += "  AND A.TENPO   = " + Conversions.ToString(modH0401YA.gobjIDOTZ.mudtKey.intTENPO);
            strData += "  AND A.SEQ   = " + Conversions.ToString(modH0401YA.gobjIDOTZ.mudtKey.intSEQ);
            strData += "  AND A.DDATE   = " + Conversions.ToString(modH0401YA.gobjIDOTZ.mudtKey.intDDATE);
            strData += "  AND A.DENP   = " + Conversions.ToString(modH0401YA.gobjIDOTZ.mudtKey.intDENP);
            strData += "  AND A.KAISYA = B.KAISYA(+)";
            if (modH0401YA.gintSyohnTenpoLock == 1)
            {
                strData += "  AND 0 = B.TENPO(+)";
            }
            else
            {
                strData += "  AND A.TENPO  = B.TENPO(+)";
            }
            strData += "  AND A.JAN    = B.CD(+)";
            strData += "  AND A.KAISYA = C.KAISYA(+)";
            strData += "  AND A.TENPO = C.CD(+)";
            strData += "  AND A.KAISYA = D.KAISYA(+)";
            strData += "  AND A.ATEN = D.CD(+)";
            strData += "  AND A.KAISYA = E.KAISYA(+)";
            strData += "  AND A.TANTO = E.CD(+)";
            strData += "  AND A.KAISYA = F.KAISYA(+)";
            strData += "  AND A.BUMON = F.CD(+)";
            strData += "  AND (A.DELDATE = 0 OR A.DELDATE = 99999999)";
            strData += "  AND A.BGYO = 0 ";
            strData += " ORDER BY A.TENPO, A.ATEN, A.DDATE, A.DENP, A.GYO ";
            return strData;
        }
        //************************************************************************************
        //機　能：ヘッドパネルの初期化処理
        //引　数：なし
        //戻り値：なし
        //************************************************************************************
        private void subInit_HeadPanel()
        {
            //ﾍｯﾄﾞﾊﾟﾈﾙの初期化
            CntHP.mcntHP_Init();

            //ﾍｯﾀﾞ名称,PGID,Versionを設定
            CntHP.mcntHP_NAME[0] = mXml画面定義.XmlTitle;
            CntHP.mcntHP_NAME[1] = modH0401YA.gstrPGMID;
            CntHP.mcntHP_NAME[2] = "Ver " + ProductVersion;

            //店舗の名称を設定
            CntHP.mcntHP_NAME[3] = "店舗番号:";
            CntHP.mcntHP_NAME[4] = Conversions.ToString(modH0401YA.gintIni店舗);

            //端末の名称を設定
            CntHP.mcntHP_NAME[5] = "端末番号:";
            CntHP.mcntHP_NAME[6] = Conversions.ToString(modH0401YA.gintIni端末);

            //担当者（処理者）の名称を設定
            CntHP.mcntHP_NAME[7] = "担当者:";
            CntHP.mcntHP_NAME[8] = Conversions.ToString(modH0401YA.glngIni担当者);
            //-----------------------------
            //画面コントロールの表示変更
            //-----------------------------
            //ヘッダパネルコントロール変更
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // With the control box hidden, the F1 終了 button is the closing path offered on screen.
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // This is needed so frmH0401YA_KeyDown sees the function keys before the focused
            // control does.
            this.KeyPreview = true;
            this.Text = " ";
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.lblPrnTitle.BorderStyle = BorderStyle.None;
            this.lblPrinter.BorderStyle = BorderStyle.None;
            this.lbl処理区分.BorderStyle = BorderStyle.None;
            this.chkPrint.Tag = modH0401YA.KeyCtrl.伝票印刷;
            this.txtOutTenpo.Tag = modH0401YA.KeyCtrl.出荷店舗;
            this.txtInTenpo.Tag = modH0401YA.KeyCtrl.入荷店舗;
            this.txtTanto.Tag = modH0401YA.KeyCtrl.担当者;
            this.txtBiko.Tag = modH0401YA.KeyCtrl.備考;
            this.txtSDate.Tag = modH0401YA.KeyCtrl.処理日付;
            this.txtDDate.Tag = modH0401YA.KeyCtrl.伝票日付;
            this.txtDenp.Tag = modH0401YA.KeyCtrl.伝票番号;

            //ｺﾝﾄﾛｰﾙ配列の配置
            this.mctrlKey[(int)modH0401YA.KeyCtrl.伝票印刷] = this.chkPrint;
            // Each control sits at its KeyCtrl index, the same index used for gudt項目Data and
            // mlblKey.
            this.mctrlKey[(int)modH0401YA.KeyCtrl.出荷店舗] = this.txtOutTenpo;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.入荷店舗] = this.txtInTenpo;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.担当者] = this.txtTanto;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.備考] = this.txtBiko;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.処理日付] = this.txtSDate;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.伝票日付] = this.txtDDate;
            this.mctrlKey[(int)modH0401YA.KeyCtrl.伝票番号] = this.txtDenp;

        }
        //************************************************************************************
        //機　能：ファンクションパネルを初期化する
        //引　数：blnFkeyUse = ファンクションボタンの状態を返すための配列
        //戻り値：なし
        //機能説明：ファンクションパネルに表示される各ファンクションボタンを初期化
        //          およびファンクションボタンが持つプロパティーに動作制御用の値を設定
        //************************************************************************************
        private void subInit_FuncPanel(ref bool[] blnFkeyUse)
        {
            int intF;
            CntFP.mcntFP_Init();

            //初期状態でクリック可能にしておくボタン
            CntFP.mcntFPintF_FUNC[0] = true;
            CntFP.mcntFPintF_FUNC[1] = true;

            //各ﾎﾞﾀﾝの名称設定
            CntFP.mcntFPstrL_NAME[1] = "F1";
            CntFP.mcntFPstrB_NAME[1] = "終了";
            CntFP.mcntFPcolBColor[1] = Color.LightCoral;
            CntFP.mcntFPcolFColor[1] = Color.Black;
            CntFP.mcntFPintF_FUNC[3] = false;
            CntFP.mcntFPstrL_NAME[3] = "F3";
            CntFP.mcntFPstrB_NAME[3] = "中止";
            CntFP.mcntFPcolBColor[3] = Color.LightPink;
            CntFP.mcntFPcolFColor[3] = Color.Red;
            // F6 to F9 start disabled. subCheck_Tenpo enables them once a known 出荷店舗 is entered.
            CntFP.mcntFPintF_FUNC[5] = false;
            CntFP.mcntFPstrL_NAME[5] = "F5";
            CntFP.mcntFPstrB_NAME[5] = "";
            CntFP.mcntFPcolBColor[5] = modH0401YA.gcolBフリー;
            CntFP.mcntFPcolFColor[5] = modH0401YA.gcolFフリー;
            CntFP.mcntFPintF_FUNC[6] = false;
            CntFP.mcntFPstrL_NAME[6] = "F6";
            CntFP.mcntFPstrB_NAME[6] = "新規";
            CntFP.mcntFPcolBColor[6] = modH0401YA.gcolB新規;
            CntFP.mcntFPcolFColor[6] = modH0401YA.gcolF新規;
            CntFP.mcntFPintF_FUNC[7] = false;
            CntFP.mcntFPstrL_NAME[7] = "F7";
            CntFP.mcntFPstrB_NAME[7] = "変更";
            CntFP.mcntFPcolBColor[7] = modH0401YA.gcolB変更;
            CntFP.mcntFPcolFColor[7] = modH0401YA.gcolF変更;
            CntFP.mcntFPintF_FUNC[8] = false;
            CntFP.mcntFPstrL_NAME[8] = "F8";
            CntFP.mcntFPstrB_NAME[8] = "削除";
            CntFP.mcntFPcolBColor[8] = modH0401YA.gcolB削除;
            CntFP.mcntFPcolFColor[8] = modH0401YA.gcolF削除;
            CntFP.mcntFPintF_FUNC[9] = false;
            CntFP.mcntFPstrL_NAME[9] = "F9";
            CntFP.mcntFPstrB_NAME[9] = "印刷";
            CntFP.mcntFPcolBColor[9] = modH0401YA.gcolB印字;
            CntFP.mcntFPcolFColor[9] = modH0401YA.gcolF印字;
            // Indexes above 12 are Shift keys: Shift+F1 gives 1+12 = 13 (F担当), Shift+F3 gives 15
            // and Shift+F5 gives 17. The trailing space in the label tells them apart from F1, F3
            // and F5.
            CntFP.mcntFPintF_FUNC[F検索] = false;
            CntFP.mcntFPstrL_NAME[F検索] = "F11";
            CntFP.mcntFPstrB_NAME[F検索] = "検索";
            CntFP.mcntFPcolBColor[F検索] = Color.LightGray;
            CntFP.mcntFPcolFColor[F検索] = Color.Black;
            CntFP.mcntFPintF_FUNC[F実行] = false;
            CntFP.mcntFPstrL_NAME[F実行] = "F12";
            CntFP.mcntFPstrB_NAME[F実行] = "実行";
            CntFP.mcntFPcolBColor[F実行] = Color.WhiteSmoke;
            CntFP.mcntFPcolFColor[F実行] = Color.DarkGreen;
            CntFP.mcntFPintF_FUNC[F担当] = true;
            CntFP.mcntFPstrL_NAME[F担当] = "F1 ";
            CntFP.mcntFPstrB_NAME[F担当] = "担当者";
            CntFP.mcntFPcolBColor[F担当] = Color.LightGray;
            CntFP.mcntFPcolFColor[F担当] = Color.Black;
            CntFP.mcntFPintF_FUNC[F印刷ｸﾘｱ] = true;
            CntFP.mcntFPstrL_NAME[F印刷ｸﾘｱ] = "F3 ";
            CntFP.mcntFPstrB_NAME[F印刷ｸﾘｱ] = "印刷ｸﾘｱ";
            CntFP.mcntFPcolBColor[F印刷ｸﾘｱ] = Color.LightPink;
            CntFP.mcntFPcolFColor[F印刷ｸﾘｱ] = Color.Red;
            CntFP.mcntFPintF_FUNC[F設定] = true;
            CntFP.mcntFPstrL_NAME[F設定] = "F5 ";
            CntFP.mcntFPstrB_NAME[F設定] = "設定";
            CntFP.mcntFPcolBColor[F設定] = Color.LightGray;
            CntFP.mcntFPcolFColor[F設定] = Color.Black;

            // Slots 1 to 24 are copied; slot 0 of the 25-element array is never used.
            for (intF = 1; intF <= 24; intF++)
            {
                blnFkeyUse[intF] = CntFP.mcntFPintF_FUNC[intF];
            }
        }

        //*************************************************************************
        //機　能：GcMultiRowの初期プロパティーを設定する
        //引　数：なし
        //戻り値：なし
        //************************************************************************************
        private void subSet_MrsPropaty()
        {
            GrapeCity.Win.MultiRow.Template objTempRow;

            //利用者が使用する行のデフォルトのセルスタイル情報に値を取得または設定します
            mrsMeisai.AlternatingRowsDefaultCellStyle.GradientColors = new Color[2] { Color.FromArgb(192, 255, 255), Color.FromArgb(192, 255, 255) };
            //グラデーション カラーでセルの背景が描画される方向を指定
            mrsMeisai.AlternatingRowsDefaultCellStyle.GradientDirection = GrapeCity.Win.MultiRow.GradientDirection.Center;
            //グラデーション カラーでセルの背景が描画する時に使用するスタイルを指定
            mrsMeisai.AlternatingRowsDefaultCellStyle.GradientStyle = GrapeCity.Win.MultiRow.GradientStyle.Vertical;
            mrsMeisai.ShortcutKeyManager.Register(GrapeCity.Win.MultiRow.SelectionActions.MoveToNextCell, Keys.Enter);
            mrsMeisai.EditMode = GrapeCity.Win.MultiRow.EditMode.EditOnKeystrokeOrShortcutKey;
            mrsMeisai.AllowUserToAddRows = false;

            // With cost display off, the unit cost cell cannot be selected and both cost cells
            // start at 0. Their headers and total labels are hidden.
            if (modH0401YA.gintIni下代表示 == 0)
            {
                //ﾃﾝﾌﾟﾚｰﾄの取得
                objTempRow = mrsMeisai.Template;
                // The changes are made on the template and then assigned back, so rows created
                // afterwards carry them.
                objTempRow.Row.Cells["DKIN"].Selectable = false;
                objTempRow.Row.Cells["DKIN"].Value = 0;
                objTempRow.Row.Cells["DKEI"].Value = 0;
                //ﾃﾝﾌﾟﾚｰﾄの設定
                mrsMeisai.Template = objTempRow;

                //下代表示にチェックされていない場合は、画面のラベル 下代/計 を表示しない
                mrsMeisai.ColumnHeaders[0].Cells["ColumnHeaderCell14"].Value = "";
                // ColumnHeaderCell14 and ColumnHeaderCell15 are the 下代 and 下代計 headers set up in
                // the constructor.
                mrsMeisai.ColumnHeaders[0].Cells["ColumnHeaderCell15"].Value = "";
                lblDKEI.Visible = false;
                lblTDkei.Visible = false;
            }
        }
        //*************************************************************************
        //機　能：XMLの情報を読み込む
        //引　数：なし
        //戻り値：なし
        //機能説明：初期画面情報をXMLファイルから読み込みグローバル変数に格納する
        //************************************************************************************
        private void subXml_画面定義_Read()
        {
            StreamReader srFileStream = null;
            XmlSerializer srXML;
            string strFileName = "";
            strFileName = modH0401YA.gstrAPL_PATH + C_FILE_MyXML;
            srXML = new XmlSerializer(typeof(XmlData));
            //ｵﾌﾞｼﾞｪｸﾄに変換（XMLファイルからXMLDataオブジェクトに変換）
            try
            {
                //Fileを開く
                srFileStream = new StreamReader(strFileName, Encoding.Default);
                // Encoding.Default reads the file in the system's default code page, so the file
                // must be saved in it.
                mXml画面定義 = (XmlData)srXML.Deserialize(srFileStream);
                srFileStream.Close();
                subXml_to_項目Data();
                sub画面項目セット処理();
            }
            catch (Exception)
            {
                // Any failure here ends the whole process with exit code 0, including a short
                // field list or a bad number in sub各項目定義変換処理. F設定 calls this at run time too, so a
                // broken file then closes the running screen. The reader may already be closed
                // when a later step fails; closing it again has no effect.
                srFileStream?.Close();
                string strMSG = "";
                strMSG = "運用設定情報の取得エラー" + "\r\n" + "プログラムを終了します";
                MessageBox.Show(strMSG, "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.Exit(0);
            }
        }
        //*************************************************************************
        //機　能：XMLの配列情報を画面で使用する形に変換する
        //引　数：なし
        //戻り値：なし
        //************************************************************************************
        private void subXml_to_項目Data()
        {
            string[] strData;
            //ヘッダ名称
            modH0401YA.gudt項目Data[0].strName = mXml画面定義.XmlTitle;
            //プリンタ
            modH0401YA.gudt項目Data[1].strName = mXml画面定義.XmlMyPrinter;
            // Fields are split on plain commas, so an item name cannot contain one.
            strData = mXml画面定義.Xml伝票印刷.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.伝票印刷);
            strData = mXml画面定義.Xml出荷店舗.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.出荷店舗);
            strData = mXml画面定義.Xml入荷店舗.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.入荷店舗);
            strData = mXml画面定義.Xml担当者.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.担当者);
            strData = mXml画面定義.Xml備考.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.備考);
            strData = mXml画面定義.Xml処理日付.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.処理日付);
            strData = mXml画面定義.Xml伝票日付.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.伝票日付);
            strData = mXml画面定義.Xml伝票番号.Split(',');
            sub各項目定義変換処理(strData, (int)modH0401YA.KeyCtrl.伝票番号);
        }
        //*************************************************************************
        //機　能：各項目定義XML→項目型変換
        //引　数：ByVal strData
        //        ByVal intI
        //戻り値：なし
        //************************************************************************************
        private void sub各項目定義変換処理(string[] strData, int intI)
        {
            // Each definition needs at least nine comma fields, and fields 1 to 5 must be
            // integers. Fewer fields or a non-number throws, and the caller then ends the program.
            modH0401YA.gudt項目Data[intI].strName = strData[0];
            modH0401YA.gudt項目Data[intI].intLevel = Conversions.ToInteger(strData[1]);
            modH0401YA.gudt項目Data[intI].intInit = Conversions.ToInteger(strData[2]);
            modH0401YA.gudt項目Data[intI].intIndex = Conversions.ToInteger(strData[3]);
            // intTabStop 1 makes the control a tab stop and intFocus 1 gives it first focus.
            // strNewSet is the 新規 default, and strMemo1 is the guidance shown when the control is
            // entered.
            modH0401YA.gudt項目Data[intI].intTabStop = Conversions.ToInteger(strData[4]);
            modH0401YA.gudt項目Data[intI].intFocus = Conversions.ToInteger(strData[5]);
            modH0401YA.gudt項目Data[intI].strNewSet = strData[6].Trim();
            modH0401YA.gudt項目Data[intI].strMemo1 = strData[7].Trim();
            // Only trailing blanks are removed, so leading spaces in the second memo survive.
            modH0401YA.gudt項目Data[intI].strMemo2 = strData[8].TrimEnd();
        }
    }
}
