/*
 * Holds the eraser size as static state shared by every instance and read by
 * EraserRegionBase.GetEraserRect. The labels in m_array line up with two switch tables that map
 * list index to size and back: index 4 is "16x16" and size 16. SetNewIndex changes the current
 * size at once, and Execute copies it into the previous size that GetOldIndex reports.
 */
namespace PDFDocumentComponents
{
	public class EraserSizeChangedCommand : Command
	{
		#region Variables
		private static EraserSizeChangedCommand m_object;
		/// <summary>
		/// Both sizes start at 16, which GetOldIndex maps to index 4.
		/// </summary>
		static private int m_oldEraserSize = 16;
		static private int m_eraserSize = 16;
		protected GraphicsPage m_page;			
		#endregion
		#region Constructors

		public EraserSizeChangedCommand()
			: base()
		{
			FillList();
		}
		#endregion Constructors

		#region Methods
		public static EraserSizeChangedCommand Instance()
		{
			if (m_object == null)
			{
				m_object = new EraserSizeChangedCommand();
			}
			return m_object;
		}
		#endregion

		#region Properties
		public GraphicsPage Page
		{
			set
			{
				m_page = value;
			}
		}

		public static int EraserSize
		{
			get
			{
				return EraserSizeChangedCommand.m_eraserSize;
			}
		}
		#endregion Properties

		#region Methods
		private void FillList()
		{
			m_array = new string[] { "1x1", "2x2", "3x3", "8x8", "16x16", "32x32", "64x64", "128x128", "256x256" };
		}

		#region Command implementation
		public override int GetOldIndex()
		{
			return GetIndexOfEraserSize(EraserSizeChangedCommand.m_oldEraserSize);
		}

		public override void SetNewIndex(int index)
		{
			EraserSizeChangedCommand.m_eraserSize = GetEraserSizeOfIndex(index);
		}

		private int GetIndexOfEraserSize(int size)
		{
			switch (size)
			{
				case 1:
					return 0;
				case 2:
					return 1;
				case 3:
					return 2;
				case 8:
					return 3;
				case 16:
					return 4;
				case 32:
					return 5;
				case 64:
					return 6;
				case 128:
					return 7;
				case 256:
					return 8;
				default:
					// Any size outside the nine listed ones gives -1.
					return -1;
			}
		}

		private int GetEraserSizeOfIndex(int index)
		{
			switch (index)
			{
				case 0:
					return 1;
				case 1:
					return 2;
				case 2:
					return 3;
				case 3:
					return 8;
				case 4:
					return 16;
				case 5:
					return 32;
				case 6:
					return 64;
				case 7:
					return 128;
				case 8:
					return 256;
				default:
					// An index outside 0 to 8 makes SetNewIndex set the eraser size to -1.
					return -1;
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			m_oldEraserSize = m_eraserSize;
		}

		protected override void checkEnableState()
		{
			// Enabled only once a page with a background is set and the presenter has a document.
			this.Enabled = (m_docPresenter != null && m_docPresenter.Document != null && m_page != null && m_page.Background != null) ? true : false;
		}
		#endregion
		#endregion
	}
}
