// Stand-in for Office's shared type library (Microsoft.Office.Core, office.dll), which is not served
// here: the ribbon contracts and the custom document properties, with only the members the add-ins use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, Guid("000C0396-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5
    }

    public enum MsoButtonState
    {
        msoButtonUp = 0,
        msoButtonDown = -1,
        msoButtonMixed = 2
    }

    public class DocumentProperty
    {
        public DocumentProperty(string name, MsoDocProperties type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }
        public MsoDocProperties Type { get; set; }
        public object Value { get; set; }
    }

    /// <summary>A document's custom properties, kept in insertion order.</summary>
    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> _items = new List<DocumentProperty>();

        public int Count { get { return _items.Count; } }

        public DocumentProperty this[object index]
        {
            get
            {
                if (index is int) return _items[(int)index - 1];
                DocumentProperty found = _items.Find(p => string.Equals(p.Name, (string)index, StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new ArgumentException("Invalid procedure call or argument: " + index);
                return found;
            }
        }

        /// <summary>
        /// LinkToContent and LinkSource are ignored and Type is only cast, so the property holds
        /// the given Value as it is. In Office a true LinkToContent ties the property to the
        /// content named by LinkSource.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (_items.Exists(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new COMException("A property of that name already exists: " + Name);
            DocumentProperty item = new DocumentProperty(Name, (MsoDocProperties)Type, Value);
            _items.Add(item);
            return item;
        }

        public void Remove(DocumentProperty item)
        {
            _items.Remove(item);
        }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
