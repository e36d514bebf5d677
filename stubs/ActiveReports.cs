// Stand-in for GrapeCity.ActiveReports (a report renderer, not served): Run() lays the rows of the DataSource
// out as pages of text, a page for each group of the GroupHeader's DataField; the viewer shows them and
// printing goes to a plain stand-in printer, a text file beside the program.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.SectionReportModel;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports
{
	public class SectionReport
	{
		public Named<Section> Sections = new Named<Section>();
		public object DataSource;
		public SectionDocument Document = new SectionDocument();

		public void Run()
		{
			Section objGroup = Sections["GroupHeader"];
			foreach (var grp in ((DataTable)DataSource).Rows.Cast<DataRow>().GroupBy(r => objGroup.DataField.Split(',').Aggregate("", (k, f) => k + r[f] + ",")))
			{
				Page objPage = new Page();
				foreach (Section s in Sections)
				{
					foreach (DataRow r in s.Name == "Detail" ? grp.ToArray() : new[] { grp.First() })
					{
						objPage.Lines.AddRange(s.Render(r, grp));
					}
				}
				Document.Pages.Add(objPage);
			}
		}
	}
}

namespace GrapeCity.ActiveReports.SectionReportModel
{
	public class Named<T> : List<T> where T : Named
	{
		public T this[string name] { get { return Find(c => c.Name == name); } }
	}
	public class Named { public string Name; }

	public class Section : Named
	{
		public string DataField;
		public Named<TextBox> Controls = new Named<TextBox>();
		public Section(string name) { Name = name; }

		internal IEnumerable<string> Render(DataRow r, IEnumerable<DataRow> grp)
		{
			StringBuilder[] sbLines = Enumerable.Range(0, Controls.Max(c => c.Top) + 1).Select(i => new StringBuilder()).ToArray();
			foreach (TextBox c in Controls)
			{
				string strText = c.Text;
				if (!string.IsNullOrEmpty(c.DataField))
				{
					object objValue = c.Sum ? grp.Sum(g => Convert.ToDecimal(g[c.DataField])) : r[c.DataField];
					strText = string.Format("{0:" + c.OutputFormat + "}", objValue);
				}
				StringBuilder sb = sbLines[c.Top];
				sb.Append(' ', Math.Max(0, c.Left - sb.Length));
				sb.Append(c.OutputFormat != null ? strText.PadLeft(c.Width) : strText);
			}
			return sbLines.Select(sb => sb.ToString());
		}
	}
	public class TextBox : Named
	{
		public string Text = "", DataField, OutputFormat;
		public int Left, Top, Width;
		public bool Sum;
	}
}

namespace GrapeCity.ActiveReports.Document
{
	public class SectionDocument
	{
		public Printer Printer = new Printer();
		public Pages Pages = new Pages();

		public void Print()
		{
			// Appends every page, each followed by a form feed, to printer.txt beside the program,
			// instead of sending the pages to a printer as ActiveReports does.
			File.AppendAllLines(Printer.FileName, Pages.SelectMany(p => p.Lines.Concat(new[] { "\f" })));
		}
	}

	public class Printer
	{
		public bool Landscape;
		public string FileName { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.txt"); } }
	}

	public class Pages : List<Section.Page>
	{
		public void InsertNew(int index) { Insert(index, new Section.Page()); }
	}
}

namespace GrapeCity.ActiveReports.Document.Section
{
	public enum PageOrientation { Portrait, Landscape }

	public class Page
	{
		public float Height = 8.27f, Width = 11.69f;
		public PageOrientation Orientation;
		public List<string> Lines = new List<string>();
		public void Overlay(Page page) { Lines.AddRange(page.Lines); }
	}
}

namespace GrapeCity.ActiveReports.Viewer.Win
{
	public class Viewer : System.Windows.Forms.TextBox
	{
		Document.SectionDocument mDocument;
		/// <summary>
		/// A read-only multi-line TextBox that shows the pages as plain text with a page-count
		/// line, unlike the ActiveReports viewer, which draws the pages.
		/// </summary>
		public Viewer() { Multiline = true; ReadOnly = true; TabStop = false; ScrollBars = System.Windows.Forms.ScrollBars.Both; WordWrap = false; }
		public Document.SectionDocument Document
		{
			get { return mDocument; }
			set
			{
				mDocument = value;
				Text = string.Join("\r\n", value.Pages.Select((p, i) => "―― " + (i + 1) + " / " + value.Pages.Count + " ――\r\n" + string.Join("\r\n", p.Lines)));
			}
		}
	}
}
