/*
 * Supplies the gamma filter command; Instance() creates one shared object on first call and
 * returns it afterwards.
 */
namespace PDFDocumentComponents
{
	public class GammaCommand : BaseFilterCommand
	{
		private static GammaCommand s_Instance;

		public GammaCommand() : base(FiltersType.Gamma) {}

		public static GammaCommand Instance()
		{
			if (s_Instance == null)
			{
				s_Instance = new GammaCommand();
			}

			return s_Instance;
		}
	}
}
