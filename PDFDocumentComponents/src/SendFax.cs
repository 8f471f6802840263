namespace PDFDocumentComponents
{
    using System;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog form for selecting a fax to send document to
    /// </summary>
    public class SendFax : Form
    {
        /// <summary>
        /// Name of printer on which the document will be printed
        /// </summary>
        private string printerName;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Label for selecting text
        /// </summary>
        private Label labelText;
        private ComboBox comboBoxSelectFax;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendFax"/> class
        /// </summary>
        public SendFax()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the combo box item text value
        /// </summary>
        public string PrinterName
        {
            get { return this.printerName; }
        }

        /// <summary>
        /// Loads form data
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void onLoad(object sender, EventArgs e)
        {
            this.LocalizeComponents();
            // A new PrintDocument has the system default printer in its settings, which is used to
            // preselect that entry.
            PrintDocument d = new PrintDocument();
            string defaultPrinter = d.PrinterSettings.PrinterName;

            // Every installed printer is listed, not only fax printers; the user picks the fax
            // device.
            foreach (string fPrinter in PrinterSettings.InstalledPrinters)
            {
                this.comboBoxSelectFax.Items.Add(fPrinter);
                if (fPrinter == defaultPrinter)
                {
                    // If no printer is the default, nothing is selected and PrinterName stays null
                    // after closing.
                    this.comboBoxSelectFax.SelectedIndex = this.comboBoxSelectFax.Items.IndexOf(fPrinter);
                }
            }
        }

        /// <summary>
        /// Localizes components and contols
        /// </summary>
        private void LocalizeComponents()
        {
            this.Text = PDFDocumentComponents.Properties.Resource.SENDBYFAXCAPTION;
            this.okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
            this.cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
            this.labelText.Text = PDFDocumentComponents.Properties.Resource.SENDBYFAXLABEL;
        }

        /// <summary>
        /// Set combo box item selected text value to <see cref="printerName"/>
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void onClosed(object sender, FormClosingEventArgs e)
        {
            // PrinterName is set when the form closes by any means, Cancel too, so callers must
            // check the dialog result.
            if (this.comboBoxSelectFax.SelectedItem != null)
            {
                this.printerName = this.comboBoxSelectFax.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, False</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the queries editor.
        /// </summary>
        private void InitializeComponent()
        {
            // Instantiate components
            this.labelText = new System.Windows.Forms.Label();
            this.comboBoxSelectFax = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // Label Text
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(13, 13);
            this.labelText.Name = "label";
            this.labelText.Size = new System.Drawing.Size(35, 13);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "label1";

            // ComboBox Select Fax
            this.comboBoxSelectFax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectFax.FormattingEnabled = true;
            this.comboBoxSelectFax.Location = new System.Drawing.Point(13, 30);
            this.comboBoxSelectFax.Name = "comboBoxSelectFax";
            this.comboBoxSelectFax.Size = new System.Drawing.Size(246, 21);
            this.comboBoxSelectFax.TabIndex = 1;

            // Ok Button
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(59, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;

            // Cancel Button
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(141, 68);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            // SelectFaxDialog
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(271, 106);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.comboBoxSelectFax);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SendFax";
            this.Text = "SendFax";
            this.Load += new System.EventHandler(this.onLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
