/*
 * Enables a ribbon button only for project documents, not family documents.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ElbeLio
{
  public class ButtonAccessibilityCheck : IExternalCommandAvailability
  {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
      // If reading the active document throws, for example when no document is open, the button is
      // disabled.
      try
      {
        if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
        {
          return (false);

        }
        return (true);

      }

      catch
      {
        return (false);
      }

    }
  }
}
