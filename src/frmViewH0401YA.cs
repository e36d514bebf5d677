/*
 * Shows a built report in a viewer that fills the window under a top bar holding the print and
 * close buttons; Viewer1.Document must be set before Print is pressed, because the click handler
 * prints it at once.
 */
using System.Windows.Forms;

namespace H0401YA
{
	//******************************************************************
	//機　能：伝票のプレビュー（印刷すると DialogResult.Yes を返す）
	//******************************************************************
	public class frmViewH0401YA : Form
	{
		public GrapeCity.ActiveReports.Viewer.Win.Viewer Viewer1 = new GrapeCity.ActiveReports.Viewer.Win.Viewer { Dock = DockStyle.Fill, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9) };
		public Button btnPrint = new Button { Text = "印刷", Dock = DockStyle.Right };

		public frmViewH0401YA()
		{
			Text = "伝票プレビュー";
			Font = new System.Drawing.Font(Font.FontFamily, 9);
			Width = 1000;
			Height = 650;
			StartPosition = FormStartPosition.CenterParent;
			Panel pnlButton = new Panel { Dock = DockStyle.Top, Height = 34 };
			pnlButton.Controls.Add(btnPrint);
			// Escape presses this button.
			CancelButton = new Button { Text = "閉じる", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			pnlButton.Controls.Add((Button)CancelButton);
			// The viewer is added before the panel, so it docks after the panel and fills only the
			// space the top panel leaves.
			Controls.Add(Viewer1);
			Controls.Add(pnlButton);
			btnPrint.Click += (s, e) => { Viewer1.Document.Print(); DialogResult = DialogResult.Yes; };
		}
	}
}
