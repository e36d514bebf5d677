/*
 * Shared helpers: lenient number parsing, a JAN check-digit test and a tax-inclusive amount by
 * date and department. modMyMF_IndexGet loads per-company master tables into static DataTables
 * that the name and tax lookups read, so subLoad_MyTable must run before those lookups.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Oracle.ManagedDataAccess.Client;

namespace H0401YA
{
	public static class modMyTool
	{
		//******************************************************************
		//機　能：文字列を数値に変換する（数値でない場合は 0）
		//******************************************************************
		public static int fncCheck_CInt(string strData)
		{
			int intData;
			// Prefixing "" turns null into an empty string, so null, blank, non-numeric or
			// out-of-range text all give 0; " 12 " gives 12 and "1.5" gives 0.
			return int.TryParse(("" + strData).Trim(), out intData) ? intData : 0;
		}
		public static long fncCheck_CLng(string strData)
		{
			long lngData;
			return long.TryParse(("" + strData).Trim(), out lngData) ? lngData : 0;
		}
		//******************************************************************
		//機　能：JANコード（EAN-13 / EAN-8）のチェックデジットを検査する
		//引　数：strCode = 商品コード , blnCancel = True の時はメッセージを出さない
		//戻り値：True = 正常（13桁・8桁以外はインストアコードとして通す）
		//******************************************************************
		public static bool fncCheckJAN_Tool(string strCode, bool blnCancel)
		{
			int intSum = 0;
			// Any other length, including empty, passes unchecked; a null code throws.
			if (strCode.Length != 13 && strCode.Length != 8)
			{
				return true;
			}
			//チェックデジットの左隣から奇数桁目を 3 倍する
			for (int intI = 1; intI < strCode.Length; intI++)
			{
				// For 4901234567894, the twelve digits weighted 3, 1, 3, … from the right sum to
				// 126, and (10 - 6) % 10 = 4 matches the last digit.
				intSum += (strCode[strCode.Length - 1 - intI] - '0') * (intI % 2 == 1 ? 3 : 1);
			}
			if ((10 - intSum % 10) % 10 == strCode[strCode.Length - 1] - '0')
			{
				return true;
			}
			if (!blnCancel)
			{
				MessageBox.Show("JANコードのチェックデジットが正しくありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return false;
		}
		//******************************************************************
		//機　能：税込額を求める
		//引　数：decKin = 税抜額 , intHasu = 端数処理（0 = 切捨 , 1 = 四捨五入 , 2 = 切上）
		//        intBumon = 部門（軽減税率の判定） , intDate = 日付（yyyymmdd）
		//******************************************************************
		public static decimal fncGet税込額(decimal decKin, int intHasu, int intBumon, int intDate)
		{
			// Before 20140401 the rate is 5. Before 20191001, or for a department with KEIGEN = 1,
			// it is 8; otherwise it is 10. The department is looked up only from 20191001 on.
			int intRate = 10;
			if (intDate < 20140401)
			{
				intRate = 5;
			}
			else if (intDate < 20191001 || modMyMF_IndexGet.gdtbBUMON.Select("KEIGEN = 1 AND CD = " + intBumon).Length > 0)
			{
				intRate = 8;
			}
			// For 1234 at 10% the raw value is 1357.4. Mode 1 gives 1357, mode 2 gives 1358, and
			// any other mode truncates to 1357. For -1234, mode 2 gives -1358, rounding away from
			// zero.
			decimal decZei = decKin * (100 + intRate) / 100;
			switch (intHasu)
			{
				case 1:
					return Math.Round(decZei, MidpointRounding.AwayFromZero);
				case 2:
					return Math.Sign(decZei) * Math.Ceiling(Math.Abs(decZei));
				default:
					return Math.Truncate(decZei);
			}
		}
	}

	public static class modMyMF_IndexGet
	{
		public static DataTable gdtbBUMON, gdtbCOLOR, gdtb季節, gdtbSIIRE, gdtbSIZE;

		//******************************************************************
		//機　能：会社のマスタを読み込む
		//******************************************************************
		public static void subLoad_MyTable(OracleConnection cn, int intKaisya)
		{
			gdtbBUMON = fncLoad(cn, "BUMON", intKaisya);
			gdtbCOLOR = fncLoad(cn, "COLOR", intKaisya);
			gdtb季節 = fncLoad(cn, "KISETU", intKaisya);
			gdtbSIIRE = fncLoad(cn, "SIIRE", intKaisya);
			gdtbSIZE = fncLoad(cn, "SIZE", intKaisya);
		}
		public static DataTable fncLoad(OracleConnection cn, string strTable, int intKaisya)
		{
			DataTable dtb = new DataTable();
			// The table name is joined into the SQL text while the company is bound as a
			// parameter; each table needs a KAISYA column.
			OracleCommand cmd = new OracleCommand("SELECT * FROM " + strTable + " WHERE KAISYA = :KAISYA", cn);
			cmd.Parameters.Add("KAISYA", intKaisya);
			new OracleDataAdapter(cmd).Fill(dtb);
			return dtb;
		}
		//******************************************************************
		//機　能：マスタからコードの名称を得る
		//戻り値：名称（無い場合は 未登録）
		//******************************************************************
		public static string fncGetNM_MyTable(DataTable dtb, object objCode)
		{
			// Text that is not numeric throws in the conversion; when several rows match, the
			// first row's NM is used.
			DataRow[] dtr = dtb.Select("CD = " + Conversions.ToLong(objCode));
			return dtr.Length == 0 ? "未登録" : dtr[0]["NM"].ToString();
		}
	}

	public static class modMessage
	{
		public const string gstrMsg商品未登録 = "商品マスタに登録されていません。";
		public const string gstrMsg部門未登録 = "部門マスタに登録されていません。";
		public const string gstrMsg税区分不正 = "商品の税区分が正しくありません。";
	}
}
