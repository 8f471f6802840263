/*
 * A modal form for editing two grid steps and a grid line width, each kept in a private field that
 * the public properties read and write. The caller sets TrackBarMin and TrackBarMax before the
 * steps, because the step setters check against them, and then the width. Load pushes the fields
 * into the sliders, text boxes and up-down control and applies the resource strings. Each slider
 * and its text box mirror each other: a Scroll updates the field and the box, a valid typed value
 * updates the slider and the field, and any other text is rewritten to the last accepted step. OK
 * and Cancel only set DialogResult, and the fields keep the edited values either way, so the
 * caller checks the result before reading them.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Dialog for the horizontal and vertical grid step and the line width. Set the properties
	/// before showing it, because Load copies them into the controls; read them back after it
	/// closes.
	/// </summary>
	public class GridStepDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private Button okButton;
		private Button cancelButton;
		private TrackBar horizontalTrackBar;
        private TrackBar verticalTrackBar;
		private TextBox horizontalTextBox;
        private TextBox verticalTextBox;
		private Label gridStepPixLabel;
		private Label verticalLabel;
		private Label horizontalLabel;
        private Label widthLabel;
        private NumericUpDown widthNumericUpDown;

		/// <summary>
		/// The defaults of 1 lie inside the default slider range 1..10 and the width range 1..9, so
		/// Load can assign them even when the caller sets nothing.
		/// </summary>
		private int gridStepH = 1;
		private int gridStepV = 1;
        private int gridWidth = 1;
		
		public GridStepDialog()
		{
			InitializeComponent();

            // Both sliders share the TrackBarMin..TrackBarMax range (1..10 by default), so typed
            // values and the property setters check against the same bounds.
            horizontalTrackBar.Maximum = TrackBarMax;
            horizontalTrackBar.Minimum = TrackBarMin;
            verticalTrackBar.Maximum = TrackBarMax;
            verticalTrackBar.Minimum = TrackBarMin;
		}

		public int GridStepHorizontal
		{
			get { return gridStepH; }
			set
			{
                // The value is later assigned to TrackBar.Value on Load, which throws when out of
                // range. Changing TrackBarMin or TrackBarMax afterwards moves a stored step onto
                // the nearest bound.
                if (value < TrackBarMin || value > TrackBarMax)
                    throw new ArgumentOutOfRangeException("Width");
				gridStepH = value;
				// Mono raises Scroll when the slider's handle is made (before Load), which would
				// copy the slider's own value over the step; the slider holds the step from here on.
				horizontalTrackBar.Value = value;
			}
		}

		public int GridStepVertical
		{
			get { return gridStepV; }
			set
			{
                if (value < TrackBarMin || value > TrackBarMax)
                    throw new ArgumentOutOfRangeException("Width");
				gridStepV = value;
				// Mono raises Scroll when the slider's handle is made (before Load), which would
				// copy the slider's own value over the step; the slider holds the step from here on.
				verticalTrackBar.Value = value;
			}
        }

        /// <summary>
        /// The range 1..9 matches widthNumericUpDown's Minimum and Maximum, so Load's assignment
        /// stays in range. An even value such as 4 is accepted and shown as it is, because
        /// Increment only governs the arrows.
        /// </summary>
        public int GridWidth
        {
            get { return gridWidth; }
            set
            {
                if (value < 1 || value > 9)
                    throw new ArgumentOutOfRangeException("Width");
                gridWidth = value;
            }
        }

        /// <summary>
        /// The new maximum goes to both sliders. The stored steps are then clamped: steps 8 and 3
        /// under a new maximum of 5 become 5 and 3.
        /// </summary>
        protected int m_trackBarMax = 10;
        public int TrackBarMax
        {
            get { return m_trackBarMax; }
            set
            {
                m_trackBarMax = value;
                horizontalTrackBar.Maximum = TrackBarMax;
                verticalTrackBar.Maximum = TrackBarMax;
                gridStepH = Math.Min(Math.Max(gridStepH, TrackBarMin), TrackBarMax);
                gridStepV = Math.Min(Math.Max(gridStepV, TrackBarMin), TrackBarMax);
            }
        }

        /// <summary>
        /// Raising the minimum to 4 lifts a stored step of 2 to 4 and leaves a step of 6 unchanged.
        /// </summary>
        protected int m_trackBarMin = 1;
        public int TrackBarMin
        {
            get { return m_trackBarMin; }
            set
            {
                m_trackBarMin = value;
                horizontalTrackBar.Minimum = TrackBarMin;
                verticalTrackBar.Minimum = TrackBarMin;
                gridStepH = Math.Min(Math.Max(gridStepH, TrackBarMin), TrackBarMax);
                gridStepV = Math.Min(Math.Max(gridStepV, TrackBarMin), TrackBarMax);
            }
        }
		private void GridStepDialog_Load(object sender, EventArgs e)
		{
			// The slider handlers are attached to Scroll, not ValueChanged, so these assignments
			// do not run them. Only the user moving a slider does.
			horizontalTrackBar.Value = this.gridStepH;
			verticalTrackBar.Value = this.gridStepV;
            // When the width differs from the control's current value, this raises ValueChanged,
            // which writes the same width back into gridWidth.
            widthNumericUpDown.Value = this.gridWidth;

			// Setting Text raises TextChanged, which parses the same value back into the slider.
			horizontalTextBox.Text = this.gridStepH.ToString();
			verticalTextBox.Text = this.gridStepV.ToString();

            // Resource strings replace the designer texts each time Load runs. The trailing colon
            // and space after WIDTH come only from this line.
            this.Text = Properties.Resource.GRIDSTEP;
            this.okButton.Text = Properties.Resource.OK;
            this.cancelButton.Text = Properties.Resource.CANCEL;
            this.gridStepPixLabel.Text = Properties.Resource.GRIDSTEPPIX;
            this.verticalLabel.Text = Properties.Resource.VERTICAL;
            this.horizontalLabel.Text = Properties.Resource.HORIZONTAL;
            this.widthLabel.Text = Properties.Resource.WIDTH + ": ";

		}

		/// <summary>
		/// Setting the text box below re-enters HorizontalTextBox_TextChanged, which writes the
		/// same value back to the slider without raising Scroll again.
		/// </summary>
		private void HorizontalTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// The slider's Value always lies within its own Minimum..Maximum, so it is stored
			// without a range check.
			int val = horizontalTrackBar.Value;
			gridStepH = val;
			horizontalTextBox.Text = val.ToString();
		}

		/// <summary>
		/// The vertical counterpart of HorizontalTrackBar_ValueChanged, wired to the vertical
		/// slider's Scroll.
		/// </summary>
		private void VerticalTrackBar_ValueChanged(object sender, EventArgs e)
		{
			int val = verticalTrackBar.Value;
			gridStepV = val;
			verticalTextBox.Text = val.ToString();
		}

		private void HorizontalTextBox_TextChanged(object sender, EventArgs e)
		{
			int val = 0;
			// Text that does not parse, including an empty box, is replaced by the last accepted
			// step. That replacement raises TextChanged again, and this time it parses.
			if (!int.TryParse(horizontalTextBox.Text, out val))
			{
				horizontalTextBox.Text = gridStepH.ToString();
				return;
			}

            // With the default range 1..10, typing "15" reverts the box to the previous step.
            if (val < TrackBarMin || val > TrackBarMax)
		    {
                horizontalTextBox.Text = gridStepH.ToString();
                return;
            }
 
			horizontalTrackBar.Value = val;
			gridStepH = val;
		}

		/// <summary>
		/// Applies the same parse, range and revert steps as HorizontalTextBox_TextChanged to the
		/// vertical step and slider.
		/// </summary>
		private void VerticalTextBox_TextChanged(object sender, EventArgs e)
		{
            int val = 0;
            if (!int.TryParse(verticalTextBox.Text, out val))
            {
                verticalTextBox.Text = gridStepV.ToString();
                return;
            }

            if (val < TrackBarMin || val > TrackBarMax)
            {
                verticalTextBox.Text = gridStepV.ToString();
                return;
            }

            verticalTrackBar.Value = val;
            gridStepV = val;
        }

        /// <summary>
        /// Wired to ValueChanged, so typed values and assignments from code update gridWidth, and
        /// arrow clicks do too.
        /// </summary>
        private void WidthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // With Minimum 1, Increment 2 and Maximum 9, the arrows step through 1, 3, 5, 7, 9.
            int val = (int)widthNumericUpDown.Value;
            this.gridWidth = val;
        }


		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The English Text values set here are placeholders that Load overwrites. The slider
		/// handlers are attached to Scroll rather than ValueChanged, which Load relies on.
		/// </summary>
		private void InitializeComponent()
		{
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.horizontalTrackBar = new System.Windows.Forms.TrackBar();
            this.gridStepPixLabel = new System.Windows.Forms.Label();
            this.horizontalTextBox = new System.Windows.Forms.TextBox();
            this.verticalTrackBar = new System.Windows.Forms.TrackBar();
            this.verticalLabel = new System.Windows.Forms.Label();
            this.horizontalLabel = new System.Windows.Forms.Label();
            this.verticalTextBox = new System.Windows.Forms.TextBox();
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(194, 301);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(195, 330);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // horizontalTrackBar
            // 
            this.horizontalTrackBar.LargeChange = 1;
            this.horizontalTrackBar.Location = new System.Drawing.Point(68, 179);
            this.horizontalTrackBar.Name = "horizontalTrackBar";
            this.horizontalTrackBar.Size = new System.Drawing.Size(202, 45);
            this.horizontalTrackBar.TabIndex = 2;
            this.horizontalTrackBar.Scroll += new System.EventHandler(this.HorizontalTrackBar_ValueChanged);
            // 
            // gridStepPixLabel
            // 
            this.gridStepPixLabel.AutoSize = true;
            this.gridStepPixLabel.Location = new System.Drawing.Point(81, 9);
            this.gridStepPixLabel.Name = "gridStepPixLabel";
            this.gridStepPixLabel.Size = new System.Drawing.Size(113, 13);
            this.gridStepPixLabel.TabIndex = 4;
            this.gridStepPixLabel.Text = "Line Width (in pixels) :";
            // 
            // horizontalTextBox
            // 
            this.horizontalTextBox.Location = new System.Drawing.Point(232, 153);
            this.horizontalTextBox.Name = "horizontalTextBox";
            this.horizontalTextBox.Size = new System.Drawing.Size(38, 20);
            this.horizontalTextBox.TabIndex = 5;
            this.horizontalTextBox.TextChanged += new System.EventHandler(this.HorizontalTextBox_TextChanged);
            // 
            // verticalTrackBar
            // 
            this.verticalTrackBar.Location = new System.Drawing.Point(15, 107);
            this.verticalTrackBar.Name = "verticalTrackBar";
            this.verticalTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.verticalTrackBar.Size = new System.Drawing.Size(45, 229);
            this.verticalTrackBar.TabIndex = 6;
            this.verticalTrackBar.Scroll += new System.EventHandler(this.VerticalTrackBar_ValueChanged);
            // 
            // verticalLabel
            // 
            this.verticalLabel.AutoSize = true;
            this.verticalLabel.Location = new System.Drawing.Point(12, 91);
            this.verticalLabel.Name = "verticalLabel";
            this.verticalLabel.Size = new System.Drawing.Size(42, 13);
            this.verticalLabel.TabIndex = 7;
            this.verticalLabel.Text = "vertical";
            // 
            // horizontalLabel
            // 
            this.horizontalLabel.AutoSize = true;
            this.horizontalLabel.Location = new System.Drawing.Point(113, 156);
            this.horizontalLabel.Name = "horizontalLabel";
            this.horizontalLabel.Size = new System.Drawing.Size(54, 13);
            this.horizontalLabel.TabIndex = 8;
            this.horizontalLabel.Text = "horizontal";
            // 
            // verticalTextBox
            // 
            this.verticalTextBox.Location = new System.Drawing.Point(55, 301);
            this.verticalTextBox.Name = "verticalTextBox";
            this.verticalTextBox.Size = new System.Drawing.Size(38, 20);
            this.verticalTextBox.TabIndex = 9;
            this.verticalTextBox.TextChanged += new System.EventHandler(this.VerticalTextBox_TextChanged);
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(143, 58);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(33, 13);
            this.widthLabel.TabIndex = 10;
            this.widthLabel.Text = "width";
            // 
            // widthNumericUpDown
            // 
            this.widthNumericUpDown.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.widthNumericUpDown.Location = new System.Drawing.Point(207, 56);
            this.widthNumericUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.widthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthNumericUpDown.Name = "widthNumericUpDown";
            this.widthNumericUpDown.Size = new System.Drawing.Size(63, 20);
            this.widthNumericUpDown.TabIndex = 11;
            this.widthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthNumericUpDown.ValueChanged += new System.EventHandler(this.WidthNumericUpDown_ValueChanged);
            // 
            // GridStepDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(281, 365);
            this.Controls.Add(this.widthNumericUpDown);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.verticalTextBox);
            this.Controls.Add(this.horizontalLabel);
            this.Controls.Add(this.verticalLabel);
            this.Controls.Add(this.verticalTrackBar);
            this.Controls.Add(this.horizontalTextBox);
            this.Controls.Add(this.gridStepPixLabel);
            this.Controls.Add(this.horizontalTrackBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GridStepDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Line Width";
            this.Load += new System.EventHandler(this.GridStepDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.horizontalTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
