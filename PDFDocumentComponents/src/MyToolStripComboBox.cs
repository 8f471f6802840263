/*
 * Binds a tool strip combo box to a Command whose Array supplies the items. Each item is
 * owner-drawn according to command.Type: as text, as a color swatch with a localized name, or as a
 * dash-style sample line. Picking an entry stores its index through SetNewIndex and runs Execute.
 * The command's IndexChanged and EnabledChanged events flow back to re-select its index, show its
 * AnotherValue text, or rebuild Items. Command must be assigned, with a filled Array, before the
 * user can change the selection, because the setter measures the Array and OnSelectedIndexChanged
 * reads command directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class MyToolStripComboBox : ToolStripComboBox, IMyToolStripItem
    {
        public MyToolStripComboBox()
        {
            // DropDownList keeps the text read-only, so a value can only come from Items; the
            // editable subclasses switch to DropDown.
            DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox.FlatStyle = FlatStyle.Standard;
            // OwnerDrawFixed hands painting of every item, and of the closed box, to
            // ComboBox_DrawItem at one fixed height.
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            // ComboBox_DrawItem (capital C) paints items, while the lower-case comboBox_DrawItem
            // overloads resync the selection with the command.
            ComboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
        }

        #region Implementation of IMyToolStripItem
        private Command command;
        public Command Command
        {
            get
            {
                return command;
            }
            set
            {
                // Detach from the previous command first, otherwise its events would keep driving
                // this item after it is replaced.
                if (command != null)
                {
                    command.EnabledChanged -= new EventHandler(command_EnabledChanged);
                    command.IndexChanged -= new EventHandler(comboBox_DrawItem);
                }
                command = value;
                if (command != null)
                {
                    command.IndexChanged += new EventHandler(comboBox_DrawItem);
                    command.EnabledChanged += new EventHandler(command_EnabledChanged);
                    Enabled = command.Enabled;
                    // Width is measured from the new command's Array, so that array must already
                    // be filled when the command is assigned.
                    ComboBox.Width = calcWidthForComboBox();
                }
                else
                {
                    Enabled = false;
                }
            }
        }
        /// <summary>
        /// Lets the command recompute its enabled and checked state; only Enabled is copied back,
        /// and the checked state stays on the command.
        /// </summary>
        public void CheckStates()
        {
            if (command == null)
            {
                return;
            }
            command.CheckEnabledStateForCommand();
            Enabled = command.Enabled;
            command.CheckCheckedStateForCommand();
        }
        #endregion
        #region Overrides
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Returning early when the index already matches the command stops a loop:
            // comboBox_DrawItem sets SelectedIndex to GetOldIndex, which re-enters here and would
            // otherwise execute the command again. In that case the base method is skipped, so
            // SelectedIndexChanged is not raised either.
            if (SelectedIndex == command.GetOldIndex())
            {
                return;
            }
            command.SetNewIndex(SelectedIndex);
            command.Execute();
            base.OnSelectedIndexChanged(e);
        }
        protected override void OnDropDown(EventArgs e)
        {
            // For a group-name command, the command's list is refreshed and Items rebuilt from it
            // before the list opens.
            if (command is RadioButtonGroupNameChangedCommand)
            {
                (command as RadioButtonGroupNameChangedCommand).Populate();
                Populate();
            }
            base.OnDropDown(e);
        }
        #endregion
        /// <summary>
        /// Returns the widest measured entry plus 2 * ItemHeight plus 15 px. Color entries are
        /// measured by Color.Name and doubled to leave room for the swatch, and DashStyle entries
        /// measure as empty. Example: with ItemHeight 15 and a widest text of 40 px, strings give
        /// 40 + 30 + 15 = 85 and colors give 80 + 30 + 15 = 125.
        /// </summary>
        private int calcWidthForComboBox()
        {
            int width = 0;
            Graphics graphics = TextBlockBase.TempGraphics;
            for (int i = 0; i < command.Array.Length; ++i)
            {
                string text = "";
                if (command.Type == typeof(string))
                {
                    text = command.Array[i] as string;
                }
                if (command.Type == typeof(Color))
                {
                    text = ((Color)command.Array[i]).Name;
                }
                int currentWidth = (int)graphics.MeasureString(text, ComboBox.Font).Width;
                if (command.Type == typeof(Color))
                {
                    currentWidth *= 2;
                }

                if (width < currentWidth)
                {
                    width = currentWidth;
                }
            }
            width += 2 * ComboBox.ItemHeight;
            width += 15;

            return width;
        }
        private void comboBox_DrawItem(object sender, EventArgs e)
        {
            comboBox_DrawItem();
        }
        /// <summary>
        /// When the command's value lies between Array entries (BetweenIndexes), the selection is
        /// cleared. For string and Color types, AnotherValue is then shown as text, while DashStyle
        /// only clears. Otherwise the command's index is re-selected, and Items are rebuilt first
        /// when stale.
        /// </summary>
        private void comboBox_DrawItem()
        {
            if (command.BetweenIndexes)
            {
                if (command.Type == typeof(string))
                {
                    SelectedIndex = -1;
                    Text = command.AnotherValue as string;
                }
                if (command.Type == typeof(Color))
                {
                    SelectedIndex = -1;
                    Text = ((Color)command.AnotherValue).Name;
                }
                if (command.Type == typeof(System.Drawing.Drawing2D.DashStyle))
                {
                    SelectedIndex = -1;
                }
            }
            else
            {
                int oldIndex = command.GetOldIndex();
                // Act when the index differs, or when it matches but the item there no longer
                // equals the Array entry.
                if (SelectedIndex != oldIndex
                    || (-1 != oldIndex && !SelectedItem.Equals(command.Array[oldIndex])))
                {
                    // Populate is needed when the item at the same index is stale, or when Items
                    // is too short for the index. For example, 3 items and an old index of 5
                    // rebuild before selecting.
                    if ((SelectedIndex == oldIndex && -1 != oldIndex && !SelectedItem.Equals(command.Array[oldIndex]))
                        || Items.Count <= oldIndex)
                    {
                        Populate();
                    }
                    // Setting SelectedIndex re-enters OnSelectedIndexChanged, which returns early
                    // because the index now equals GetOldIndex.
                    SelectedIndex = oldIndex;
                }
            }
        }
        /// <summary>
        /// On enable, Populate rebuilds the items from command.Array and resyncs the selection.
        /// </summary>
        private void command_EnabledChanged(object sender, EventArgs e)
        {
            if (command == null)
            {
                return;
            }
            Enabled = command.Enabled;
            if (Enabled)
            {
                Populate();
            }
        }
        #region Overrides to draw Items
        /// <summary>
        /// Paints one entry according to command.Type; for any other type nothing is drawn, not
        /// even the background.
        /// </summary>
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (command == null)
            {
                return;
            }
            if (command.Type == typeof(string))
            {
                applyStringForItem(e);
                return;
            }
            if (command.Type == typeof(Color))
            {
                applyColorForItem(e);
                return;
            }
            if (command.Type == typeof(System.Drawing.Drawing2D.DashStyle))
            {
                applyDashStyleForItem(e);
                return;
            }
        }
        private void applyStringForItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Index -1 is the closed box with no selection; it shows Text, which comboBox_DrawItem
            // set from AnotherValue.
            if (e.Index < 0)
            {
                e.Graphics.DrawString(Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
                return;
            }
            // An index past the Array end, as while Items and Array differ in length, draws only
            // the background.
            if (0 <= e.Index && e.Index < command.Array.Length)
            {
                e.Graphics.DrawString(command.Array[e.Index] as string, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left, e.Bounds.Top);
            }
        }
        private void applyColorForItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            Rectangle rectForColor = Rectangle.Empty;
            rectForColor.X = e.Bounds.Left;
            rectForColor.Y = e.Bounds.Top;
            // The swatch is 2 px shorter than the item and twice as wide as it is tall, and the
            // text starts right after it. For a 15 px item this gives a 13 x 26 swatch with text
            // at Left + 26.
            rectForColor.Height = e.Bounds.Height - 2;
            rectForColor.Width = 2 * rectForColor.Height;
            if (e.Index < 0)
            {
                e.Graphics.DrawString(Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + rectForColor.Width, e.Bounds.Top);
                return;
            }
            if (0 <= e.Index && e.Index < command.Array.Length)
            {
                Color color = (Color)command.Array[e.Index];
                e.Graphics.FillRectangle(new SolidBrush(color), rectForColor);
                e.Graphics.DrawRectangle(new Pen(Color.Black), rectForColor);
                // The displayed name goes through convertNameToString, so the sixteen basic colors
                // appear as resource strings.
                e.Graphics.DrawString(convertNameToString(color.Name), e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + rectForColor.Width, e.Bounds.Top);
            }
        }
        private void applyDashStyleForItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            Rectangle rectForDashStyle = Rectangle.Empty;
            rectForDashStyle.X = e.Bounds.Left;
            rectForDashStyle.Y = e.Bounds.Top;
            rectForDashStyle.Height = e.Bounds.Height - 2;
            // The sample fills the item less 2 px each way, and a 3 px line runs through its
            // vertical middle, for example y = 6 for Top 0 and Height 13.
            rectForDashStyle.Width = e.Bounds.Width - 2;
            if (e.Index < 0)
            {
                e.Graphics.DrawString(Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + rectForDashStyle.Width, e.Bounds.Top);
                return;
            }
            if (0 <= e.Index && e.Index < command.Array.Length)
            {
                System.Drawing.Drawing2D.DashStyle dashStyle = (System.Drawing.Drawing2D.DashStyle)command.Array[e.Index];

                Pen pen = new Pen(Color.Black, 3);
                pen.DashStyle = dashStyle;
                Point point1 = new Point(rectForDashStyle.Left, (rectForDashStyle.Top + rectForDashStyle.Bottom) / 2);
                Point point2 = new Point(rectForDashStyle.Right, (rectForDashStyle.Top + rectForDashStyle.Bottom) / 2);
                e.Graphics.DrawLine(pen, point1, point2);
                e.Graphics.DrawRectangle(new Pen(Color.Black), rectForDashStyle);
                pen.Dispose();
            }
        }
        #endregion
        #region Populate
        /// <summary>
        /// Rebuilds Items from command.Array between BeginUpdate and EndUpdate so the list repaints
        /// once, then resyncs the selection. Does nothing when the command or its Array is null.
        /// </summary>
        public void Populate()
        {
            if (command == null)
            {
                return;
            }
            if (command.Array == null)
            {
                return;
            }
            BeginUpdate();
            Items.Clear();
            for (int i = 0; i < command.Array.Length; ++i)
            {
                Items.Add(command.Array[i]);
            }
            EndUpdate();
            // A negative old index skips the resync, so the between-indexes text is not reapplied
            // here.
            if (command.GetOldIndex() < 0)
            {
                return;
            }
            comboBox_DrawItem();
        }
        #endregion

        /// <summary>
        /// Maps the sixteen basic color names to localized resource strings; any other name, such
        /// as the hex name of a custom color, is returned unchanged.
        /// </summary>
        private string convertNameToString(string color)
        {
            string convertedColor = color;

            switch (color)
            {
                case "Black":
                    convertedColor = Properties.Resource.BLACK;
                    break;
                case "Maroon":
                    convertedColor = Properties.Resource.MAROON;
                    break;
                case "Green":
                    convertedColor = Properties.Resource.GREEN;
                    break;
                case "Olive":
                    convertedColor = Properties.Resource.OLIVE;
                    break;
                case "Navy":
                    convertedColor = Properties.Resource.NAVY;
                    break;
                case "Purple":
                    convertedColor = Properties.Resource.PURPLE;
                    break;
                case "Teal":
                    convertedColor = Properties.Resource.TEAL;
                    break;
                case "Gray":
                    convertedColor = Properties.Resource.GRAY;
                    break;
                case "Silver":
                    convertedColor = Properties.Resource.SILVER;
                    break;
                case "Red":
                    convertedColor = Properties.Resource.RED;
                    break;
                case "Lime":
                    convertedColor = Properties.Resource.LIME;
                    break;
                case "Yellow":
                    convertedColor = Properties.Resource.YELLOW;
                    break;
                case "Blue":
                    convertedColor = Properties.Resource.BLUE;
                    break;
                case "Fuchsia":
                    convertedColor = Properties.Resource.FUCHSIA;
                    break;
                case "Aqua":
                    convertedColor = Properties.Resource.AQUA;
                    break;
                case "White":
                    convertedColor = Properties.Resource.WHITE;
                    break;
                default:
                    break;
            }

            return convertedColor;
        }
    }
}
