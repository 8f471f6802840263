/*
 * Derives from Resource and adds no members, so it exposes Resource's accessible members unchanged
 * under its own type name.
 */
using FormPilotHome.Properties;

namespace FormPilotHome
{
  public class ResourceStrings : Resource
  {
    public ResourceStrings()
    {
    }
  }
}
