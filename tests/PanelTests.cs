extern alias Home;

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
        private static T find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                T found = (control as T) ?? find<T>(control);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }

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
                Registration.SubKey = "Software\\Form Pilot Home 3";
                using (MainForm form = new MainForm("", new Home::FormPilotHome.AboutProgram(),
                    new Home::FormPilotHome.PropertiesSettingsPresenter(), ProjectType.FormPilotHome,
                    AdditionalProjectType.NoDatabase, UserInterface.Standard))
                {
                    form.CreateDocument();
                    DocumentPresenter docPresenter = form.SelectedDocumentPresenter;
                    SaveCommandBase saveAsForm = new SaveCommandBase(SaveCommandType.SaveAsForm);
                    saveAsForm.AppPresenter = docPresenter.MainAppPresenter;
                    saveAsForm.DocumentPresenter = docPresenter;

                    using (Timer answer = new Timer())
                    {
                        answer.Interval = 50;
                        answer.Tick += delegate
                        {
                            foreach (Form open in Application.OpenForms)
                            {
                                FormNameDialog dialog = open as FormNameDialog;
                                if (null != dialog)
                                {
                                    answer.Stop();
                                    dialog.FileName = formName;
                                    dialog.DialogResult = DialogResult.OK;
                                    return;
                                }
                            }
                        };
                        answer.Start();
                        saveAsForm.Execute();
                    }

                    string saved = Path.Combine(FolderPath.GetFormsFolderPath(), formName + ".fdc");
                    TreeView tree = find<TreeView>(find<PDFDocumentComponents.Forms>(form));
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
            AppDomain domain = AppDomain.CreateDomain("forms", null, AppDomain.CurrentDomain.SetupInformation);
            string[] result = null;
            try
            {
                FormsProbe probe = (FormsProbe)domain.CreateInstanceAndUnwrap(
                    typeof(FormsProbe).Assembly.FullName, typeof(FormsProbe).FullName);
                result = probe.SaveAsFormAndOpen(formName);

                Assert.True(File.Exists(result[0]));
                Assert.Equal("listed", result[1]);
                Assert.Equal(Path.GetFullPath(result[0]), Path.GetFullPath(result[2]));
            }
            finally
            {
                AppDomain.Unload(domain);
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

                TextPropertiesGrid grid = find<TextPropertiesGrid>(form);
                TextPropertiesSettings settings = (TextPropertiesSettings)find<PropertyGrid>(grid).SelectedObject;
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
