using Autodesk.Revit.UI;

using System.Windows.Media.Imaging;  // For image adding 
using System.Reflection;             // For putting the image in a dll 
using Python.Runtime;

namespace ZalmeTro
{
    /// <summary>
    /// The button is enabled only for project documents, not families.
    /// </summary>
    public class ButtonAccessibilityCheck : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            // Any exception, for example when no document is open, disables the button.
            try
            {
                // Check if the active document is a Family document
                if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
                {
                    return false;
                }

                return true;
            }

            catch
            {
                return false;
            }


        }

    }


    /// <summary>
    /// This is the inverse of ButtonAccessibilityCheck: the button is enabled only in family
    /// documents, and still disabled on any exception.
    /// </summary>
    public class ButtonAccessibilityCheck_family : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            try
            {
                // Check if the active document is a Family document
                if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
                {
                    return true;
                }

                return false;
            }

            catch
            {
                return false;
            }


        }

    }

    /// <summary>
    /// The button is enabled only for a project document whose active view is a View3D.
    /// </summary>
    public class ButtonAccessibilityCheck_3d : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            try
            {
                // Check if the active document is a Family document
                var doc_temp = applicationData.ActiveUIDocument.Document;
                // Family documents are rejected before the view type is checked.
                if (doc_temp.IsFamilyDocument)
                {
                    return false;
                }

                else
                {
                    // If the current document is not a family, check for the 3d view 
                    if (doc_temp.ActiveView is Autodesk.Revit.DB.View3D)
                    {
                        return true;
                    }

                }

                return false;

            }

            catch
            {
                return false;
            }


        }

    }

}
