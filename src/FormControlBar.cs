/*
 * Title-bar buttons for a window: three labels minimise, toggle maximise and close whichever form
 * contains the control, found with FindForm at click time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace peldetra
{
	public class FormControlBar : UserControl
	{
		private Label btnMin;

		private Label btnMax;

		private Label btnClose;

		public FormControlBar()
		{
			this.InitializeComponent();
		}

		private void btnMin_Click(object sender, EventArgs e)
		{
			base.FindForm().WindowState = FormWindowState.Minimized;
		}

		private void btnMax_Click(object sender, EventArgs e)
		{
			Form form = base.FindForm();
			// Only Maximized goes back to Normal; Normal and Minimized both become Maximized.
			form.WindowState = (form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			base.FindForm().Close();
		}

		private void InitializeComponent()
		{
			this.btnMin = new Label();
			this.btnMax = new Label();
			this.btnClose = new Label();
			base.SuspendLayout();
			this.btnMin.ForeColor = Color.White;
			this.btnMin.Location = new System.Drawing.Point(0, 0);
			this.btnMin.Name = "btnMin";
			this.btnMin.Size = new System.Drawing.Size(27, 30);
			this.btnMin.Text = "—";
			this.btnMin.TextAlign = ContentAlignment.MiddleCenter;
			this.btnMin.Click += new EventHandler(this.btnMin_Click);
			this.btnMax.ForeColor = Color.White;
			this.btnMax.Location = new System.Drawing.Point(27, 0);
			this.btnMax.Name = "btnMax";
			this.btnMax.Size = new System.Drawing.Size(27, 30);
			this.btnMax.Text = "□";
			this.btnMax.TextAlign = ContentAlignment.MiddleCenter;
			this.btnMax.Click += new EventHandler(this.btnMax_Click);
			this.btnClose.ForeColor = Color.White;
			this.btnClose.Location = new System.Drawing.Point(54, 0);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(27, 30);
			this.btnClose.Text = "×";
			this.btnClose.TextAlign = ContentAlignment.MiddleCenter;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			base.Controls.Add(this.btnMin);
			base.Controls.Add(this.btnMax);
			base.Controls.Add(this.btnClose);
			base.Name = "FormControlBar";
			base.Size = new System.Drawing.Size(83, 30);
			base.ResumeLayout(false);
		}
	}
}
