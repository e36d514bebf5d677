/*
 * Builds two panels and an empty TextBox subclass for the entry screen. The first panel holds 24
 * function buttons, a message line and a progress bar. The second is a navy header panel that
 * paints a title and eight more strings. Callers fill the public arrays (slots 1 to 24, slot 0
 * unused) and then call cntsubFP_Disp to copy those values onto the controls. mcntFP_Init must run
 * first, because it creates the buttons that cntsubFP_Disp writes to. A button click is passed on
 * as its number through mcntFP_Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cntFkeyPanel
{
	//******************************************************************
	//機　能：ファンクションキーパネル（ボタン 1～24 , メッセージ行 , プログレスバー）
	//******************************************************************
	public class cntFkeyPanel : Panel
	{
		/// <summary>
		/// Sized 25 so that button numbers 1 to 24 index the arrays directly; slot 0 is never read.
		/// </summary>
		public bool[] mcntFPintF_FUNC = new bool[25];
		public string[] mcntFPstrL_NAME = new string[25], mcntFPstrB_NAME = new string[25];
		public Color[] mcntFPcolBColor = new Color[25], mcntFPcolFColor = new Color[25];
		public string mcntFPstrMsg = "";
		/// <summary>
		/// Element 0 is the bar's maximum and element 1 its current value; only cntsubFP_Disp(6)
		/// reads them.
		/// </summary>
		public int[] mcntFPintPbar = new int[2];
		public event Action<int> mcntFP_Click;
		Button[] mbtnF = new Button[25];
		Label mlblMsg = new Label { Dock = DockStyle.Top, Height = 22, BorderStyle = BorderStyle.Fixed3D };
		ProgressBar mpgbBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 8 };

		public void mcntFP_Init()
		{
			// Clearing first lets Init run again and replace the earlier buttons instead of adding
			// a second set.
			Controls.Clear();
			Controls.Add(mlblMsg);
			Controls.Add(mpgbBar);
			for (int intI = 1; intI <= 24; intI++)
			{
				// A per-pass copy is captured, so each button reports its own number; capturing
				// intI directly would make every button report 25 after the loop ends.
				int intF = intI;
				mcntFPintF_FUNC[intI] = false;
				mcntFPstrL_NAME[intI] = mcntFPstrB_NAME[intI] = "";
				mcntFPcolBColor[intI] = SystemColors.Control;
				mcntFPcolFColor[intI] = SystemColors.ControlText;
				// Two rows of 12. For example, button 13 gives (12 % 12) * 84 + 4 = Left 4 and (12
				// / 12) * 38 + 26 = Top 64, the start of the second row.
				mbtnF[intI] = new FButton { Left = 4 + (intI - 1) % 12 * 84, Top = 26 + (intI - 1) / 12 * 38, Width = 82, Height = 36, Font = new Font(Font.FontFamily, 8) };
				mbtnF[intI].Click += (s, e) => { if (mcntFP_Click != null) { mcntFP_Click(intF); } };
				Controls.Add(mbtnF[intI]);
			}
		}
		//******************************************************************
		//機　能：表示する（5 = メッセージ , 6 = プログレスバー , その他 = ボタン）
		//******************************************************************
		public void cntsubFP_Disp(int intKind)
		{
			if (intKind == 5)
			{
				mlblMsg.Text = mcntFPstrMsg;
			}
			else if (intKind == 6)
			{
				mpgbBar.Maximum = mcntFPintPbar[0];
				// Maximum is set first and the value is clamped to it, because ProgressBar rejects
				// a Value above Maximum; for example, max 10 and count 15 show 10.
				mpgbBar.Value = Math.Min(mcntFPintPbar[1], mcntFPintPbar[0]);
			}
			else
			{
				// Any kind other than 5 or 6, such as the 0 the form passes, refreshes all 24
				// buttons from the arrays.
				for (int intI = 1; intI <= 24; intI++)
				{
					mbtnF[intI].Text = mcntFPstrL_NAME[intI] + " " + mcntFPstrB_NAME[intI];
					mbtnF[intI].Enabled = mcntFPintF_FUNC[intI];
					// A disabled button always falls back to the system colour, so the custom back
					// colour shows only while the function is enabled.
					mbtnF[intI].BackColor = mcntFPintF_FUNC[intI] ? mcntFPcolBColor[intI] : SystemColors.Control;
					mbtnF[intI].ForeColor = mcntFPcolFColor[intI];
				}
			}
		}
		//フォーカスを取らない（入力中のセルを離れない）ボタン
		class FButton : Button
		{
			/// <summary>
			/// Turning off Selectable keeps a click from moving focus away from the control being
			/// edited.
			/// </summary>
			public FButton() { SetStyle(ControlStyles.Selectable, false); }
		}
	}

	//******************************************************************
	//機　能：ヘッドパネル（名称 , PGID , Version , 店舗 , 端末 , 担当者）
	//******************************************************************
	public class cntHeadPanel : Panel
	{
		public string[] mcntHP_NAME = new string[9];

		public void mcntHP_Init()
		{
			// A new array resets all nine strings to null; string.Join and DrawString then draw
			// nothing for them.
			mcntHP_NAME = new string[9];
			BackColor = Color.Navy;
			ForeColor = Color.White;
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font fntTitle = new Font(Font.FontFamily, 14, FontStyle.Bold))
			{
				e.Graphics.DrawString(mcntHP_NAME[0], fntTitle, Brushes.White, 8, 4);
			}
			// Joins slots 1 to 8 (start 1, count 8) with two spaces and draws them from the middle
			// of the panel, to the right of the bold title taken from slot 0.
			e.Graphics.DrawString(string.Join("  ", mcntHP_NAME, 1, 8), Font, Brushes.White, Width / 2, 10);
		}
	}
}

namespace NnsTextBox
{
	//入力項目のテキストボックス
	public class NnsTextBox : TextBox
	{
	}
}
