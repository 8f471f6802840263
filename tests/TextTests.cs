/*
 * Text blocks are driven here as the user drives them, through TransparentTextBox key presses and
 * caret selections, and then checked through their text, size, caret, fonts, colours and formats.
 * Every test builds its own block or document, except that the last one sets the static
 * Format.ProjectType and Format.TextNameList, which stay set for any test run after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Text blocks: typing through the in-place editor wraps into lines, a maximum length stops
    /// input, formula fields compute from other fields, and a block keeps its runs and field
    /// properties through the XML of pages and shelves.
    /// </summary>
    public class TextTests
    {
        /// <summary>
        /// Set on the blocks and used to measure the expected width and line height, so both sides
        /// use one font.
        /// </summary>
        private static readonly Font s_font = new Font(FontFamily.GenericSansSerif, 20f, GraphicsUnit.Pixel);

        /// <summary>
        /// Each character goes in as one key press, the same path as typing; "\b" is a backspace.
        /// </summary>
        private static void type(TransparentTextBox box, string text)
        {
            foreach (char c in text)
            {
                box.KeyPressed(new KeyPressEventArgs(c));
            }
        }

        [Fact]
        public void TypedTextWrapsAtTheWidthOfTheBlock()
        {
            TextBlockWithCarriage block = new TextBlockWithCarriage();
            block.Wordwrap = true;
            block.Multiline = true;
            block.SetFontForAllText(s_font);
            float lineHeight = TextBlockBase.ComputeStringHeight(s_font);
            // Room for "aaaa bbbb" and its 2-pixel margins, not for one more word.
            float width = TextBlockBase.ComputeStringWidth("aaaa bbbb", s_font) + 5;
            // The block starts one line high: lineHeight plus the 2-pixel margin above and below.
            // Typing must grow only the height.
            block.SetAnySize(new SizeF(width, lineHeight + 4));

            using (TransparentTextBox box = new TransparentTextBox())
            {
                box.TextBlockWithCarriage = block;
                type(box, "aaaa bbbb cccc dddd eeee");
            }

            // "aaaa bbbb " / "cccc dddd " / "eeee": the box keeps its width and grows to 3 lines.
            Assert.Equal("aaaa bbbb cccc dddd eeee", block.Text);
            Assert.Equal(width, block.Size.Width);
            // Three lines plus the same 4 pixels of margin, compared to 3 decimal places because
            // the heights are floats.
            Assert.Equal(3 * lineHeight + 4, block.Size.Height, 3);
            // The caret ends after the last typed character, at 24.
            Assert.Equal(block.Text.Length, block.CaretPosition);
        }

        [Fact]
        public void MaximumLengthStopsTypingAndPasting()
        {
            TextBlockWithCarriage block = new TextBlockWithCarriage();
            block.IsEditBlock = true;
            block.MaxLength = 5;
            using (TransparentTextBox box = new TransparentTextBox())
            {
                box.TextBlockWithCarriage = block;
                type(box, "abcdefgh");
                // Typing stops at MaxLength: "fgh" is dropped.
                Assert.Equal("abcde", block.Text);
                // Backspace removes "e", which leaves "abcd" with room for one more character.
                type(box, "\b");
            }
            // An insertion that does not come from the box is capped too: only "x" of "xyz" fits,
            // giving "abcdx".
            block.AddTextInCurrentPosition("xyz");
            Assert.Equal("abcdx", block.Text);
        }

        /// <summary>
        /// Builds an editable block that other formulas can refer to by its name. A formula gives
        /// it a General format with 2 decimal places. Every field goes at the same point;
        /// overlapping does not matter here.
        /// </summary>
        private static TextBlockWithCarriage field(GraphicsPage page, string name, string text, string formula)
        {
            TextBlockWithCarriage block = new TextBlockWithCarriage();
            block.IsEditBlock = true;
            block.Name = name;
            block.SetText(text);
            if (formula != null)
            {
                Format format = Format.Empty;
                format.ContainsFormula = true;
                format.FormulaValue = formula;
                format.Category = Category.General;
                format.DecimalPlaces = 2;
                block.Format = format;
            }
            page.AddElement(new UIElement(block, new PointF(10, 10)));
            return block;
        }

        [Fact]
        public void FormulaFieldsComputeFromOtherFields()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 400, 300, false);
            GraphicsPage page = (GraphicsPage)document.GetPage(0);
            // A formula over a formula field listed before the field it reads.
            TextBlockWithCarriage grand = field(page, "Grand", "", "(Total+1)*2");
            TextBlockWithCarriage total = field(page, "Total", "", "Price*Count/8");
            field(page, "Price", "3", null);
            field(page, "Count", "4", null);
            // Starts as "old" so the test can show that a bad formula clears the text.
            TextBlockWithCarriage broken = field(page, "Broken", "old", "Price*Missing");

            // One call updates every formula field on the document, so Grand is right even though
            // it comes before Total.
            document.UpdateAllFormulaTextFieldsIfNeed();

            // Total = 3*4/8 = 1.5, then Grand = (1.5+1)*2 = 5. The expected text is formatted with
            // "f2" in the current culture, as the field's format is.
            Assert.Equal(1.5.ToString("f2"), total.Text);
            Assert.Equal(5.0.ToString("f2"), grand.Text);
            // A formula naming no field gives no value.
            Assert.Equal(string.Empty, broken.Text);
        }

        [Fact]
        public void BlockRoundTripsThroughXmlWithItsRunsAndFieldProperties()
        {
            TextBlockWithCarriage block = new TextBlockWithCarriage(true, true, true, 90, "amount", false, 3f,
                true, 12f, true, new Formula(true, "A+B", Category.Scientific, 3, "e3"));
            block.MaxLength = 20;
            block.Align = HorizontalAlignment.Center;
            block.SetFontForAllText(s_font);
            block.SetText("Hello World");
            // Passing true extends the selection from the last caret, so 6 then 11 selects "World"
            // and 0 then 5 selects "Hello".
            block.SetCaretPosition(6, false);
            block.SetCaretPosition(11, true);
            block.SetGeneralFontBold(true);
            block.SetCaretPosition(0, false);
            block.SetCaretPosition(5, true);
            block.SetFontColor(Color.Red);
            UIElement element = new UIElement(block, new PointF(30, 40));

            // Same serializer type as pages and shelves use, written to a string and read back.
            XmlSerializer serializer = new XmlSerializer(typeof(UIElement));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, element);
            UIElement read = (UIElement)serializer.Deserialize(new StringReader(xml.ToString()));

            TextBlockWithCarriage readBlock = Assert.IsType<TextBlockWithCarriage>(read.Body);
            Assert.Equal("Hello World", readBlock.Text);
            Assert.Equal("amount", readBlock.Name);
            Assert.Equal(block.Size, readBlock.Size);
            Assert.True(readBlock.IsEditBlock && readBlock.Multiline && readBlock.Wordwrap);
            Assert.True(readBlock.Stepped && readBlock.RequiredForFilling);
            Assert.Equal(12f, readBlock.CharStep);
            Assert.Equal(3f, readBlock.LineSpacing);
            Assert.Equal(20, readBlock.MaxLength);
            Assert.Equal(90, readBlock.Angle);
            Assert.Equal(HorizontalAlignment.Center, readBlock.Align);
            // Equals on the whole Format also covers the formula given to the constructor.
            Assert.True(readBlock.Format.Equals(block.Format));

            // "Hello " regular, "World" bold; "Hello" red, the rest black.
            readBlock.SetCaretPosition(0, false);
            readBlock.SetCaretPosition(6, true);
            // "Hello " is not bold.
            Assert.False(readBlock.GetGeneralFontBold());
            readBlock.SetCaretPosition(11, true);
            // Over 0 to 11 the selection mixes regular and bold, so no single font comes back.
            Assert.Null(readBlock.GetFont());
            readBlock.SetCaretPosition(6, false);
            readBlock.SetCaretPosition(11, true);
            Assert.True(readBlock.GetGeneralFontBold());
            // The bold run keeps the size of s_font.
            Assert.Equal(s_font.Size, readBlock.GetFont().Size);
            // The colours are mixed across the text, so the whole-text colour is empty.
            Assert.Equal(Color.Empty, readBlock.GetFontColorForAllText());
            Assert.Equal(block.ColorsRelations.Relations, readBlock.ColorsRelations.Relations);
            // The first colour relation maps to red, the colour given to "Hello".
            Assert.Equal(Color.Red.ToArgb(), readBlock.ColorsRelations.Colors[readBlock.ColorsRelations.Relations[0].Key].ToArgb());
        }

        [Fact]
        public void OkStaysOffForABadCustomTemplateWhenTheFormulaIsMadeValid()
        {
            // The dialog uses these static settings; "A" is the only field name a formula may use.
            Format.ProjectType = ProjectType.PDFMaker;
            Format.TextNameList = new System.Collections.Generic.List<string> { "A" };
            using (FormatDialog dialog = new FormatDialog())
            {
                dialog.Format = new Format(Category.Custom, 2, "f2", "", false, true, "A");
                dialog.Show();
                Button ok = (Button)dialog.Controls.Find("okButton", true)[0];
                // "x2" is an invalid custom template, so OK turns off.
                dialog.Controls.Find("formatTextBox", true)[0].Text = "x2";
                Assert.False(ok.Enabled);
                // The formula becomes valid, but the bad template still keeps OK off.
                dialog.Controls.Find("formulaTextBox", true)[0].Text = "A+2";
                Assert.False(ok.Enabled);
            }
        }
    }
}
