/*
 * Rotates one image element by a stored rotation step, with undo and redo. Execute with history
 * records the element's invalid rectangle and size before and after changeRotation, then pushes a
 * clone to the presenter's history. Without history it reapplies the step and forces the recorded
 * new size. UnExecute applies a step derived for undo and restores the old size. updateParentPage
 * repaints the union of both recorded rectangles.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to rotate an image or image replacer (changes property angle).
    /// </summary>
    public class ChangeImageRotationCommand : ElementCommandWithSizeChanging
    {
        #region Members
        /// <summary>
        /// Step added to the image's current rotation each time the command is applied; it is
        /// reused for redo, and for undo through Transform.GetRotation with false.
        /// </summary>
        private Rotation m_rotation;
        /// <summary>
        /// When false, changeRotation swaps the image's width and height on odd differences; it is
        /// true by default.
        /// </summary>
        private bool m_changeSize = true;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rotation">Rotation changes.</param>
        public ChangeImageRotationCommand(Rotation rotation)
        {
            m_rotation = rotation;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rotation">Rotation changes.</param>
        /// <param name="changeSize">Specifies change size or not.</param>
        public ChangeImageRotationCommand(Rotation rotation, bool changeSize)
        {
            m_rotation = rotation;
            m_changeSize = changeSize;
        }

        /// <summary>
        /// Creates new clone of command (nessesary for macro command).
        /// </summary>
        /// <returns>New clone of command.</returns>
        public ChangeImageRotationCommand Clone()
        {
            // The clone snapshots the rotation, element, sizes and rectangles, so later runs of
            // this instance leave the history entry unchanged.
            ChangeImageRotationCommand cmdCh = new ChangeImageRotationCommand(m_rotation);
            cmdCh.AllowUpdating = this.AllowUpdating;
            cmdCh.m_docPresenter = this.m_docPresenter;
            cmdCh.m_element = this.m_element;
            cmdCh.m_oldSize = this.m_oldSize;
            cmdCh.m_newSize = this.m_newSize;
            cmdCh.m_changeSize = this.m_changeSize;
            cmdCh.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cmdCh.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;
            return cmdCh;
        }

        /// <summary>
        /// Sets image (by default = null).
        /// </summary>
        public UIElement Image
        {
            set
            {
                // Null clears the element. Any other value must have an ImageBase body, or
                // ArgumentException is thrown before the field changes.
                if (value != null && !(value.Body is ImageBase))
                {
                    throw new System.ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        protected ImageBase image
        {
            get
            {
                return m_element.Body as ImageBase;
            }
        }

        /// <summary>
        /// Executes command.
        /// </summary>
        /// <param name="addToHistory">If true - adding command to commands history.</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                Executed = true;
                // save all data, because of the rotation transformation
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;
                Rotation beginRotation = Transform.GetRotation(image.Angle);
                changeRotation(m_rotation);
                // Captured after the rotation; together with the earlier capture it bounds the
                // area that updateParentPage repaints.
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;
                addCommandToHistory();
                updateParentPage();
            }
            else
            {
                // On redo the step is added to the current angle again, and the size recorded at
                // the first execution is forced back instead of being recomputed.
                changeRotation(m_rotation);
                m_element.Body.Size = m_newSize;
                updateParentPage();
            }
        }

        /// <summary>
        /// Cancel execution of command.
        /// </summary>
        public override void UnExecute()
        {
            // The undo step comes from the stored step; the size saved before the first execution
            // is then restored.
            Rotation rotation = Transform.GetRotation(m_rotation, false);

            changeRotation(rotation);
            m_element.Body.Size = m_oldSize;
            updateParentPage();
        }

        /// <summary>
        /// Gets true if command is reversible.
        /// </summary>
        /// <returns>True if command is reversible.</returns>
        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Checks Enabled property of command (if enabled - element isn't null ).
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// Only a null element disables the command; the Image setter checks the body type.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a ready command for one element. Assigning Image validates the body and can throw
        /// ArgumentException.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, Rotation rotation, bool changeSize)
        {
            ChangeImageRotationCommand cmd = new ChangeImageRotationCommand(rotation, changeSize);
            cmd.DocumentPresenter = docPresenter;
            cmd.Image = element;
            return cmd;
        }

        private void changeRotation(Rotation rotation)
        {
            Rotation imageRotation = Transform.GetRotation(image.Angle);//old rotation
            // Enum values wrap modulo 4. For example, current 3 plus step 2 gives 5 % 4 = 1.
            rotation = (Rotation)(((int)imageRotation + (int)rotation) % 4); // new rotation
            image.Angle = Transform.GetAngle(rotation);
            Rotation newRotation = Transform.GetRotation(image.Angle);
            int swapValue = System.Math.Abs((int)newRotation - (int)imageRotation);
            // An odd difference swaps width and height and an even one keeps them. For example, 0
            // to 1 gives 1 and swaps, 0 to 2 gives 2 and keeps, 3 to 0 gives 3 and swaps.
            if (!m_changeSize && swapValue % 2 == 1)
            {
                SizeF size = image.Size;
                image.Size = new SizeF(size.Height, size.Width);
            }
            updateParentPage();
        }

        private void addCommandToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        protected override void updateParentPage(bool allowUpdating)
        {
            // Elements whose body is not on a GraphicsPage are not repainted.
            GraphicsPage page = m_element.Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }
            PagePresenter pagePres = m_docPresenter.GetPagePresenter(page);
            if (!pagePres.ContainsFocus)
            {
                pagePres.FocusView();
            }
            // The union covers the areas before and after rotation, so both are redrawn. For
            // example, old (0,0,10,20) and new (0,0,20,10) give (0,0,20,20).
            RectangleF invRect = RectangleF.Union(m_oldUnScaledInvalidRect, m_newUnScaledInvalidRect);
            pagePres.UnScaledInvalidateView(invRect);
            // With allowUpdating false only invalidation happens, and the border and view updates
            // are skipped.
            if (allowUpdating)
            {
                pagePres.UpdateBorder(m_element);
                pagePres.UpdateView();
            }
        }
    }
}
