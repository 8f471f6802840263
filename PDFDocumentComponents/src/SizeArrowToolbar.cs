/*
 * Supplies the toolbar for size-arrow elements and keeps one shared instance. The shared instance
 * is created on the first call to Instance, and it keeps that call's presenter. Its items are
 * stroke colour, dash style, line width and a clockwise-rotate button, and the rotate button is
 * bound to a rotation command made in createCommand. Each Update refreshes the base toolbar and
 * then points that command at the current document presenter and element. As a result, a rotate
 * click acts on whatever arrow the last Update saw.
 */
using System.Windows.Forms;
    

namespace PDFDocumentComponents
{
  public class SizeArrowToolbar : ShapeToolbar
  {
    /// <summary>
    /// One instance is shared by all callers. It is created lazily by Instance and is never
    /// replaced afterwards.
    /// </summary>
    private static SizeArrowToolbar m_toolBar;

    /// <summary>
    /// This command is built in createCommand. createRotateCWToolStripButton passes it to the
    /// button, so createCommand has to run before specialCreate, or the button is bound to null.
    /// </summary>
    private ChangeRotationSizeArrowCommand m_changeRotationCommand = null;

    public SizeArrowToolbar(MainAppPresenter appPresenter)
      : base(appPresenter)
    {
    }

    /// <summary>
    /// The setter accepts null, which clears the element, or an element whose Body is a
    /// SizeArrowBase. Any other body throws an ArgumentException before the base property is
    /// touched.
    /// </summary>
    public override UIElement UIElement
    {
      get { return base.UIElement; }
      set
      {
        if ((null != value) && (!(value.Body is SizeArrowBase)))
        {
          throw new System.ArgumentException("not valid type");
        }
        base.UIElement = value;
      }
    }

    /// <summary>
    /// The presenter is used only on the first call. Later calls return the same toolbar and ignore
    /// their argument, even if it is a different presenter.
    /// </summary>
    public static UIElementToolbar Instance(MainAppPresenter appPresenter)
    {
      if (null == m_toolBar)
      {
        m_toolBar = new SizeArrowToolbar(appPresenter);
      }
      return m_toolBar;
    }

    public override void Update()
    {
      // If the items have not been built yet, there is nothing to refresh, so the method returns
      // before the rotation command is touched.
      if (null == m_items)
      {
        return;
      }
      base.Update();
      // This runs after base.Update so that the command receives the document presenter and
      // element that the base refresh has just set.
      updateChangeRotationSizeArrowCommand();
      updateSizeArrow();
    }

    protected override void createCommand()
    {
      base.createCommand();
      m_changeRotationCommand = new ChangeRotationSizeArrowCommand();
    }

    protected override System.Windows.Forms.ToolStripItem[] specialCreate()
    {
      // The items run in this order: a separator, three stroke-style controls, another separator,
      // and the rotate button. These are the toolbar items specific to size arrows.
      System.Windows.Forms.ToolStripItem[] items =
        new System.Windows.Forms.ToolStripItem[] {createToolStripSeparator(),
                                                  createStrokeColorToolStripButton(),
                                                  createDashStyleToolStripComboBox(),
                                                  createLineWidthToolStripComboBox(),
                                                  createToolStripSeparator(),
                                                  createRotateCWToolStripButton()
                                                 };
      return items;
    }

    private void updateChangeRotationSizeArrowCommand()
    {
      m_changeRotationCommand.DocumentPresenter = m_docPresenter;
    }

    private void updateSizeArrow()
    {
      m_changeRotationCommand.SArrow = m_element;
    }

    private MyToolStripButton createRotateCWToolStripButton()
    {
      MyToolStripButton button = createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ROTATE,
                                                         "rotate_cw.png",
                                                         m_changeRotationCommand
                                                        );
      return button;
    }
  }
}
