// Stand-in for the PDF viewer's two interop assemblies (the real viewer is a Windows-only ActiveX
// control, a host that is not rebuilt). It holds only the members that the program calls. The page
// is a multi-line text box: the text selected there is Selection.Text(), and releasing the mouse in
// it raises OnViewLButtonUp. The host opens a document (page text and named fields), which raises
// OnDocumentChanged, and clicks a field by name, which raises OnFieldLButtonDown.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iStylePDF
{
    public class ISPField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ISPFields
    {
        internal readonly List<ISPField> list = new List<ISPField>();

        public int Count { get { return list.Count; } }
        public ISPField this[int index] { get { return list[index]; } }
        public ISPField this[string name] { get { return list.First(f => f.Name == name); } }
    }

    public class ISPSelection
    {
        internal TextBox page;

        public string Text() { return page.SelectedText; }
    }

    public class ISPTool
    {
        internal ISPApplication application;
        internal int index;

        public void Select() { application.SelectedTool = index; }
    }

    public class ISPTools
    {
        internal ISPApplication application;

        public ISPTool this[int index] { get { return new ISPTool { application = application, index = index }; } }
    }

    public class ISPApplication
    {
        public ISPApplication() { Tools = new ISPTools { application = this }; }

        public ISPTools Tools { get; private set; }
        // The index of the tool selected last, -1 before any.
        public int SelectedTool { get; internal set; } = -1;
    }

    public class ISPDocument
    {
        public ISPFields Fields { get; } = new ISPFields();
        public ISPSelection Selection { get; internal set; }
        public object Application { get; internal set; }
    }

    public class ISPDocuments
    {
        public ISPDocument ActiveDocument { get; internal set; }
    }
}

namespace AxiStylePDF
{
    using iStylePDF;

    public class _ISPApplicationEvents_OnFieldLButtonDownEvent
    {
        public ISPField field;
    }

    public class _ISPApplicationEvents_OnViewLButtonUpEvent { }

    public class _ISPApplicationEvents_OnDocumentChangedEvent { }

    public delegate void _ISPApplicationEvents_OnFieldLButtonDownEventHandler(object sender, _ISPApplicationEvents_OnFieldLButtonDownEvent e);
    public delegate void _ISPApplicationEvents_OnViewLButtonUpEventHandler(object sender, _ISPApplicationEvents_OnViewLButtonUpEvent e);
    public delegate void _ISPApplicationEvents_OnDocumentChangedEventHandler(object sender, _ISPApplicationEvents_OnDocumentChangedEvent e);

    public class AxSPApplication : UserControl
    {
        private readonly TextBox page = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly ISPApplication application = new ISPApplication();

        public event _ISPApplicationEvents_OnFieldLButtonDownEventHandler OnFieldLButtonDown;
        public event _ISPApplicationEvents_OnViewLButtonUpEventHandler OnViewLButtonUp;
        public event _ISPApplicationEvents_OnDocumentChangedEventHandler OnDocumentChanged;

        public AxSPApplication()
        {
            Controls.Add(page);
            page.MouseUp += (sender, e) => ViewLButtonUp();
            Open("", new Dictionary<string, string>());
        }

        public ISPDocuments Documents { get; } = new ISPDocuments();

        // Shows a document: the page text and its form fields by name and value.
        public void Open(string text, IDictionary<string, string> fields)
        {
            page.Text = text;
            ISPDocument doc = new ISPDocument { Selection = new ISPSelection { page = page }, Application = application };
            doc.Fields.list.AddRange(fields.Select(f => new ISPField { Name = f.Key, Value = f.Value }));
            Documents.ActiveDocument = doc;
            OnDocumentChanged?.Invoke(this, new _ISPApplicationEvents_OnDocumentChangedEvent());
        }

        // Selects part of the page and releases the mouse there.
        public void SelectText(int start, int length)
        {
            page.Select(start, length);
            ViewLButtonUp();
        }

        public void ClickField(string name)
        {
            OnFieldLButtonDown?.Invoke(this, new _ISPApplicationEvents_OnFieldLButtonDownEvent { field = Documents.ActiveDocument.Fields[name] });
        }

        private void ViewLButtonUp()
        {
            OnViewLButtonUp?.Invoke(this, new _ISPApplicationEvents_OnViewLButtonUpEvent());
        }
    }
}
