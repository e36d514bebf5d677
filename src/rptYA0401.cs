/*
 * Builds the slip layout in code. Four sections are created in order, and each TextBox is placed
 * by column (Left) and line (Top), either as fixed text or bound to a DataField. The group
 * header's key fields split the rows into one group per slip. Whether the 下代 columns appear is
 * read from gintIni下代表示 when the report is constructed, so subInit must have run first.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;

namespace H0401YA
{
	//******************************************************************
	//機　能：店間移動伝票（伝票ごとに 1 ページ：見出し , 明細 , 合計）
	//******************************************************************
	public class rptYA0401 : SectionReport
	{
		public rptYA0401()
		{
			Section secPage = subAdd("PageHeader"), secGroup = subAdd("GroupHeader"), secDetail = subAdd("Detail"), secFooter = subAdd("GroupFooter");
			bool bln下代 = modH0401YA.gintIni下代表示 > 0;
			secGroup.DataField = "TENPO,ATEN,DDATE,DENP";
			subText(secPage, "", 0, 0, "＊＊ 店間移動伝票 ＊＊");
			subText(secPage, "txtDENPKIND", 60, 0, "");
			subText(secGroup, "", 0, 0, "出荷店舗:");
			subField(secGroup, "TENPO", 10, 0, 4, "0");
			subField(secGroup, "TENPO_NM", 16, 0, 0, null);
			subText(secGroup, "", 40, 0, "入荷店舗:");
			subField(secGroup, "ATEN", 50, 0, 4, "0");
			subField(secGroup, "ATEN_NM", 56, 0, 0, null);
			subText(secGroup, "", 0, 1, "伝票日付:");
			subField(secGroup, "DDATE", 10, 1, 8, "0");
			subText(secGroup, "", 20, 1, "伝票番号:");
			subField(secGroup, "DENP", 30, 1, 6, "0");
			subText(secGroup, "", 40, 1, "担当者:");
			subField(secGroup, "TANTO", 48, 1, 4, "0");
			subField(secGroup, "TANTO_NM", 54, 1, 0, null);
			subText(secGroup, "", 0, 2, "備考:");
			subField(secGroup, "MEMO", 10, 2, 0, null);
			// The column words in this heading line up with the Left values of the detail fields
			// below, so moving a field means editing this string too; the two 下代 headings are
			// added only along with those columns.
			subText(secGroup, "", 0, 3, "行  JANｺｰﾄﾞ        商品名              品番      部門    ｶﾗｰ     ｻｲｽﾞ    数量    上代    上代計" + (bln下代 ? "    下代    下代計" : ""));
			subField(secDetail, "GYO", 0, 0, 2, "0");
			subField(secDetail, "JAN", 4, 0, 0, null);
			subField(secDetail, "JAN_NM", 18, 0, 0, null);
			subField(secDetail, "HINBAN", 38, 0, 0, null);
			subField(secDetail, "BUMON_NM", 48, 0, 0, null);
			subField(secDetail, "COLOR_NM", 56, 0, 0, null);
			subField(secDetail, "SIZE_NM", 64, 0, 0, null);
			subText(secFooter, "", 48, 0, "合計");
			foreach (Section sec in new[] { secDetail, secFooter })
			{
				// Sum is set only on the footer copy, so the footer shows the group's total while
				// the detail line shows the row's own value.
				subField(sec, "KOSU", 70, 0, 6, "#,##0").Sum = sec == secFooter;
				if (sec == secDetail)
				{
					// Unit prices are added only to the detail, so the footer has no figure under
					// them.
					subField(sec, "UKIN", 78, 0, 6, "#,##0");
				}
				subField(sec, "UKEI", 86, 0, 8, "#,##0").Sum = sec == secFooter;
				if (bln下代)
				{
					if (sec == secDetail)
					{
						subField(sec, "DKIN", 96, 0, 6, "#,##0");
					}
					subField(sec, "DKEI", 104, 0, 8, "#,##0").Sum = sec == secFooter;
				}
			}
		}

		/// <summary>
		/// Sections are listed in the order they are created, which is the order the constructor
		/// calls this in.
		/// </summary>
		Section subAdd(string strName)
		{
			Section sec = new Section(strName);
			Sections.Add(sec);
			return sec;
		}
		void subText(Section sec, string strName, int intLeft, int intTop, string strText)
		{
			sec.Controls.Add(new TextBox { Name = strName, Left = intLeft, Top = intTop, Text = strText });
		}
		/// <summary>
		/// Returns the box so the caller can set Sum on it.
		/// </summary>
		TextBox subField(Section sec, string strField, int intLeft, int intTop, int intWidth, string strFormat)
		{
			TextBox txt = new TextBox { DataField = strField, Left = intLeft, Top = intTop, Width = intWidth, OutputFormat = strFormat };
			sec.Controls.Add(txt);
			return txt;
		}
	}
}
