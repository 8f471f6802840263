using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Docking window that shows the panel of one image filter at a time and hands it to the
    /// filter's command.
    /// </summary>
    public class FiltersForm : DockContent
    {
        private IContainer components = null;
        private Control m_filterPanel;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FiltersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the shown panel with a new one for the filter type. The quarter turn has no
        /// panel.
        /// </summary>
        public void AddFilterPanel(FiltersType type)
        {
            RemoveFilterPanel();

            IFilterPanel panel;
            switch (type)
            {
                case FiltersType.Gamma:
                    panel = new GammaPanel();
                    GammaCommand.Instance().FilterPanel = panel;
                    break;
                case FiltersType.Rotation:
                    panel = new RotationPanel();
                    RotationCommand.Instance().FilterPanel = panel;
                    break;
                case FiltersType.BrightnessContrast:
                    panel = new BrightnessContrastPanel();
                    BrightnessContrastCommand.Instance().FilterPanel = panel;
                    break;
                case FiltersType.Crop:
                    panel = new CropPanel();
                    CropImageCommand.Instance().FilterPanel = panel;
                    break;
                default:
                    return;
            }

            m_filterPanel = panel as Control;
            m_filterPanel.Dock = DockStyle.Fill;
            this.Controls.Add(m_filterPanel);
        }

        /// <summary>
        /// Takes the shown panel away, if there is one.
        /// </summary>
        public void RemoveFilterPanel()
        {
            if (null == m_filterPanel)
            {
                return;
            }
            this.Controls.Remove(m_filterPanel);
            m_filterPanel.Dispose();
            m_filterPanel = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.SuspendLayout();
            // 
            // FiltersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 400);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FiltersForm";
            this.Text = "Filters";
            this.ResumeLayout(false);
        }
    }
}
