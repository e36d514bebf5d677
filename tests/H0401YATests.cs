/*
 * Drives the frmH0401YA form against a fresh SQLite copy of the sample data, one temporary
 * directory per test instance. A WinForms timer runs subCloseDialogs on the UI thread while the
 * form is shown, so modal message boxes, the print viewer and the product search dialog get
 * scripted answers and the test does not block. Private form methods are invoked by reflection
 * through Call, and each UI step is followed by Pump so queued messages and timer ticks run before
 * asserting. Results are checked both on the form and by querying the IDOTZ table through Rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using H0401YA;
using Mono.Data.Sqlite;
using Xunit;

// 画面 frmH0401YA を SQLite の見本データで動かし , ダイアログはタイマーで閉じる
public class H0401YATests : IDisposable
{
	/// <summary>
	/// A new GUID per instance keeps the database and the edited xml of one test away from every
	/// other test.
	/// </summary>
	string mstrDir = Path.Combine(Path.GetTempPath(), "h0401ya" + Guid.NewGuid().ToString("N"));
	frmH0401YA frm;
	/// <summary>
	/// Every message box text and viewer text is appended in order, so tests assert on Last() or on
	/// counts.
	/// </summary>
	List<string> mlstMsg = new List<string>();
	DialogResult mdlgAnswer = DialogResult.Yes;
	bool mblnPrint = true;
	string mstrSearch;
	/// <summary>
	/// The 50 ms interval is shorter than one Pump (20 × 5 ms), so each Pump gives the timer at
	/// least one chance to fire.
	/// </summary>
	Timer mtmr = new Timer { Interval = 50 };

	public H0401YATests()
	{
		Directory.CreateDirectory(mstrDir);
		string strBase = AppDomain.CurrentDomain.BaseDirectory;
		foreach (string strFile in new[] { "H0401YA.ini", "H0401YA.xml" })
		{
			File.Copy(Path.Combine(strBase, strFile), Path.Combine(mstrDir, strFile));
		}
		using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(mstrDir, "H0401YA.db")))
		{
			cn.Open();
			// Besides schema and sample data, one extra SYOHN row is added for JAN 4900000000085,
			// which the JAN error test expects to be rejected for its tax class.
			new SqliteCommand(File.ReadAllText(Path.Combine(strBase, "schema.sql")) + File.ReadAllText(Path.Combine(strBase, "sample.sql"))
				+ "INSERT INTO SYOHN VALUES (1,0,4900000000085,'税区分誤り',1,5,100,200,100,200,0,10,'X',0,0,9,'','');", cn).ExecuteNonQuery();
		}
		// The timer starts before subInit and before any form exists, so a dialog raised during
		// startup is also answered.
		mtmr.Tick += subCloseDialogs;
		mtmr.Start();
		// Runs only after the ini, xml and database are in place, because the module is pointed at
		// this directory.
		modH0401YA.subInit(mstrDir);
	}

	public void Dispose()
	{
		// Stopping the timer first keeps a late tick from touching a disposed form.
		mtmr.Stop();
		if (frm != null)
		{
			frm.Dispose();
		}
	}

	void subCloseDialogs(object sender, EventArgs e)
	{
		// The list is copied first because closing a form changes Application.OpenForms during the
		// loop.
		foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
		{
			if (f.GetType().Name == "MessageBoxForm")
			{
				// The box text is read from a non-public field by reflection; a missing field
				// gives a null FieldInfo and the tick throws.
				mlstMsg.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
				// Setting DialogResult on a modal form ends its ShowDialog with that value.
				f.DialogResult = mdlgAnswer;
			}
			else if (f == modH0401YA.frmViewH0401YA && f.Visible)
			{
				mlstMsg.Add(modH0401YA.frmViewH0401YA.Viewer1.Text);
				// With mblnPrint false the viewer is cancelled, so the print tests can check that
				// nothing is marked printed.
				if (mblnPrint) { modH0401YA.frmViewH0401YA.btnPrint.PerformClick(); } else { f.DialogResult = DialogResult.Cancel; }
			}
			else if (f == modH0401YA.gFrmSyohn_Get && f.Visible)
			{
				modH0401YA.gFrmSyohn_Get.txtKey.Text = mstrSearch;
				modH0401YA.gFrmSyohn_Get.subSearch();
				// A null mstrSearch still runs the search with an empty key, then cancels.
				f.DialogResult = mstrSearch == null ? DialogResult.Cancel : DialogResult.OK;
			}
		}
	}

	static void Pump()
	{
		for (int i = 0; i < 20; i++)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(5);
		}
	}

	object Call(string strName, params object[] objArgs)
	{
		// GetMethod returns null for an unknown name; exceptions thrown inside the method arrive
		// wrapped in TargetInvocationException.
		object objResult = typeof(frmH0401YA).GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, objArgs);
		Pump();
		return objResult;
	}

	void subOpen(string strTenpo)
	{
		frm = new frmH0401YA();
		frm.Show();
		Pump();
		frm.txtOutTenpo.Text = strTenpo;
		// Store "" in the startup test leaves only keys 1, 13, 15 and 17 enabled, while "1" also
		// enables 6 to 9.
		Call("subCheck_Tenpo");
	}

	// セルに値を入れて Enter（次のセルへ）
	void subCell(int intRow, string strName, decimal decValue)
	{
		((DataGridView)frm.mrsMeisai).CurrentCell = frm.mrsMeisai.Rows[intRow].Cells[strName];
		// The editing control is cast to NumericUpDown, so this helper works only on numeric
		// cells.
		frm.mrsMeisai.BeginEdit(true);
		Pump();
		((NumericUpDown)frm.mrsMeisai.EditingControl).Value = decValue;
		// Moving to the next cell ends the edit as Enter would, which triggers the form's cell
		// checks and any message box.
		GrapeCity.Win.MultiRow.SelectionActions.MoveToNextCell.Execute(frm.mrsMeisai);
		Pump();
	}

	object[][] Rows(string strSQL)
	{
		using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(mstrDir, "H0401YA.db")))
		{
			cn.Open();
			SqliteDataReader dr = new SqliteCommand(strSQL, cn).ExecuteReader();
			List<object[]> lst = new List<object[]>();
			while (dr.Read())
			{
				object[] obj = new object[dr.FieldCount];
				dr.GetValues(obj);
				lst.Add(obj);
			}
			return lst.ToArray();
		}
	}

	void subNewSlip(params long[] lngJAN)
	{
		// Key 6 starts a new slip; txtInTenpo "2" shows up later as ATEN 2 in the stored row.
		Call("subFkey", 6);
		frm.txtInTenpo.Text = "2";
		for (int intI = 0; intI < lngJAN.Length; intI++)
		{
			subCell(intI, "JAN", lngJAN[intI]);
		}
	}

	[Fact]
	public void 起動_ヘッド_ファンクション_項目名()
	{
		subOpen("");
		Assert.Equal(new[] { "店間移動伝票入力", "H0401YA", "Ver 1.0.0.0", "店舗番号:", "1", "端末番号:", "1", "担当者:", "1" }, frm.CntHP.mcntHP_NAME);
		// Indexes 1 to 24 of mcntFPintF_FUNC are compared, so index 0 is ignored.
		Assert.Equal(new[] { 1, 13, 15, 17 }, Enumerable.Range(1, 24).Where(i => frm.CntFP.mcntFPintF_FUNC[i]));
		Assert.Equal("出荷店舗", ((Label[])typeof(frmH0401YA).GetField("mlblKey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm))[(int)modH0401YA.KeyCtrl.出荷店舗].Text);
		Assert.Equal("伝票印刷", frm.chkPrint.Text);
		Assert.Equal("下代", frm.mrsMeisai.Columns["DKIN"].HeaderText);
		Assert.Same(frm.txtOutTenpo, frm.ActiveControl);
		frm.txtOutTenpo.Text = "1";
		Call("subCheck_Tenpo");
		Assert.Equal(new[] { 1, 6, 7, 8, 9, 13, 15, 17 }, Enumerable.Range(1, 24).Where(i => frm.CntFP.mcntFPintF_FUNC[i]));
		// Shift+F5 設定 は画面定義を読み直す
		File.WriteAllText(Path.Combine(mstrDir, "H0401YA.xml"), File.ReadAllText(Path.Combine(mstrDir, "H0401YA.xml")).Replace("<Xml出荷店舗>出荷店舗", "<Xml出荷店舗>出荷元"));
		Call("subFkey", 17);
		Assert.Equal("出荷元", ((Label[])typeof(frmH0401YA).GetField("mlblKey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm))[(int)modH0401YA.KeyCtrl.出荷店舗].Text);
	}

	[Fact]
	public void 下代表示なし_下代の列と合計を隠す()
	{
		// Set before subOpen, since the form reads it when it opens.
		modH0401YA.gintIni下代表示 = 0;
		subOpen("1");
		Assert.Equal("", frm.mrsMeisai.Columns["DKIN"].HeaderText);
		Assert.Equal("", frm.mrsMeisai.Columns["DKEI"].HeaderText);
		Assert.False(frm.lblDKEI.Visible || frm.lblTDkei.Visible);
	}

	[Fact]
	public void JAN入力_明細と在庫と次の行()
	{
		subOpen("1");
		subNewSlip(4900000000016, 4900000000061);
		Assert.Equal("Tシャツ", frm.mrsMeisai[0, "NM_JAN"].Value);
		Assert.Equal(new object[] { "東京繊維", "TS-001", "衣料", "春夏", "M", "ホワイト", 1m, 2000m, "25" },
			new[] { "SIIRE_NM", "HINBAN_CD", "ITEM", "KISETU", "SIZE_A", "COLOR", "KOSU", "UKIN", "ZAIKO" }.Select(s => frm.mrsMeisai[0, s].Value));
		Assert.Equal("ｾｯﾄ商品 管理外", frm.mrsMeisai[1, "ZAIKO"].Value);
		// Two filled rows plus one empty row waiting for input.
		Assert.Equal(3, frm.mrsMeisai.RowCount);
		// 商品検索で選ぶ
		mstrSearch = "MG-200";
		((DataGridView)frm.mrsMeisai).CurrentCell = frm.mrsMeisai.Rows[2].Cells["JAN"];
		Pump();
		// Key 11 with the cursor on a JAN cell opens the search dialog, and the timer enters
		// MG-200.
		Call("subFkey", 11);
		Assert.Equal("マグカップ", frm.mrsMeisai[2, "NM_JAN"].Value);
	}

	[Fact]
	public void JAN入力_誤りは止める()
	{
		subOpen("1");
		subNewSlip(4900000000092);
		Assert.Equal(new[] { "商品マスタに登録されていません。" }, mlstMsg);
		Assert.Equal("JAN", frm.mrsMeisai.CurrentCell.Name);
		subCell(0, "JAN", 4900000000017);
		Assert.Contains("チェックデジット", mlstMsg.Last());
		subCell(0, "JAN", 4900000000085);
		Assert.Equal("商品の税区分が正しくありません。", mlstMsg.Last());
		subCell(0, "JAN", 4900000000085);
		// Entering the same wrong JAN twice must show the message twice and add no row.
		Assert.Equal(2, mlstMsg.Count(s => s.StartsWith("商品の税区分")));
		Assert.Equal(1, frm.mrsMeisai.RowCount);
		Call("subFkey", 3);
		Assert.Equal(0, frm.mrsMeisai.RowCount);
		Assert.True(frm.CntFP.mcntFPintF_FUNC[6]);
	}

	[Fact]
	public void 数量と上代の変更_行と合計を計算し直す()
	{
		subOpen("1");
		subNewSlip(4900000000016, 4900000000030);
		subCell(0, "KOSU", 3);
		subCell(1, "UKIN", 900);
		// Row 0: 3 × 2000 = 6000; row 1: 1 × 900 = 900.
		Assert.Equal(6000m, frm.mrsMeisai[0, "UKEI"].Value);
		// gudtMeisai is indexed one above the grid row, so grid row 1 is index 2; 900 at 10% gives
		// 990.
		Assert.Equal(990m, modH0401YA.gudtMeisai[2].decUKINS);
		// Quantity 3 + 1 = 4 and UKEI 6000 + 900 = 6900.
		Assert.Equal(new[] { "4", "3,400", "6,900" }, new[] { frm.lblTKosu.Text, frm.lblTDkei.Text, frm.lblTUkei.Text });
	}

	[Fact]
	public void 税込額_日付と端数と軽減税率()
	{
		Assert.Equal(105m, modMyTool.fncGet税込額(100, 0, 1, 20140331));
		Assert.Equal(108m, modMyTool.fncGet税込額(100, 0, 1, 20190930));
		Assert.Equal(110m, modMyTool.fncGet税込額(100, 0, 1, 20191001));
		Assert.Equal(108m, modMyTool.fncGet税込額(100, 0, 3, 20191001));
		// 15 at 10% is 16.5; rounding mode 0 gives 16, modes 1 and 2 give 17.
		Assert.Equal(new[] { 16m, 17m, 17m }, new[] { 0, 1, 2 }.Select(i => modMyTool.fncGet税込額(15, i, 1, 20200101)));
		Assert.True(modMyTool.fncCheckJAN_Tool("49000009", true) && modMyTool.fncCheckJAN_Tool("12345", true));
		Assert.False(modMyTool.fncCheckJAN_Tool("49000008", true));
	}

	[Fact]
	public void 税区分_内税_外税_非課税_部門()
	{
		subOpen("1");
		subNewSlip(4900000000016, 4900000000030, 4900000000054, 4900000000023, 4900000000047);
		// gudtIniValue is also one-based, so Skip(1) takes the five entered rows.
		Assert.Equal(new[] { 2000m, 880m, 1000m, 5000m, 1080m }, modH0401YA.gudtIniValue.Skip(1).Take(5).Select(u => u.decUKINN));
	}

	string[] Idotz(string strWhere)
	{
		// DELDATE > 0 is returned as 0 or 1, and columns are joined with '|'.
		return Rows("SELECT DENP, GYO, JAN, KOSU, UKEI, DENPR, DELDATE > 0 FROM IDOTZ WHERE " + strWhere + " ORDER BY DENP, GYO, SEQ").Select(r => string.Join("|", r)).ToArray();
	}

	void subRegister(params long[] lngJAN)
	{
		subNewSlip(lngJAN);
		// Printing is switched off so registering opens no viewer.
		frm.chkPrint.Checked = false;
		Call("subFkey", 12);
	}

	[Fact]
	public void 登録_明細を書き_空や誤りは断る()
	{
		subOpen("1");
		subNewSlip();
		Call("subFkey", 12);
		Assert.Equal("登録する明細がありません。", mlstMsg.Last());
		subCell(0, "JAN", 4900000000092);
		Call("subFkey", 12);
		Assert.Equal("明細に誤りがあります。", mlstMsg.Last());
		Call("subFkey", 3);
		subNewSlip(4900000000016, 4900000000030);
		subCell(0, "KOSU", 2);
		frm.chkPrint.Checked = false;
		frm.txtBiko.Text = "至急";
		Call("subFkey", 12);
		Assert.Equal("1", frm.txtDenp.Text);
		// Row 1 has KOSU 2 and UKEI 4000 = 2 × 2000; DENPR 1 means waiting for print.
		Assert.Equal(new[] { "1|1|4900000000016|2|4000|1|0", "1|2|4900000000030|1|800|1|0" }, Idotz("1 = 1"));
		// The stored date is compared with today's date in yyyyMMdd form.
		Assert.Equal("1|1|20261213|1|1|2|1|ホワイト|M|至急|H0401YA".Replace("20261213", DateTime.Today.ToString("yyyyMMdd")),
			string.Join("|", Rows("SELECT KUBN, TENPO, S_DATE, SEQ, TNMTNO, ATEN, TANTO, COLOR, SSIZE, MEMO, PGMID FROM IDOTZ WHERE GYO = 1")[0]));
		Assert.Equal(0, frm.mrsMeisai.RowCount);
		Call("subFkey", 13);
		Assert.Same(frm.txtTanto, frm.ActiveControl);
	}

	[Fact]
	public void 変更_読み直して削除行を除き書き直す()
	{
		subOpen("1");
		subRegister(4900000000016, 4900000000030, 4900000000023);
		Call("subFkey", 7);
		frm.txtDenp.Text = "9";
		Call("sub伝票読込");
		Assert.Equal("該当する伝票がありません。", mlstMsg.Last());
		frm.txtDenp.Text = "1";
		Call("sub伝票読込");
		// Three saved rows come back, followed by one empty row.
		Assert.Equal(new object[] { "Tシャツ", "マグカップ", "セーター", null }, Enumerable.Range(0, 4).Select(i => frm.mrsMeisai[i, "NM_JAN"].Value));
		Assert.Equal(3, modH0401YA.gudtMeisai[3].intGYO);
		frm.mrsMeisai[1, "chkDelete"].Value = true;
		subCell(2, "KOSU", 4);
		Call("subFkey", 12);
		// The deleted row is left out and the remaining two are renumbered GYO 1 and 2; UKEI is 4
		// × 5000 = 20000.
		Assert.Equal(new[] { "1|1|4900000000016|1|2000|1|0", "1|2|4900000000023|4|20000|1|0" }, Idotz("DELDATE = 0"));
		// All three old rows stay in the table with DELDATE set.
		Assert.Equal(3, Idotz("DELDATE > 0").Length);
	}

	[Fact]
	public void 変更_商品の無い行は橙で登録しない()
	{
		subOpen("1");
		subRegister(4900000000016, 4900000000030);
		// Removing a product from the master makes its saved row orange when the slip is read
		// back.
		Rows("DELETE FROM SYOHN WHERE CD = 4900000000030");
		Call("subFkey", 7);
		frm.txtDenp.Text = "1";
		Call("sub伝票読込");
		Assert.Equal(System.Drawing.Color.Orange, frm.mrsMeisai.Rows[1].Cells[0].Style.BackColor);
		Call("subFkey", 12);
		Assert.Equal("2行目の商品が登録されていません。JANコードを入れ直して下さい。", mlstMsg.Last());
		subCell(1, "JAN", 4900000000054);
		Assert.Equal(System.Drawing.Color.GreenYellow, frm.mrsMeisai.Rows[1].Cells[0].Style.BackColor);
		Call("subFkey", 12);
		Assert.Equal(new[] { "1|1|4900000000016|1|2000|1|0", "1|2|4900000000054|1|1000|1|0" }, Idotz("DELDATE = 0"));
	}

	[Fact]
	public void 削除_確認して伝票の全行を消す()
	{
		subOpen("1");
		subRegister(4900000000016, 4900000000030);
		Call("subFkey", 8);
		frm.txtDenp.Text = "1";
		Call("sub伝票読込");
		mdlgAnswer = DialogResult.No;
		Call("subFkey", 12);
		// Answering No leaves every row undeleted.
		Assert.Empty(Idotz("DELDATE > 0"));
		mdlgAnswer = DialogResult.Yes;
		Call("subFkey", 12);
		Assert.Equal("この伝票を削除します。よろしいですか？", mlstMsg.Last());
		Assert.Empty(Idotz("DELDATE = 0"));
	}

	[Fact]
	public void 印刷_待ちの伝票を種別ごとに印刷し印刷済にする()
	{
		subOpen("1");
		subRegister(4900000000016, 4900000000030);
		subRegister(4900000000023);
		mblnPrint = false;
		Call("subFkey", 9);
		string strView = mlstMsg.Last();
		Assert.Equal(4, strView.Split('―').Length / 4);
		Assert.Contains("店控", strView);
		Assert.Contains("入荷店控", strView);
		Assert.Contains("マグカップ", strView);
		// A cancelled viewer must leave all three rows waiting for print.
		Assert.Equal(3, Idotz("DENPR = 1").Length);
		mblnPrint = true;
		Call("subFkey", 9);
		Assert.Empty(Idotz("DENPR = 1"));
		Call("subFkey", 9);
		// After printing, a third run finds nothing to print.
		Assert.Equal("印刷する伝票はありません。", mlstMsg.Last());
	}

	[Fact]
	public void 印刷_実行後の伝票印刷と印刷クリア()
	{
		subOpen("1");
		subNewSlip(4900000000016);
		frm.chkPrint.Checked = true;
		mblnPrint = false;
		Call("subFkey", 12);
		Assert.Contains("Tシャツ", mlstMsg.Last());
		// Key 15 asks for confirmation and then marks the waiting slips as printed.
		Call("subFkey", 15);
		Assert.Equal("印刷待ちの伝票を印刷済にします。よろしいですか？", mlstMsg.Last());
		Assert.Empty(Idotz("DENPR = 1"));
	}
}
