/*
 * Enables a ribbon button only when a project document is active and its active view is a View3D.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ElbeLio
{
  public class ButtonAccessibilityCheck_3d : IExternalCommandAvailability
  {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
      // The try covers both the document and the view checks, so any exception while reading them
      // disables the button.
      try
      {
        Document doc = applicationData.ActiveUIDocument.Document;
        if (doc.IsFamilyDocument)
        {
          return (false);

        }
        if (doc.ActiveView is View3D)
        {
            return true;
        }
        return false;
      }

      catch
      {
        return (false);
      }

    }
  }
}
