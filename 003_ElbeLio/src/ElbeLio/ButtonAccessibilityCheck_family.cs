/*
 * Enables a ribbon button only when the active document is a family document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ElbeLio
{
  public class ButtonAccessibilityCheck_family : IExternalCommandAvailability
  {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
      // Any exception while reading the document disables the button.
      try
      {
        if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
        {
          return (true);

        }
        return (false);

      }

      catch
      {
        return (false);
      }

    }
  }
}
