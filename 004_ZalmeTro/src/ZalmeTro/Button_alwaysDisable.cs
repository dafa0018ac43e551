using Autodesk.Revit.UI;

using System.Windows.Media.Imaging;  // For image adding 
using System.Reflection;             // For putting the image in a dll 




using Python.Runtime;

namespace ZalmeTro
{
    /// <summary>
    /// The button stays disabled in every context, whatever the document or selection.
    /// </summary>
    public class Button_alwaysDisable : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            return false;
        }

    }


    
}
