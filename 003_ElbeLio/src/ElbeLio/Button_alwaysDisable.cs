/*
 * Keeps a ribbon button disabled at all times, whatever the document or selection.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ElbeLio
{
  public class Button_alwaysDisable : IExternalCommandAvailability
  {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return (false);
    }
  }
}
