/*
 * Looks up products, stock and departments over a connection passed in by the caller. mclsSYOHN
 * reads a product for a store, falling back to the company-wide row with TENPO 0. It joins in that
 * store's stock and copies the columns into its Data struct by matching field names. A second
 * method reads only the stock count. mclsBUMON reads a department's name and SIRTAX value. Both
 * lookups take their key from element 0 of their public array and write the result back into it.
 * The caller must therefore allocate that array, with at least one element, and fill the key
 * fields before calling.
 */
using System;
using System.Data;
using System.Reflection;
using Oracle.ManagedDataAccess.Client;

namespace clsSYOHN
{
	//******************************************************************
	//機　能：商品マスタ SYOHN
	//******************************************************************
	public class mclsSYOHN
	{
		public struct Data
		{
			public int mintKAISYA, mintTENPO, mintBUMON, mintSIRTAX, mintSETKUB, mintSIIRE, mintMAKER, mintITAK, mintCOLONO, mintSIZENO, mintKISETU, mintCLASS;
			public int mintKIKAKCD1, mintKIKAKCD2, mintKIKAKCD3, mintKIKAKCD4, mintKIKAKCD5, mintKIKAKCD6, mintHINKUBN1, mintHINKUBN2, mintGENKA, mintPRES;
			public long mlngCD;
			public decimal mdecDKIN, mdecUKIN, mdecDKINS, mdecUKINS, mdecZKOSU, mdecTEIKA;
			public string mstrHINBAN, mstrNM, mstrCOLOR, mstrSSIZE;
		}

		public Data[] mudtSYOHN;
		public int mintKaisya, mintTenpo;
		public long mlngCd;
		public decimal mdecZKOSU;
		OracleConnection mcn;

		public mclsSYOHN(OracleConnection cn) { mcn = cn; }

		//******************************************************************
		//機　能：mudtSYOHN[0] の会社・店舗・コードの商品を読む（店舗に無い時は会社共通 TENPO 0）
		//戻り値：True = 有り（在庫はその店舗の数）
		//******************************************************************
		public bool fnc商品_get()
		{
			DataTable dtb = new DataTable();
			// The outer joins ((+)) match ZAIKO on the requested store, not on the product row's
			// store. Stock is therefore that store's count even when the product comes from TENPO
			// 0, and NVL gives 0 when the store has no stock row. TENPO DESC puts the store's own
			// row first when the store number is above 0.
			OracleCommand cmd = new OracleCommand("SELECT S.*, NVL(Z.ZKOSU, 0) AS ZKOSU FROM SYOHN S, ZAIKO Z WHERE S.KAISYA = :KAISYA AND S.TENPO IN (:TENPO, 0) AND S.CD = :CD"
				+ " AND S.KAISYA = Z.KAISYA(+) AND :TENPO = Z.TENPO(+) AND S.CD = Z.CD(+) ORDER BY S.TENPO DESC", mcn);
			cmd.Parameters.Add("KAISYA", mudtSYOHN[0].mintKAISYA);
			cmd.Parameters.Add("TENPO", mudtSYOHN[0].mintTENPO);
			cmd.Parameters.Add("CD", mudtSYOHN[0].mlngCD);
			if (new OracleDataAdapter(cmd).Fill(dtb) == 0)
			{
				return false;
			}
			//列名で終わる項目（mintBUMON , mdecDKIN …）へ移す
			object objData = mudtSYOHN[0];
			foreach (DataColumn dtc in dtb.Columns)
			{
				foreach (FieldInfo fld in typeof(Data).GetFields())
				{
					// Substring(4) strips the four-letter prefix, so mdecDKIN matches column DKIN
					// and mdecZKOSU matches the ZKOSU alias. The match is case-sensitive. Columns
					// with no matching field are skipped, and each value is converted to the
					// field's type.
					if (fld.Name.Substring(4) == dtc.ColumnName)
					{
						fld.SetValue(objData, Convert.ChangeType(dtb.Rows[0][dtc], fld.FieldType));
					}
				}
			}
			mudtSYOHN[0] = (Data)objData;
			return true;
		}
		//******************************************************************
		//機　能：mintKaisya , mintTenpo , mlngCd の在庫数を mdecZKOSU に得る
		//******************************************************************
		public bool Fnc在庫取得()
		{
			OracleCommand cmd = new OracleCommand("SELECT ZKOSU FROM ZAIKO WHERE KAISYA = :KAISYA AND TENPO = :TENPO AND CD = :CD", mcn);
			cmd.Parameters.Add("KAISYA", mintKaisya);
			cmd.Parameters.Add("TENPO", mintTenpo);
			cmd.Parameters.Add("CD", mlngCd);
			object objZKOSU = cmd.ExecuteScalar();
			// ExecuteScalar returns null when no ZAIKO row exists; the count is then 0 and the
			// method returns false.
			mdecZKOSU = objZKOSU == null ? 0 : Convert.ToDecimal(objZKOSU);
			return objZKOSU != null;
		}
	}
}

namespace clsBUMON
{
	//******************************************************************
	//機　能：部門マスタ BUMON
	//******************************************************************
	public class mclsBUMON
	{
		public struct Data
		{
			public int mintKAISYA, mintCD, mintSIRTAX;
			public string mstrNM;
		}

		public Data[] mudtBUMON;
		OracleConnection mcn;

		public mclsBUMON(OracleConnection cn) { mcn = cn; }

		//機　能：mudtBUMON[0] の会社・コードの部門を読む
		public bool fnc部門_get()
		{
			DataTable dtb = new DataTable();
			// Returns false and leaves mudtBUMON[0] unchanged when the company and code have no
			// row; otherwise only the first row's NM and SIRTAX are copied.
			OracleCommand cmd = new OracleCommand("SELECT NM, SIRTAX FROM BUMON WHERE KAISYA = :KAISYA AND CD = :CD", mcn);
			cmd.Parameters.Add("KAISYA", mudtBUMON[0].mintKAISYA);
			cmd.Parameters.Add("CD", mudtBUMON[0].mintCD);
			if (new OracleDataAdapter(cmd).Fill(dtb) == 0)
			{
				return false;
			}
			mudtBUMON[0].mstrNM = dtb.Rows[0]["NM"].ToString();
			mudtBUMON[0].mintSIRTAX = Convert.ToInt32(dtb.Rows[0]["SIRTAX"]);
			return true;
		}
	}
}
