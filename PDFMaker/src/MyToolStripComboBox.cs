/*
 * Toolbar drop-down bound to a Command. The command's Array lists the choices, either strings or
 * Colors, and its old/new index pair carries the selection. Items are owner-drawn: strings as
 * plain text, colors as a swatch followed by a localized name. A user pick is pushed to the
 * command with SetNewIndex and Execute, while IndexChanged from the command moves the selection
 * back in line; the early return in OnSelectedIndexChanged keeps these two paths from triggering
 * each other. EnabledChanged refills the list whenever the command becomes enabled, and assigning
 * Command sizes the box to its widest entry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PDFDocumentComponents;
using PDFMaker.Properties ;

namespace PDFMaker
{
    class MyToolStripComboBox : ToolStripComboBox, IMyToolStripItem
    {
        Command m_command;

        public MyToolStripComboBox() : base()
        {
            // A fixed list with fixed-height owner drawing, so every row is painted through
            // ComboBox_DrawItem.
            DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox.FlatStyle = FlatStyle.Standard;
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += ComboBox_DrawItem;
        }

        public Command Command
        {
            get
            {
                return m_command;
            }
            set
            {
                // Detaches from the previous command before switching so its events stop reaching
                // this box. A null command disables the box.
                if (null != m_command)
                {
                    m_command.EnabledChanged -= m_command_EnabledChanged;
                    m_command.IndexChanged -= m_command_IndexChanged;
                }

                m_command = value;

                if (null != m_command)
                {
                    m_command.IndexChanged += m_command_IndexChanged;
                    m_command.EnabledChanged += m_command_EnabledChanged;
                    Enabled = m_command.Enabled;

                    // Width is computed from the new command's Array; items themselves are added
                    // later, in Populate.
                    ComboBox.Width = computeWidth();
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // When the selection equals the command's current index, the change came from the
            // command side (IndexChanged or Populate). In that case nothing is executed and the
            // base event is not raised.
            if (SelectedIndex == m_command.GetOldIndex())
                return;

            m_command.SetNewIndex( SelectedIndex );
            m_command.Execute();
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Returns the widest measured item text plus a margin of 2 * ItemHeight + 15. Color items
        /// are measured by Color.Name and their width is doubled. Example: a widest string of 50 px
        /// with ItemHeight 15 gives 50 + 30 + 15 = 95; a color name of 40 px gives 80 + 30 + 15 =
        /// 125.
        /// </summary>
        int computeWidth()
        {
            int maxWidth = 0;
            Graphics gr = new UserControl().CreateGraphics();

            // Array is cast to object[] throughout; element i is both what is measured here and
            // what DrawItem paints for item index i.
            for (int i = 0; i < ((object[])m_command.Array).Length; i++)
            {
                String text = "";
                 if (m_command.Type == typeof (string))
                {
                    text = (((object[])m_command.Array)[i] as string);
                }

                if (m_command.Type == typeof (System.Drawing.Color))
                {
                    text = ((System.Drawing.Color)((object[])m_command.Array)[i]).Name;
                }
            
                // measure the string
                int width = (int)gr.MeasureString(text, ComboBox.Font).Width;

                if (m_command.Type == typeof(System.Drawing.Color))
                {
                    width *= 2;
                }

                // if current width is widest
                if (maxWidth < width)
                {
                    maxWidth = width;
                }
            }

            maxWidth += 2 * ComboBox.ItemHeight;
            maxWidth += 15;

            return maxWidth;
        }

        private void m_command_IndexChanged(object sender, EventArgs e)
        {
            // Assigns only when the values differ, so the resulting OnSelectedIndexChanged sees
            // the command's own index and returns early.
            if (SelectedIndex != m_command.GetOldIndex())
            {
                SelectedIndex = m_command.GetOldIndex();
            }
        }

        private void m_command_EnabledChanged(object sender, EventArgs e)
        {
            if (null != m_command)
            {
                Enabled = m_command.Enabled;
                // Items are refilled only when the command becomes enabled, so the list shows
                // Array as it was at that moment.
                if (Enabled)
                {
                    Populate();
                }
            }
        }

        void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Types other than string and Color draw nothing.
            if (m_command == null) return;

            if (m_command.Type == typeof(string))
            {
                drawOnlyLine(e);
            }
            else if (m_command.Type == typeof(Color))
            {
                drawColorRectAndLine(e);
            }
        }

        void drawOnlyLine(DrawItemEventArgs e)
        {
            // Draw the background of the item.
            e.DrawBackground();
            // Draw the focus rectangle if the mouse hovers over an item.
            e.DrawFocusRectangle();

            // Need to check this condition to prevent the 
            // error -- 'graphics' PropertyValue is not a valid 
            // Graphics for this device.
            if (e.Index < 0)
            {
                // Index -1 is the closed box's own text area, so the box's Text is drawn there.
                e.Graphics.DrawString(this.Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
            }
            else
            {
                // The range check keeps an item index from reading past Array when the list and
                // Array differ in length.
                if (0 <= e.Index && e.Index < ((object[])m_command.Array).Length)
                {
                    e.Graphics.DrawString(((object[])m_command.Array)[e.Index] as string, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
                }
            }
        }

        void drawColorRectAndLine(DrawItemEventArgs e)
        {
            // Draw the background of the item.
            e.DrawBackground();
            // Draw the focus rectangle if the mouse hovers over an item.
            e.DrawFocusRectangle();

            // draw rectangle
            Rectangle rectangle = Rectangle.Empty;
            rectangle.X = e.Bounds.Left;
            rectangle.Y = e.Bounds.Top;
            // The swatch is two pixels shorter than the row and twice as wide as it is tall. For
            // example, a 16 px row gives a 28 x 14 swatch, and the text starts 28 px from the
            // left.
            rectangle.Height = e.Bounds.Height - 2;
            rectangle.Width = rectangle.Height * 2;

            // The header shows only text, shifted by the swatch width so it lines up with the item
            // labels.
            if (e.Index < 0)
            {
                // Draw the text in the header
                e.Graphics.DrawString(this.Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + rectangle.Width, e.Bounds.Top);
            }
            else
            {
                if (0 <= e.Index && e.Index < ((object[])m_command.Array).Length)
                {
                    Color color = (Color)((object[])m_command.Array)[e.Index];

                    e.Graphics.FillRectangle(new SolidBrush(color), rectangle);
                    e.Graphics.DrawRectangle(new Pen(Color.Black), rectangle);

                    // The label is the localized name from ColorName, not the raw Color.Name.
                    e.Graphics.DrawString(ColorName(color.Name), e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + rectangle.Width, e.Bounds.Top);
                }
            }
        }

        internal void Populate()
        {
            if (null == m_command) return;

            // A missing command or a null Array leaves the current items untouched.
            if (null == (object[])m_command.Array) return;

            // BeginUpdate and EndUpdate batch the refill into a single repaint.
            BeginUpdate();

            Items.Clear();

            for (int i = 0; i < ((object[])m_command.Array).Length; i++)
            {
                Items.Add( ((object[])m_command.Array)[i] );
            }

            EndUpdate();

            // Restoring the command's index goes through OnSelectedIndexChanged, which returns
            // early because the index matches. A negative index leaves the selection as it is.
            if (m_command.GetOldIndex() >= 0)
            {
                SelectedIndex = m_command.GetOldIndex();
            }
        }

        /// <summary>
        /// Maps the sixteen basic color names to localized resource strings; any other name is
        /// returned unchanged.
        /// </summary>
        private string ColorName(string color)
        {
            string result = color;

            switch (color)
            {
                case "Black"   : result = Resource.BLACK;break;
                case "Maroon"  : result = Resource.MAROON;break;
                case "Green"   : result = Resource.GREEN;break;
                case "Olive"   : result = Resource.OLIVE;break;
                case "Navy"    : result = Resource.NAVY;break;
                case "Purple"  : result = Resource.PURPLE;break;
                case "Teal"    : result = Resource.TEAL;break;
                case "Gray"    : result = Resource.GRAY;break;
                case "Silver"  : result = Resource.SILVER;break;
                case "Red"     : result = Resource.RED;break;
                case "Lime"    : result = Resource.LIME;break;
                case "Yellow"  : result = Resource.YELLOW;break;
                case "Blue"    : result = Resource.BLUE;break;
                case "Fuchsia" : result = Resource.FUCHSIA;break;
                case "Aqua"    : result = Resource.AQUA;break;
                case "White"   : result = Resource.WHITE;break;
            }
            return result;
        }
    }
}
