namespace PDFDocumentComponents
{
    partial class FormatDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.objectNameTextBox = new System.Windows.Forms.TextBox();
            this.containsFormulaCheckBox = new System.Windows.Forms.CheckBox();
            this.formulaTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.objectNameLabel = new System.Windows.Forms.Label();
            this.formulaLabel = new System.Windows.Forms.Label();
            this.formulaTextBox = new System.Windows.Forms.TextBox();
            this.textNameListLabel = new System.Windows.Forms.Label();
            this.textNameListListBox = new System.Windows.Forms.ListBox();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.formatTabControl = new System.Windows.Forms.TabControl();
            this.formatTabPage = new System.Windows.Forms.TabPage();
            this.formatTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.underCategoryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.decimalPlacesLabel = new System.Windows.Forms.Label();
            this.formatLabel = new System.Windows.Forms.Label();
            this.decimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.formatTextBox = new System.Windows.Forms.TextBox();
            this.sampleLabel = new System.Windows.Forms.Label();
            this.sampleValueLabel = new System.Windows.Forms.Label();
            this.symbolLabel = new System.Windows.Forms.Label();
            this.symbolTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.preCheckBox = new System.Windows.Forms.CheckBox();
            this.symbolTextBox = new System.Windows.Forms.TextBox();
            this.categoryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.categoryListBox = new System.Windows.Forms.ListBox();
            this.formulaTabPage = new System.Windows.Forms.TabPage();
            this.optionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.formulaTableLayoutPanel.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            this.formatTabControl.SuspendLayout();
            this.formatTabPage.SuspendLayout();
            this.formatTableLayoutPanel.SuspendLayout();
            this.underCategoryTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesNumericUpDown)).BeginInit();
            this.symbolTableLayoutPanel.SuspendLayout();
            this.categoryTableLayoutPanel.SuspendLayout();
            this.formulaTabPage.SuspendLayout();
            this.optionsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(171, 0);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(73, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(244, 0);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // objectNameTextBox
            // 
            this.objectNameTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.objectNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objectNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectNameTextBox.Location = new System.Drawing.Point(166, 3);
            this.objectNameTextBox.Name = "objectNameTextBox";
            this.objectNameTextBox.ReadOnly = true;
            this.objectNameTextBox.Size = new System.Drawing.Size(299, 20);
            this.objectNameTextBox.TabIndex = 0;
            // 
            // containsFormulaCheckBox
            // 
            this.containsFormulaCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.containsFormulaCheckBox.AutoSize = true;
            this.containsFormulaCheckBox.Location = new System.Drawing.Point(166, 44);
            this.containsFormulaCheckBox.Name = "containsFormulaCheckBox";
            this.containsFormulaCheckBox.Size = new System.Drawing.Size(159, 17);
            this.containsFormulaCheckBox.TabIndex = 3;
            this.containsFormulaCheckBox.Text = "This text contains a formula";
            this.containsFormulaCheckBox.UseVisualStyleBackColor = true;
            this.containsFormulaCheckBox.CheckedChanged += new System.EventHandler(this.containsFormulaCheckBox_CheckedChanged);
            // 
            // formulaTableLayoutPanel
            // 
            this.formulaTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.formulaTableLayoutPanel.ColumnCount = 2;
            this.formulaTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.formulaTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.formulaTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.formulaTableLayoutPanel.Controls.Add(this.objectNameTextBox, 1, 0);
            this.formulaTableLayoutPanel.Controls.Add(this.containsFormulaCheckBox, 1, 2);
            this.formulaTableLayoutPanel.Controls.Add(this.objectNameLabel, 0, 0);
            this.formulaTableLayoutPanel.Controls.Add(this.formulaLabel, 0, 4);
            this.formulaTableLayoutPanel.Controls.Add(this.formulaTextBox, 1, 4);
            this.formulaTableLayoutPanel.Controls.Add(this.textNameListLabel, 0, 6);
            this.formulaTableLayoutPanel.Controls.Add(this.textNameListListBox, 1, 6);
            this.formulaTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formulaTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.formulaTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.formulaTableLayoutPanel.Name = "formulaTableLayoutPanel";
            this.formulaTableLayoutPanel.RowCount = 7;
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.formulaTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.formulaTableLayoutPanel.Size = new System.Drawing.Size(468, 215);
            this.formulaTableLayoutPanel.TabIndex = 4;
            // 
            // objectNameLabel
            // 
            this.objectNameLabel.AutoSize = true;
            this.objectNameLabel.Location = new System.Drawing.Point(3, 5);
            this.objectNameLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.objectNameLabel.Name = "objectNameLabel";
            this.objectNameLabel.Size = new System.Drawing.Size(72, 13);
            this.objectNameLabel.TabIndex = 4;
            this.objectNameLabel.Text = "Object name:";
            // 
            // formulaLabel
            // 
            this.formulaLabel.AutoSize = true;
            this.formulaLabel.Location = new System.Drawing.Point(3, 81);
            this.formulaLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.formulaLabel.Name = "formulaLabel";
            this.formulaLabel.Size = new System.Drawing.Size(49, 13);
            this.formulaLabel.TabIndex = 5;
            this.formulaLabel.Text = "Formula:";
            // 
            // formulaTextBox
            // 
            this.formulaTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.formulaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formulaTextBox.Location = new System.Drawing.Point(166, 79);
            this.formulaTextBox.Multiline = true;
            this.formulaTextBox.Name = "formulaTextBox";
            this.formulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.formulaTextBox.Size = new System.Drawing.Size(299, 24);
            this.formulaTextBox.TabIndex = 6;
            this.formulaTextBox.TextChanged += new System.EventHandler(this.formulaTextBox_TextChanged);
            // 
            // textNameListLabel
            // 
            this.textNameListLabel.AutoSize = true;
            this.textNameListLabel.Location = new System.Drawing.Point(3, 119);
            this.textNameListLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.textNameListLabel.Name = "textNameListLabel";
            this.textNameListLabel.Size = new System.Drawing.Size(78, 13);
            this.textNameListLabel.TabIndex = 8;
            this.textNameListLabel.Text = "Text name list:";
            // 
            // textNameListListBox
            // 
            this.textNameListListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textNameListListBox.FormattingEnabled = true;
            this.textNameListListBox.Location = new System.Drawing.Point(166, 117);
            this.textNameListListBox.Name = "textNameListListBox";
            this.textNameListListBox.ScrollAlwaysVisible = true;
            this.textNameListListBox.Size = new System.Drawing.Size(299, 95);
            this.textNameListListBox.TabIndex = 11;
            this.textNameListListBox.DoubleClick += new System.EventHandler(this.textNameListListBox_DoubleClick);
            // 
            // buttonsTableLayoutPanel
            // 
            this.buttonsTableLayoutPanel.ColumnCount = 2;
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Controls.Add(this.okButton, 0, 0);
            this.buttonsTableLayoutPanel.Controls.Add(this.cancelButton, 1, 0);
            this.buttonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsTableLayoutPanel.Location = new System.Drawing.Point(0, 253);
            this.buttonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 1;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Size = new System.Drawing.Size(488, 38);
            this.buttonsTableLayoutPanel.TabIndex = 10;
            // 
            // formatTabControl
            // 
            this.formatTabControl.Controls.Add(this.formatTabPage);
            this.formatTabControl.Controls.Add(this.formulaTabPage);
            this.formatTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTabControl.Location = new System.Drawing.Point(3, 3);
            this.formatTabControl.Name = "formatTabControl";
            this.formatTabControl.SelectedIndex = 0;
            this.formatTabControl.Size = new System.Drawing.Size(482, 247);
            this.formatTabControl.TabIndex = 5;
            // 
            // formatTabPage
            // 
            this.formatTabPage.Controls.Add(this.formatTableLayoutPanel);
            this.formatTabPage.Location = new System.Drawing.Point(4, 22);
            this.formatTabPage.Name = "formatTabPage";
            this.formatTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.formatTabPage.Size = new System.Drawing.Size(474, 221);
            this.formatTabPage.TabIndex = 0;
            this.formatTabPage.Text = "Format";
            this.formatTabPage.UseVisualStyleBackColor = true;
            // 
            // formatTableLayoutPanel
            // 
            this.formatTableLayoutPanel.ColumnCount = 2;
            this.formatTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.10257F));
            this.formatTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.89743F));
            this.formatTableLayoutPanel.Controls.Add(this.underCategoryTableLayoutPanel, 0, 0);
            this.formatTableLayoutPanel.Controls.Add(this.categoryTableLayoutPanel, 0, 0);
            this.formatTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.formatTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.formatTableLayoutPanel.Name = "formatTableLayoutPanel";
            this.formatTableLayoutPanel.RowCount = 1;
            this.formatTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.formatTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 215F));
            this.formatTableLayoutPanel.Size = new System.Drawing.Size(468, 215);
            this.formatTableLayoutPanel.TabIndex = 0;
            // 
            // underCategoryTableLayoutPanel
            // 
            this.underCategoryTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.underCategoryTableLayoutPanel.ColumnCount = 2;
            this.underCategoryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.underCategoryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.underCategoryTableLayoutPanel.Controls.Add(this.decimalPlacesLabel, 0, 2);
            this.underCategoryTableLayoutPanel.Controls.Add(this.formatLabel, 0, 4);
            this.underCategoryTableLayoutPanel.Controls.Add(this.decimalPlacesNumericUpDown, 1, 2);
            this.underCategoryTableLayoutPanel.Controls.Add(this.formatTextBox, 1, 4);
            this.underCategoryTableLayoutPanel.Controls.Add(this.sampleLabel, 0, 0);
            this.underCategoryTableLayoutPanel.Controls.Add(this.sampleValueLabel, 1, 0);
            this.underCategoryTableLayoutPanel.Controls.Add(this.symbolLabel, 0, 5);
            this.underCategoryTableLayoutPanel.Controls.Add(this.symbolTableLayoutPanel, 1, 5);
            this.underCategoryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.underCategoryTableLayoutPanel.Location = new System.Drawing.Point(183, 0);
            this.underCategoryTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.underCategoryTableLayoutPanel.Name = "underCategoryTableLayoutPanel";
            this.underCategoryTableLayoutPanel.RowCount = 7;
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.underCategoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.underCategoryTableLayoutPanel.Size = new System.Drawing.Size(285, 215);
            this.underCategoryTableLayoutPanel.TabIndex = 12;
            // 
            // decimalPlacesLabel
            // 
            this.decimalPlacesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.decimalPlacesLabel.AutoSize = true;
            this.decimalPlacesLabel.Location = new System.Drawing.Point(3, 43);
            this.decimalPlacesLabel.Name = "decimalPlacesLabel";
            this.decimalPlacesLabel.Size = new System.Drawing.Size(80, 13);
            this.decimalPlacesLabel.TabIndex = 13;
            this.decimalPlacesLabel.Text = "Decimal places:";
            // 
            // formatLabel
            // 
            this.formatLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(3, 80);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(45, 13);
            this.formatLabel.TabIndex = 14;
            this.formatLabel.Text = "Format:";
            // 
            // decimalPlacesNumericUpDown
            // 
            this.decimalPlacesNumericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.decimalPlacesNumericUpDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.decimalPlacesNumericUpDown.Location = new System.Drawing.Point(145, 38);
            this.decimalPlacesNumericUpDown.Name = "decimalPlacesNumericUpDown";
            this.decimalPlacesNumericUpDown.Size = new System.Drawing.Size(137, 20);
            this.decimalPlacesNumericUpDown.TabIndex = 17;
            this.decimalPlacesNumericUpDown.ValueChanged += new System.EventHandler(this.decimalPlacesNumericUpDown_ValueChanged);
            // 
            // formatTextBox
            // 
            this.formatTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTextBox.Location = new System.Drawing.Point(145, 76);
            this.formatTextBox.Name = "formatTextBox";
            this.formatTextBox.Size = new System.Drawing.Size(137, 20);
            this.formatTextBox.TabIndex = 18;
            this.formatTextBox.TextChanged += new System.EventHandler(this.formatTextBox_TextChanged);
            // 
            // sampleLabel
            // 
            this.sampleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sampleLabel.AutoSize = true;
            this.sampleLabel.Location = new System.Drawing.Point(3, 7);
            this.sampleLabel.Name = "sampleLabel";
            this.sampleLabel.Size = new System.Drawing.Size(45, 13);
            this.sampleLabel.TabIndex = 12;
            this.sampleLabel.Text = "Sample:";
            // 
            // sampleValueLabel
            // 
            this.sampleValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sampleValueLabel.AutoSize = true;
            this.sampleValueLabel.Location = new System.Drawing.Point(145, 7);
            this.sampleValueLabel.Name = "sampleValueLabel";
            this.sampleValueLabel.Size = new System.Drawing.Size(0, 13);
            this.sampleValueLabel.TabIndex = 15;
            // 
            // symbolLabel
            // 
            this.symbolLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.symbolLabel.AutoSize = true;
            this.symbolLabel.Location = new System.Drawing.Point(3, 108);
            this.symbolLabel.Name = "symbolLabel";
            this.symbolLabel.Size = new System.Drawing.Size(45, 13);
            this.symbolLabel.TabIndex = 19;
            this.symbolLabel.Text = "Symbol:";
            // 
            // symbolTableLayoutPanel
            // 
            this.symbolTableLayoutPanel.ColumnCount = 2;
            this.symbolTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.symbolTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.symbolTableLayoutPanel.Controls.Add(this.preCheckBox, 1, 0);
            this.symbolTableLayoutPanel.Controls.Add(this.symbolTextBox, 0, 0);
            this.symbolTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.symbolTableLayoutPanel.Location = new System.Drawing.Point(145, 103);
            this.symbolTableLayoutPanel.Name = "symbolTableLayoutPanel";
            this.symbolTableLayoutPanel.RowCount = 1;
            this.symbolTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.symbolTableLayoutPanel.Size = new System.Drawing.Size(137, 24);
            this.symbolTableLayoutPanel.TabIndex = 21;
            // 
            // preCheckBox
            // 
            this.preCheckBox.AutoSize = true;
            this.preCheckBox.Location = new System.Drawing.Point(71, 3);
            this.preCheckBox.Name = "preCheckBox";
            this.preCheckBox.Size = new System.Drawing.Size(42, 17);
            this.preCheckBox.TabIndex = 21;
            this.preCheckBox.Text = "Pre";
            this.preCheckBox.UseVisualStyleBackColor = true;
            this.preCheckBox.CheckedChanged += new System.EventHandler(this.preCheckBox_CheckedChanged);
            // 
            // symbolTextBox
            // 
            this.symbolTextBox.Location = new System.Drawing.Point(3, 3);
            this.symbolTextBox.Name = "symbolTextBox";
            this.symbolTextBox.Size = new System.Drawing.Size(61, 20);
            this.symbolTextBox.TabIndex = 20;
            this.symbolTextBox.TextChanged += new System.EventHandler(this.symbolTextBox_TextChanged);
            // 
            // categoryTableLayoutPanel
            // 
            this.categoryTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.categoryTableLayoutPanel.ColumnCount = 1;
            this.categoryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.categoryTableLayoutPanel.Controls.Add(this.categoryLabel, 0, 0);
            this.categoryTableLayoutPanel.Controls.Add(this.categoryListBox, 0, 1);
            this.categoryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.categoryTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.categoryTableLayoutPanel.Name = "categoryTableLayoutPanel";
            this.categoryTableLayoutPanel.RowCount = 3;
            this.categoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.categoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 171F));
            this.categoryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.categoryTableLayoutPanel.Size = new System.Drawing.Size(183, 215);
            this.categoryTableLayoutPanel.TabIndex = 9;
            // 
            // categoryLabel
            // 
            this.categoryLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new System.Drawing.Point(3, 8);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(56, 13);
            this.categoryLabel.TabIndex = 7;
            this.categoryLabel.Text = "Category:";
            // 
            // categoryListBox
            // 
            this.categoryListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryListBox.FormattingEnabled = true;
            this.categoryListBox.Location = new System.Drawing.Point(3, 33);
            this.categoryListBox.Name = "categoryListBox";
            this.categoryListBox.Size = new System.Drawing.Size(177, 160);
            this.categoryListBox.TabIndex = 10;
            this.categoryListBox.SelectedIndexChanged += new System.EventHandler(this.categoryListBox_SelectedIndexChanged);
            // 
            // formulaTabPage
            // 
            this.formulaTabPage.Controls.Add(this.formulaTableLayoutPanel);
            this.formulaTabPage.Location = new System.Drawing.Point(4, 22);
            this.formulaTabPage.Name = "formulaTabPage";
            this.formulaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.formulaTabPage.Size = new System.Drawing.Size(474, 221);
            this.formulaTabPage.TabIndex = 1;
            this.formulaTabPage.Text = "Formula";
            this.formulaTabPage.UseVisualStyleBackColor = true;
            // 
            // optionsTableLayoutPanel
            // 
            this.optionsTableLayoutPanel.ColumnCount = 1;
            this.optionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.optionsTableLayoutPanel.Controls.Add(this.formatTabControl, 0, 0);
            this.optionsTableLayoutPanel.Controls.Add(this.buttonsTableLayoutPanel, 0, 1);
            this.optionsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.optionsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.optionsTableLayoutPanel.Name = "optionsTableLayoutPanel";
            this.optionsTableLayoutPanel.RowCount = 3;
            this.optionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 253F));
            this.optionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.optionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.optionsTableLayoutPanel.Size = new System.Drawing.Size(488, 282);
            this.optionsTableLayoutPanel.TabIndex = 6;
            // 
            // FormatDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(488, 282);
            this.Controls.Add(this.optionsTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormatDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Format";
            this.Load += new System.EventHandler(this.formatDialog_Load);
            this.formulaTableLayoutPanel.ResumeLayout(false);
            this.formulaTableLayoutPanel.PerformLayout();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.formatTabControl.ResumeLayout(false);
            this.formatTabPage.ResumeLayout(false);
            this.formatTableLayoutPanel.ResumeLayout(false);
            this.underCategoryTableLayoutPanel.ResumeLayout(false);
            this.underCategoryTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesNumericUpDown)).EndInit();
            this.symbolTableLayoutPanel.ResumeLayout(false);
            this.symbolTableLayoutPanel.PerformLayout();
            this.categoryTableLayoutPanel.ResumeLayout(false);
            this.categoryTableLayoutPanel.PerformLayout();
            this.formulaTabPage.ResumeLayout(false);
            this.optionsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox objectNameTextBox;
        private System.Windows.Forms.CheckBox containsFormulaCheckBox;
        private System.Windows.Forms.TableLayoutPanel formulaTableLayoutPanel;
        private System.Windows.Forms.Label objectNameLabel;
        private System.Windows.Forms.Label formulaLabel;
        private System.Windows.Forms.TextBox formulaTextBox;
        private System.Windows.Forms.ListBox textNameListListBox;
        private System.Windows.Forms.Label textNameListLabel;
        private System.Windows.Forms.TableLayoutPanel buttonsTableLayoutPanel;
        private System.Windows.Forms.TabControl formatTabControl;
        private System.Windows.Forms.TabPage formatTabPage;
        private System.Windows.Forms.TabPage formulaTabPage;
        private System.Windows.Forms.TableLayoutPanel optionsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel formatTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel underCategoryTableLayoutPanel;
        private System.Windows.Forms.Label decimalPlacesLabel;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.NumericUpDown decimalPlacesNumericUpDown;
        private System.Windows.Forms.TextBox formatTextBox;
        private System.Windows.Forms.Label sampleLabel;
        private System.Windows.Forms.Label sampleValueLabel;
        private System.Windows.Forms.TableLayoutPanel categoryTableLayoutPanel;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.ListBox categoryListBox;
        private System.Windows.Forms.Label symbolLabel;
        private System.Windows.Forms.TableLayoutPanel symbolTableLayoutPanel;
        private System.Windows.Forms.CheckBox preCheckBox;
        private System.Windows.Forms.TextBox symbolTextBox;
    }
}
