/*
 * Reads and writes the lines of transfer slips in table IDOTZ over a connection passed in by the
 * caller. The caller first sets mintKaisya, mstrPGMID, mudtKey and mudtH. fncCmd copies all of
 * these into every command as named parameters, read at the moment the command is built. Writes
 * run inside fncExec, which wraps them in one transaction: it commits on success, and on any
 * exception rolls back and shows the error. Only rows whose DELDATE is 0 or 99999999 count as
 * live. Removal stamps DELDATE with today's date instead of deleting the row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Oracle.ManagedDataAccess.Client;

namespace clsIDOT
{
	//******************************************************************
	//機　能：店間移動テーブル IDOTZ
	//******************************************************************
	public class ClsIDOT
	{
		/// <summary>
		/// One slip line as the screen holds it. FncIdotz_Update writes only JAN, BUMON, COLONO,
		/// SIZENO, the colour and size names, HINBAN, KOSU, DKIN, UKIN, DKEI and UKEI. The other
		/// fields serve the screen, such as intERR and the *_Old values read back from an existing
		/// slip.
		/// </summary>
		public struct Data_M
		{
			public int intLine, intMKUBN, intBGYO, intSIIRE, intMAKER, intBUMON, intABUMON, intITAK, intTAXKUBN, intGYO;
			public int intFRKUBN, intSKUBN, intZKOSIN, intNDATE, intCOLONO, intSIZENO, intKISETU, intSIRTAX, intCLASS, intERR;
			public int intKIKAKCD1, intKIKAKCD2, intKIKAKCD3, intKIKAKCD4, intKIKAKCD5, intKIKAKCD6, intHINKUBN1, intHINKUBN2, intGENKA, intPRES;
			public long lngTANTO, lngJAN, lngJan_Old;
			public decimal decKOSU, decDKIN, decDKINS, decUKIN, decUKINS, decDKEI, decDKEIS, decUKEI, decUKEIS, decTEIKA;
			public decimal decZKOSU_Old, decZDKEI_Old, decZUKEI_Old;
			public string strHINBAN, strNAME, strCOLONAME, strSIZENAME, strBUMONNM, strKISETUNM;
		}
		/// <summary>
		/// Identifies a slip; an intDENP of 0 makes FncIdotz_Update assign the next free number.
		/// </summary>
		public struct Key
		{
			public int intS_DATE, intTENPO, intSEQ, intDDATE, intDENP;
		}
		public struct Data_H
		{
			public int intKUBN, intTNMTNO, intATEN;
			public long lngTANTO;
			public string strMEMO;
		}

		public Key mudtKey;
		public Data_H mudtH;
		public int mintKaisya;
		public string mstrPGMID = "";
		OracleConnection mcn;
		/// <summary>
		/// Appended to WHERE clauses so that lines already stamped with a delete date are ignored.
		/// </summary>
		const string C_有効 = " AND DELDATE IN (0, 99999999)";

		public ClsIDOT(OracleConnection cn) { mcn = cn; }

		//******************************************************************
		//機　能：SQL の結果で表を作り直す
		//戻り値：件数（エラーの時は -1）
		//******************************************************************
		public int FncSQL_DataTable_EXEC(string strSQL, ref DataTable dtb)
		{
			try
			{
				// Clear removes only the rows, so the columns of a reused table stay. The return
				// value is Fill's row count, or -1 after the error message box.
				dtb.Clear();
				return new OracleDataAdapter(new OracleCommand(strSQL, mcn)).Fill(dtb);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
		}
		//******************************************************************
		//機　能：伝票（出荷店舗 , 伝票番号）の明細を読む
		//******************************************************************
		public int FncIdotz_Select(ref DataTable dtb)
		{
			// Reads the live BGYO 0 lines of one slip, keyed by KUBN from mudtH and TENPO and DENP
			// from mudtKey, in line order. A database error is not caught here and reaches the
			// caller.
			OracleCommand cmd = fncCmd("SELECT * FROM IDOTZ WHERE KAISYA = :KAISYA AND KUBN = :KUBN AND TENPO = :TENPO AND DENP = :DENP AND BGYO = 0" + C_有効 + " ORDER BY GYO");
			return new OracleDataAdapter(cmd).Fill(dtb);
		}
		//******************************************************************
		//機　能：印刷待ち（DENPR = 1）の伝票を印刷済にする
		//引　数：intKubnFrom～intKubnTo = 区分
		//******************************************************************
		public bool FncIdotz_Update_DENPR(int intKubnFrom, int intKubnTo)
		{
			// Affects every waiting (DENPR 1) slip of the company with KUBN in the range, not one
			// slip; new lines are inserted with DENPR 1.
			OracleCommand cmd = fncCmd("UPDATE IDOTZ SET DENPR = 0, PGMID = :PGMID WHERE KAISYA = :KAISYA AND KUBN BETWEEN :KFROM AND :KTO AND DENPR = 1");
			cmd.Parameters.Add("KFROM", intKubnFrom);
			cmd.Parameters.Add("KTO", intKubnTo);
			return fncExec(() => cmd.ExecuteNonQuery());
		}
		//******************************************************************
		//機　能：伝票を書く（1 = 新規 , 2 = 変更：旧明細を削除して書き直す , 3 = 削除）
		//引　数：udtM = 書く明細
		//戻り値：True = 正常（mudtKey に伝票のキー）
		//******************************************************************
		public bool FncIdotz_Update(int intMode, Data_M[] udtM)
		{
			return fncExec(() =>
			{
				OracleCommand cmd;
				if (intMode != 1)
				{
					// Modes 2 and 3 first stamp every live line of the slip with today's date as a
					// yyyyMMdd integer, which takes those lines out of C_有効 queries.
					cmd = fncCmd("UPDATE IDOTZ SET DELDATE = :DELDATE, PGMID = :PGMID WHERE KAISYA = :KAISYA AND KUBN = :KUBN AND TENPO = :TENPO AND DENP = :DENP" + C_有効);
					cmd.Parameters.Add("DELDATE", int.Parse(DateTime.Today.ToString("yyyyMMdd")));
					cmd.ExecuteNonQuery();
				}
				if (intMode == 3)
				{
					// Delete mode stops after stamping; only new and change go on to insert lines.
					return;
				}
				// SEQ is the next number for the company, processing date and store; NVL gives 1
				// when there is no row, and a highest SEQ of 4 gives 5. It must be stored in
				// mudtKey before the inserts below, because fncCmd reads the key when each command
				// is built.
				mudtKey.intSEQ = Convert.ToInt32(fncCmd("SELECT NVL(MAX(SEQ), 0) + 1 FROM IDOTZ WHERE KAISYA = :KAISYA AND S_DATE = :S_DATE AND TENPO = :TENPO").ExecuteScalar());
				// A change keeps its DENP, so the new lines take the place of the stamped ones
				// under the same slip number; only a new slip with DENP 0 gets MAX + 1 for its
				// company, KUBN and store.
				if (mudtKey.intDENP == 0)
				{
					mudtKey.intDENP = Convert.ToInt32(fncCmd("SELECT NVL(MAX(DENP), 0) + 1 FROM IDOTZ WHERE KAISYA = :KAISYA AND KUBN = :KUBN AND TENPO = :TENPO").ExecuteScalar());
				}
				// Lines are renumbered GYO 1, 2, 3 in array order, whatever their old GYO was.
				// Each is inserted live (DELDATE 0), waiting for print (DENPR 1) and with BGYO 0,
				// which is what FncIdotz_Select reads.
				for (int intI = 0; intI < udtM.Length; intI++)
				{
					cmd = fncCmd("INSERT INTO IDOTZ (KAISYA, KUBN, S_DATE, TENPO, SEQ, TNMTNO, DDATE, DENP, GYO, BGYO, ATEN, TANTO, JAN, BUMON, COLONO, SIZENO, COLOR, SSIZE, HINBAN,"
						+ " KOSU, DKIN, UKIN, DKEI, UKEI, MEMO, DENPR, DELDATE, PGMID) VALUES (:KAISYA, :KUBN, :S_DATE, :TENPO, :SEQ, :TNMTNO, :DDATE, :DENP, :GYO, 0, :ATEN, :TANTO,"
						+ " :JAN, :BUMON, :COLONO, :SIZENO, :COLOR, :SSIZE, :HINBAN, :KOSU, :DKIN, :UKIN, :DKEI, :UKEI, :MEMO, 1, 0, :PGMID)");
					cmd.Parameters.Add("GYO", intI + 1);
					cmd.Parameters.Add("JAN", udtM[intI].lngJAN);
					cmd.Parameters.Add("BUMON", udtM[intI].intBUMON);
					cmd.Parameters.Add("COLONO", udtM[intI].intCOLONO);
					cmd.Parameters.Add("SIZENO", udtM[intI].intSIZENO);
					cmd.Parameters.Add("COLOR", udtM[intI].strCOLONAME);
					cmd.Parameters.Add("SSIZE", udtM[intI].strSIZENAME);
					cmd.Parameters.Add("HINBAN", udtM[intI].strHINBAN);
					cmd.Parameters.Add("KOSU", udtM[intI].decKOSU);
					cmd.Parameters.Add("DKIN", udtM[intI].decDKIN);
					cmd.Parameters.Add("UKIN", udtM[intI].decUKIN);
					cmd.Parameters.Add("DKEI", udtM[intI].decDKEI);
					cmd.Parameters.Add("UKEI", udtM[intI].decUKEI);
					cmd.ExecuteNonQuery();
				}
			});
		}

		//伝票の見出しの値を :名前 のパラメータで渡す
		OracleCommand fncCmd(string strSQL)
		{
			// Every command gets all twelve header parameters, whether its SQL uses them or not,
			// with the values current at this call. A command built before mudtKey changes keeps
			// the old values.
			OracleCommand cmd = new OracleCommand(strSQL, mcn);
			cmd.Parameters.Add("KAISYA", mintKaisya);
			cmd.Parameters.Add("KUBN", mudtH.intKUBN);
			cmd.Parameters.Add("S_DATE", mudtKey.intS_DATE);
			cmd.Parameters.Add("TENPO", mudtKey.intTENPO);
			cmd.Parameters.Add("SEQ", mudtKey.intSEQ);
			cmd.Parameters.Add("TNMTNO", mudtH.intTNMTNO);
			cmd.Parameters.Add("DDATE", mudtKey.intDDATE);
			cmd.Parameters.Add("DENP", mudtKey.intDENP);
			cmd.Parameters.Add("ATEN", mudtH.intATEN);
			cmd.Parameters.Add("TANTO", mudtH.lngTANTO);
			cmd.Parameters.Add("MEMO", mudtH.strMEMO);
			cmd.Parameters.Add("PGMID", mstrPGMID);
			return cmd;
		}

		//一つのトランザクションで実行する（エラーの時は戻してメッセージ）
		bool fncExec(Action subBody)
		{
			// Commit happens only after the whole body has run. Any exception rolls back, shows
			// its message and returns false, so the caller only has to test the result.
			OracleTransaction tr = mcn.BeginTransaction();
			try
			{
				subBody();
				tr.Commit();
				return true;
			}
			catch (Exception ex)
			{
				tr.Rollback();
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
