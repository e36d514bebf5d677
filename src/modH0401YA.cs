/*
 * Starts the program and holds its shared state. Main calls subInit, which reads the settings file
 * beside the program, opens one database connection and gives it to the data-access objects.
 * subInit then loads the company's master tables and creates the preview form once, and only after
 * that does Main run the main form. All fields are static, so subInit must finish before other
 * code reads them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Oracle.ManagedDataAccess.Client;

namespace H0401YA
{
	public static class modH0401YA
	{
		/// <summary>
		/// Numbering starts at 2 and each later member adds one, so 出荷店舗 is 3 and 伝票番号 is 9.
		/// </summary>
		public enum KeyCtrl { 伝票印刷 = 2, 出荷店舗, 入荷店舗, 担当者, 備考, 処理日付, 伝票日付, 伝票番号 }
		public enum 処理Mode { 新規 = 1, 変更, 削除 }
		public struct 項目Data
		{
			public string strName, strNewSet, strMemo1, strMemo2;
			public int intLevel, intInit, intIndex, intTabStop, intFocus;
		}
		public struct IniValue
		{
			public decimal decDKINN, decUKINN, decDKIN, decUKIN, decDKINS, decUKINS;
		}

		public const string gstrPGMID = "H0401YA";
		public const int gintKUBN = 1;           //店間移動の区分
		public static string gstrAPL_PATH;
		public static int gintIni会社, gintIni店舗, gintIni端末, gintIni下代表示, gintMAX伝票行, gintSyohnTenpoLock, gint端数処理, gintReReadSyohn;
		public static long glngIni担当者;
		public static bool gblnColorNameType, gblnSizeNameType, gblnUseZAIKO, gblnKosu1;
		public static string gstr伝票種別設定値;
		public static 処理Mode genmMode;
		public static 項目Data[] gudt項目Data = new 項目Data[10];
		public static clsIDOT.ClsIDOT.Data_M[] gudtMeisai = new clsIDOT.ClsIDOT.Data_M[1];
		public static IniValue[] gudtIniValue = new IniValue[1];
		public static DataTable gdtbPrint, gdtbTENPO;
		public static Color gcolB新規 = Color.LightSkyBlue, gcolF新規 = Color.Black, gcolB変更 = Color.LightGreen, gcolF変更 = Color.Black;
		public static Color gcolB削除 = Color.LightPink, gcolF削除 = Color.Red, gcolB印字 = Color.Khaki, gcolF印字 = Color.Black;
		public static Color gcolBフリー = SystemColors.Control, gcolFフリー = SystemColors.ControlText;
		public static clsIDOT.ClsIDOT gobjIDOTZ;
		public static clsSYOHN.mclsSYOHN gobjSYOHN;
		public static clsBUMON.mclsBUMON gobjBumon;
		public static FrmMT2_SYOHN_GET.mFrmMT2_SYOHN_GET gFrmSyohn_Get;
		public static frmViewH0401YA frmViewH0401YA;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			subInit(AppDomain.CurrentDomain.BaseDirectory);
			Application.Run(new frmH0401YA());
		}
		//******************************************************************
		//機　能：設定（プログラムの横の H0401YA.ini）を読み , データベース・マスタ・画面を用意する
		//引　数：strPath = プログラムのフォルダ
		//******************************************************************
		public static void subInit(string strPath)
		{
			// Trimming both slash kinds and then adding one separator leaves exactly one at the
			// end, so "/opt/app" and "/opt/app/" give the same folder path.
			gstrAPL_PATH = strPath.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
			// Only lines with '=' count. The key is the trimmed text before the first '=' and the
			// value is the trimmed rest, so "店舗 = 12" gives key 店舗 and value 12. A repeated key
			// throws.
			Dictionary<string, string> dicIni = File.ReadAllLines(gstrAPL_PATH + gstrPGMID + ".ini")
				.Where(s => s.Contains("=")).ToDictionary(s => s.Split('=')[0].Trim(), s => s.Substring(s.IndexOf('=') + 1).Trim());
			// A missing key throws; a value that is not an integer reads as 0.
			Func<string, int> fncInt = strKey => modMyTool.fncCheck_CInt(dicIni[strKey]);
			gintIni会社 = fncInt("会社");
			gintIni店舗 = fncInt("店舗");
			gintIni端末 = fncInt("端末");
			glngIni担当者 = fncInt("担当者");
			gintIni下代表示 = fncInt("下代表示");
			gintMAX伝票行 = fncInt("最大行数");
			gintSyohnTenpoLock = fncInt("商品店舗ロック");
			// Only 1 turns these on; any other value, or text that does not parse, leaves them
			// false.
			gblnColorNameType = fncInt("カラー名称区分") == 1;
			gblnSizeNameType = fncInt("サイズ名称区分") == 1;
			gblnUseZAIKO = fncInt("在庫表示") == 1;
			gblnKosu1 = fncInt("数量省略") == 1;
			gint端数処理 = fncInt("端数処理");
			gintReReadSyohn = fncInt("商品再読込");
			gstr伝票種別設定値 = dicIni["伝票種別"];

			OracleConnection cn = new OracleConnection("Data Source=" + Path.Combine(gstrAPL_PATH, dicIni["データベース"]));
			// Opened once and not closed here; every object built below shares this connection.
			cn.Open();
			gobjIDOTZ = new clsIDOT.ClsIDOT(cn);
			gobjSYOHN = new clsSYOHN.mclsSYOHN(cn);
			gobjBumon = new clsBUMON.mclsBUMON(cn);
			// Fills the tables that fncGetSIZE_NM and fncGet税込額 read, so it must come before
			// either is used.
			modMyMF_IndexGet.subLoad_MyTable(cn, gintIni会社);
			gdtbTENPO = modMyMF_IndexGet.fncLoad(cn, "TENPO", gintIni会社);
			gFrmSyohn_Get = new FrmMT2_SYOHN_GET.mFrmMT2_SYOHN_GET(cn);
			frmViewH0401YA = new frmViewH0401YA();
		}
		//******************************************************************
		//機　能：サイズ名称を得る
		//引　数：intWidth = 桁数 , intSize = サイズ番号
		//戻り値：名称（桁数で切る , 無い場合は 未登録）
		//******************************************************************
		public static string fncGetSIZE_NM(int intWidth, int intSize)
		{
			// A missing code yields 未登録 before the cut, so width 2 gives 未登; a width past the end
			// of the name returns it whole.
			return Strings.Left(modMyMF_IndexGet.fncGetNM_MyTable(modMyMF_IndexGet.gdtbSIZE, intSize), intWidth);
		}
	}

	//画面定義（H0401YA.xml）: 各項目は "名称,レベル,初期,インデックス,タブストップ,フォーカス,新規値,メモ1,メモ2"
	public class XmlData
	{
		public string XmlTitle, XmlMyPrinter, Xml伝票印刷, Xml出荷店舗, Xml入荷店舗, Xml担当者, Xml備考, Xml処理日付, Xml伝票日付, Xml伝票番号;
	}
}
