// Stand-in for an Office window: the document's name and each add-in's ribbon tabs as plain
// WinForms controls. Using a control raises its event through the Add-in Express stand-in, then
// every control's state is read again, as Office re-queries a ribbon.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Extensibility;

namespace Office
{
    public class RibbonWindow : Form
    {
        private readonly OfficeDocument shownDocument;
        private readonly Label document = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<Action> refreshers = new List<Action>();
        private bool refreshing;

        public RibbonWindow(string application, OfficeDocument shownDocument, IEnumerable<IDTExtensibility2> addins)
        {
            this.shownDocument = shownDocument;
            Text = application;
            Width = 1000;
            Height = 260;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            ADXRibbons ribbon = application == "Word" ? ADXRibbons.msrWordDocument : ADXRibbons.msrExcelWorkbook;
            foreach (var module in addins.OfType<ADXAddinModule>())
            {
                IContainer container = module.GetContainer();
                foreach (var tab in container.Components.OfType<ADXRibbonTab>().Where(t => (t.Ribbons & ribbon) != 0))
                {
                    var page = new TabPage(tab.Caption);
                    var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
                    // Groups are flattened into one row, so group boundaries and captions are
                    // lost, unlike Office, which shows each group with its label.
                    foreach (var control in tab.Controls.SelectMany(g => g.Controls))
                        panel.Controls.Add(Show(control));
                    page.Controls.Add(panel);
                    tabs.TabPages.Add(page);
                }
            }
            Controls.Add(tabs);
            Controls.Add(document);
            RefreshRibbon();
        }

        private Control Show(ADXRibbonControl control)
        {
            Control shown;
            if (control is ADXRibbonButton)
            {
                var button = (ADXRibbonButton)control;
                // Only the caption is shown; the button's image and size are not, unlike Office's
                // ribbon.
                shown = new Button { AutoSize = true, Text = button.Caption };
                shown.Click += (s, e) => Use(button.Click);
            }
            else if (control is ADXRibbonCheckBox)
            {
                var checkBox = (ADXRibbonCheckBox)control;
                var box = new CheckBox { AutoSize = true, Text = checkBox.Caption, AutoCheck = false };
                box.Click += (s, e) => Use(checkBox.Click);
                refreshers.Add(() => box.Checked = checkBox.Pressed);
                shown = box;
            }
            else if (control is ADXRibbonComboBox)
            {
                var comboBox = (ADXRibbonComboBox)control;
                // Only listed items can be picked here, while Office's ribbon combo box also
                // accepts typed text.
                var box = new ComboBox { Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
                box.SelectedIndexChanged += (s, e) =>
                {
                    if (!refreshing && box.SelectedItem != null) Use(() => comboBox.Change((string)box.SelectedItem));
                };
                refreshers.Add(() =>
                {
                    box.Items.Clear();
                    box.Items.AddRange(comboBox.Items.Select(i => (object)i.Caption).ToArray());
                    box.SelectedItem = comboBox.Text;
                    toolTip.SetToolTip(box, comboBox.SuperTip);
                });
                var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown };
                panel.Controls.Add(new Label { AutoSize = true, Text = comboBox.Caption });
                panel.Controls.Add(box);
                shown = panel;
            }
            else
            {
                // A separator: a gap.
                shown = new Panel { Width = 12, Height = 1 };
            }
            refreshers.Add(() => shown.Enabled = control.Enabled);
            return shown;
        }

        private void Use(Action action)
        {
            action();
            RefreshRibbon();
        }

        public void RefreshRibbon()
        {
            refreshing = true;
            try
            {
                document.Text = shownDocument.FullName;
                foreach (Action refresh in refreshers) refresh();
            }
            finally
            {
                refreshing = false;
            }
        }
    }
}
