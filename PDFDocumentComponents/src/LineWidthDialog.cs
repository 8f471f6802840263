/*
 * Dialog that lets the user choose an integer line width with a slider and a text box that are
 * kept in step with each other. The chosen value lives in m_lineWidth, and callers set or read it
 * through LineWidthValue before and after showing the form. On Load the stored width is pushed
 * into both controls. After that, the Scroll and TextChanged handlers write user changes back to
 * it. TrackBarMin and TrackBarMax set the allowed range for the slider and for validation of both
 * the property and typed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Пользовательская форма для указания ширины линии 
    /// </summary>
    public class LineWidthDialog : System.Windows.Forms.Form
    {
        #region Поля
        /// <summary>
        /// Defaults to 1, which lies inside the default range of 1 to 10; the controls only ever
        /// store whole numbers here.
        /// </summary>
        private float m_lineWidth = 1.0f;
        protected int m_trackBarMin = 1;
        protected int m_trackBarMax = 10;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Создает экземпляр класса <see cref="LineWidthDialog"/>. 
        /// </summary>
        public LineWidthDialog()
        {
            this.InitializeComponent();

            // InitializeComponent leaves the slider at its control defaults, so the range fields
            // are applied afterwards.
            this.trackBar.Maximum = this.TrackBarMax;
            this.trackBar.Minimum = this.TrackBarMin;
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Получает или задает значение ширины линии.
        /// </summary>
        /// <value>
        /// Значение ширины линии. 
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException">Value</exception>
        public float LineWidthValue
        {
            get
            {
                return this.m_lineWidth;
            }
            set
            {
                // The check uses the current range, so with the defaults a value of 0.5 or 11
                // throws. A fractional value inside the range, such as 2.5, is accepted.
                if (value < this.TrackBarMin || value > this.TrackBarMax)
                {
                    throw new ArgumentOutOfRangeException("Width");
                }

                this.m_lineWidth = value;
            }
        }

        /// <summary>
        /// Получает или задает максимальное положение ползунка
        /// </summary>
        public int TrackBarMax
        {
            get
            {
                return this.m_trackBarMax;
            }
            set
            {
                this.m_trackBarMax = value;
                // Keeps the slider range in step with the field that the validation checks use.
                this.trackBar.Maximum = this.TrackBarMax;
            }
        }

        /// <summary>
        /// Получает или задает минимальное положение ползунка
        /// </summary>
        public int TrackBarMin
        {
            get
            {
                return this.m_trackBarMin;
            }
            set
            {
                this.m_trackBarMin = value;
                this.trackBar.Minimum = this.TrackBarMin;
            }
        }
        #endregion

        #region Обработка событий, Виртуальные методы
        /// <summary>
        /// Обрабатывает событие Load.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Объект <see cref="EventArgs"/>, содержащий данные события.</param>
        private void LineWidthDialog_Load(object sender, System.EventArgs e)
        {
            this.Text = Properties.Resource.LINEWIDTH;
            this.okButton.Text = Properties.Resource.OK;
            this.cancelButton.Text = Properties.Resource.CANCEL;
            this.lineWidthLabel.Text = Properties.Resource.LINEWIDTHPIX;
            // The cast truncates, so a stored 2.5 puts the slider at 2.
            this.trackBar.Value = (int)this.m_lineWidth;
            // Assigning the text raises textBox1_TextChanged, which parses it and may set the
            // slider again.
            this.textBox1.Text = this.m_lineWidth.ToString();
        }

        /// <summary>
        /// Обрабатывает событие <see cref="TrackBar.Scroll"/> TrackBar.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Объект <see cref="EventArgs"/>, содержащий данные события.</param>
        private void trackBar_Scroll(object sender, System.EventArgs e)
        {
            // The slider keeps its Value within Minimum..Maximum, so no range check is done here.
            int value = this.trackBar.Value;
            this.m_lineWidth = value;
            // This raises textBox1_TextChanged, which re-parses the same number and assigns the
            // same width.
            this.textBox1.Text = value.ToString();
        }

        /// <summary>
        /// Обрабатывает событие TextChanged.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Объект <see cref="EventArgs"/>, содержащий данные события.</param>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            // Input that is not an integer, such as "abc" or an empty box, is replaced by the last
            // accepted width.
            if (!int.TryParse(this.textBox1.Text, out value))
            {
                this.textBox1.Text = this.m_lineWidth.ToString();
                return;
            }

            // Out-of-range input is reverted the same way; for example, "15" with a maximum of 10
            // restores the previous width.
            if (value < this.TrackBarMin || value > this.TrackBarMax)
            {
                this.textBox1.Text = this.m_lineWidth.ToString();
                return;
            }

            // Setting Value from code does not raise Scroll, so the two handlers do not call each
            // other endlessly.
            this.trackBar.Value = value;
            this.m_lineWidth = value;
        }

        /// <summary>
        /// Выполните определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        /// <param name="disposing">Значение true позволяет освободить управляемые и неуправляемые ресурсы; значение false позволяет освободить только неуправляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Код, автоматически созданный конструктором форм Windows
        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.lineWidthLabel = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();

            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();

            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(26, 89);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;

            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(107, 89);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            this.trackBar.LargeChange = 1;
            this.trackBar.Location = new System.Drawing.Point(12, 12);
            this.trackBar.Name = "trackBar1";
            this.trackBar.Size = new System.Drawing.Size(202, 45);
            this.trackBar.TabIndex = 2;
            this.trackBar.Scroll += new System.EventHandler(this.trackBar_Scroll);

            this.lineWidthLabel.Location = new System.Drawing.Point(12, 60);
            this.lineWidthLabel.Name = "lineWidthLabel";
            this.lineWidthLabel.Size = new System.Drawing.Size(158, 16);
            this.lineWidthLabel.TabIndex = 4;
            this.lineWidthLabel.Text = "Line Width (in pixels) :";
            this.lineWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.textBox1.Location = new System.Drawing.Point(176, 56);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(38, 20);
            this.textBox1.TabIndex = 5;
            this.textBox1.TextChanged += new EventHandler(textBox1_TextChanged);

            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;

            this.ClientSize = new System.Drawing.Size(218, 134);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lineWidthLabel);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "LineWidthDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Line Width";
            this.Load += new EventHandler(LineWidthDialog_Load);

            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Переменные конструктора форм Windows
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TrackBar trackBar;
        private System.Windows.Forms.Label lineWidthLabel;
        private System.Windows.Forms.TextBox textBox1;
        #endregion
    }
}
