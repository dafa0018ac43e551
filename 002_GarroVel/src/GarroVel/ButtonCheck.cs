/*
 * Four availability rules for ribbon commands: Revit calls IsCommandAvailable on each and enables
 * the button only when it returns true. The first three read the active document and, for the 3D
 * rule, its active view; any exception while reading them, such as the null ActiveUIDocument when
 * no document is open, disables the button instead of propagating.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Microsoft.CSharp.RuntimeBinder;


namespace GarroVel
{
    
    public class ButtonAccessibilityCheck : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            try
            {
                Document doc = applicationData.ActiveUIDocument.Document;
                if (doc.IsFamilyDocument)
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
    /// The inverse of the class above: true only when the active document is a family document.
    /// </summary>
    public class ButtonAccessibilityCheck_family : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            try
            {
                Document doc = applicationData.ActiveUIDocument.Document;
                if (doc.IsFamilyDocument)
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
    /// True only for a project document whose active view is a View3D or a subclass of it; a plan
    /// view in a project, or any family document, gives false.
    /// </summary>
    public class ButtonAccessibilityCheck_3d : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            try
            {
                Document doc = applicationData.ActiveUIDocument.Document;
                if (doc.IsFamilyDocument)
                {
                    return false;
                }
                else if (doc.ActiveView is View3D)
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
    /// Ignores both arguments and returns false, so any button naming this class is always
    /// disabled.
    /// </summary>
    public class Button_alwaysDisable : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return false;
        }
    }
}
