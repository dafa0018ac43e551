// Stand-in for Revit's database API (RevitAPI.dll): documents, elements, views and collectors,
// with only the members that the add-ins and the stand-in host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        /// <summary>
        /// The mode is ignored here, whereas Revit's attribute keeps it in its Mode property.
        /// </summary>
        public TransactionAttribute(TransactionMode mode) { }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        /// <summary>
        /// Revit's Application has no public constructor; here the version name is simply what the
        /// caller passes.
        /// </summary>
        public Application(string versionName) { VersionName = versionName; }
        public string VersionName { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { INVALID = -1, OST_Walls = -2000011, OST_Views = -2000279 }

    public class Element
    {
        public Element(string name, BuiltInCategory category) { Name = name; Category = category; }
        public string Name { get; }
        public BuiltInCategory Category { get; }
    }

    public class ElementType : Element
    {
        public ElementType(string name, BuiltInCategory category) : base(name, category) { }
    }

    public class Wall : Element
    {
        public Wall(string name) : base(name, BuiltInCategory.OST_Walls) { }
    }

    public class View : Element
    {
        public View(string name) : base(name, BuiltInCategory.OST_Views) { }
    }

    public class View3D : View
    {
        public View3D(string name) : base(name) { }
    }

    public class Image : Element
    {
        public Image(string name) : base(name, BuiltInCategory.INVALID) { }
    }

    public class Document
    {
        /// <summary>
        /// Revit gives add-ins no public Document constructor; here the caller builds one, and its
        /// Elements list, seeded with the active view, is everything a FilteredElementCollector in
        /// this stub can find.
        /// </summary>
        public Document(string title, bool isFamilyDocument, Autodesk.Revit.ApplicationServices.Application application, View activeView)
        {
            Title = title;
            IsFamilyDocument = isFamilyDocument;
            Application = application;
            ActiveView = activeView;
            Elements.Add(activeView);
        }
        public string Title { get; }
        public bool IsFamilyDocument { get; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public View ActiveView { get; }
        public List<Element> Elements { get; } = new List<Element>();
    }

    public class ElementSet { }

    public class CategorySet { }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document) { elements = document.Elements; }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            elements = elements.Where(e => !(e is ElementType));
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category == category);
            return this;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            elements = elements.Where(e => type.IsInstanceOfType(e));
            return this;
        }

        public IList<Element> ToElements() { return elements.ToList(); }

        public IEnumerator<Element> GetEnumerator() { return elements.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

// Namespaces that the add-ins import and use nothing from: one type of Revit's own in each.
namespace Autodesk.Revit.DB.Architecture { public class Room : Autodesk.Revit.DB.Element { public Room(string name) : base(name, BuiltInCategory.INVALID) { } } }
namespace Autodesk.Revit.DB.Mechanical { public class Duct : Autodesk.Revit.DB.Element { public Duct(string name) : base(name, BuiltInCategory.INVALID) { } } }
namespace Autodesk.Revit.DB.Plumbing { public class Pipe : Autodesk.Revit.DB.Element { public Pipe(string name) : base(name, BuiltInCategory.INVALID) { } } }
namespace Autodesk.Revit.DB.IFC { public class IFCAnyHandle { } }
namespace Autodesk.Revit.DB.ExtensibleStorage { public class Schema { } }
namespace Autodesk.Revit.DB.Structure { public enum StructuralType { NonStructural } }
namespace Autodesk.Revit.DB.Structure.StructuralSections { public class StructuralSection { } }
namespace Autodesk.Revit.DB.Visual { public class Asset { } }
namespace Autodesk.Revit.DB.Events { public class DocumentOpenedEventArgs : EventArgs { } }
namespace Autodesk.Revit.Exceptions { public class InvalidOperationException : System.InvalidOperationException { public InvalidOperationException(string message) : base(message) { } } }
