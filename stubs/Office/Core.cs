// Stand-in for the Office host API (Office core ribbon types and VSTO task panes and add-in base),
// which the host programs provide and which is not rebuilt: plain in-memory objects with only the
// members the add-ins call, and a few for the host's part (raising start-up, asking for the ribbon).
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string ribbonID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public interface IRibbonUI
    {
    }

    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1
    }

    public enum MsoAutoShapeType
    {
        msoShapeRectangle = 1
    }
}

namespace Microsoft.Office.Tools
{
    using Microsoft.Office.Core;

    public class CustomTaskPane
    {
        private bool mVisible;

        public CustomTaskPane(System.Windows.Forms.UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public System.Windows.Forms.UserControl Control { get; }
        public string Title { get; }
        public int Width { get; set; }

        public bool Visible
        {
            get => mVisible;
            set
            {
                if (mVisible == value) return;
                mVisible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler VisibleChanged;
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public CustomTaskPane Add(System.Windows.Forms.UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            Add(pane);
            return pane;
        }
    }

    /// <summary>
    /// The add-in as the host sees it: the host raises Startup and Shutdown and asks for the ribbon.
    /// </summary>
    public abstract class AddInBase
    {
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        public IRibbonExtensibility RequestRibbon()
        {
            return CreateRibbonExtensibilityObject();
        }

        public void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        public void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        private readonly Ribbon.RibbonFactory mRibbonFactory = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory()
        {
            return mRibbonFactory;
        }
    }
}
