using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The side panels of the main window: the forms library and the text properties.
    /// </summary>
    public class PanelTests
    {
        private static TreeNode findNode(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = (node.Text == text) ? node : findNode(node.Nodes, text);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the home edition's main window in its own application domain, because the menus
        /// are shared per process; saves its document with "save as form", answering the name
        /// dialog, and opens the form from the Forms panel. Returns the saved file name, whether
        /// the panel listed it, and the file name of the document opened from it.
        /// </summary>
        public class FormsProbe : MarshalByRefObject
        {
            public string[] SaveAsFormAndOpen(string formName)
            {
                using (MainForm form = TestSupport.NewMainForm(true, ""))
                {
                    form.CreateDocument();
                    DocumentPresenter docPresenter = form.SelectedDocumentPresenter;
                    SaveCommandBase saveAsForm = new SaveCommandBase(SaveCommandType.SaveAsForm);
                    saveAsForm.AppPresenter = docPresenter.MainAppPresenter;
                    saveAsForm.DocumentPresenter = docPresenter;

                    using (TestSupport.Answer<FormNameDialog>(dialog =>
                    {
                        dialog.FileName = formName;
                        dialog.DialogResult = DialogResult.OK;
                    }))
                    {
                        saveAsForm.Execute();
                    }

                    string saved = Path.Combine(FolderPath.GetFormsFolderPath(), formName + ".fdc");
                    TreeView tree = TestSupport.Find<TreeView>(TestSupport.Find<PDFDocumentComponents.Forms>(form));
                    TreeNode node = findNode(tree.Nodes, formName);
                    if (null == node)
                    {
                        return new string[] { saved, "not listed", null };
                    }
                    tree.SelectedNode = node;
                    tree.ContextMenuStrip.Items[0].PerformClick();
                    return new string[] { saved, "listed", form.SelectedDocumentPresenter.Document.FileName };
                }
            }
        }

        [Fact]
        public void FormsPanelListsAFormSavedAsFormAndOpensIt()
        {
            string formName = "form_" + Guid.NewGuid().ToString("N");
            string[] result = null;
            try
            {
                result = TestSupport.InDomain("forms", (FormsProbe probe) => probe.SaveAsFormAndOpen(formName));

                Assert.True(File.Exists(result[0]));
                Assert.Equal("listed", result[1]);
                Assert.Equal(Path.GetFullPath(result[0]), Path.GetFullPath(result[2]));
            }
            finally
            {
                if (null != result && File.Exists(result[0]))
                {
                    File.Delete(result[0]);
                }
            }
        }

        /// <summary>
        /// Selects an edit box on the page of the home edition's main window, so the window hands
        /// it to its Properties panel, and sets a maximum length there.
        /// </summary>
        public class PropertiesProbe : JobTests2.WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                TextBlockWithCarriage text = new TextBlockWithCarriage();
                text.IsEditBlock = true;
                text.Size = new SizeF(120, 30);
                UIElement element = new UIElement(text, new PointF(20, 20));
                page.Page.AddElement(element);
                page.SetActiveElement(element);

                TextPropertiesGrid grid = TestSupport.Find<TextPropertiesGrid>(form);
                TextPropertiesSettings settings = (TextPropertiesSettings)TestSupport.Find<PropertyGrid>(grid).SelectedObject;
                Assert.False(settings.MaxLength.MaxLengthEnable);

                settings.MaxLength.SetProperties(true, 25);
                Assert.Equal(25, text.MaxLength);

                doc.CommandsHistory.Undo();
                Assert.Equal(-1, text.MaxLength);
                grid.CheckItemsStates();
                Assert.False(settings.MaxLength.MaxLengthEnable);
            }
        }

        [Fact]
        public void PropertiesPanelChangeReachesTheTextBlockAndIsUndone()
        {
            JobTests2.run<PropertiesProbe>(true);
        }
    }
}
