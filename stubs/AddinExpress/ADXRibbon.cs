// Stand-in for Add-in Express's ribbon components. There is no Office to raise the events, so each
// button, combo box and check box has one public call through which a host raises them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public interface IRibbonControl
    {
        string Id { get; }
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonOnActionChange_EventHandler(object sender, IRibbonControl Control, string text);

    [Flags]
    public enum ADXRibbons
    {
        msrWordDocument = 1,
        msrExcelWorkbook = 2
    }

    public enum ADXRibbonXControlSize
    {
        Regular,
        Large
    }

    /// <summary>
    /// What every ribbon component carries; it joins the container it is given.
    /// </summary>
    public class ADXRibbonControl : Component, IRibbonControl
    {
        public ADXRibbonControl(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public string Id { get; set; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public List<ADXRibbonControl> Controls { get; } = new List<ADXRibbonControl>();
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
        public string IdMso { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonSeparator : ADXRibbonControl
    {
        public ADXRibbonSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        public void Click()
        {
            OnClick?.Invoke(this, this, false);
        }
    }

    public class ADXRibbonCheckBox : ADXRibbonControl
    {
        public ADXRibbonCheckBox(IContainer container) : base(container) { }
        public bool Pressed { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        public void Click()
        {
            Pressed = !Pressed;
            OnClick?.Invoke(this, this, Pressed);
        }
    }

    public class ADXRibbonItem
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public Color ImageTransparentColor { get; set; }
    }

    public class ADXRibbonComboBox : ADXRibbonControl
    {
        public ADXRibbonComboBox(IContainer container) : base(container) { }
        public List<ADXRibbonItem> Items { get; } = new List<ADXRibbonItem>();
        public string Text { get; set; }
        public string SuperTip { get; set; }
        public event ADXRibbonOnActionChange_EventHandler OnChange;

        public void Change(string text)
        {
            Text = text;
            OnChange?.Invoke(this, this, text);
        }
    }
}
