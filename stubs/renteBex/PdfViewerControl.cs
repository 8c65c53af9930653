// Stand-in for renteBex.dll's PDF viewer control: it renders nothing and shows the open file's
// name and size.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace renteBex.Core.UI
{
    public class PdfViewerControl : Control
    {
        public void ConfigureContextMenu()
        {
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("Close", null, (s, e) => CloseDocument());
        }

        public void OpenDocument(string path)
        {
            var info = new FileInfo(path);
            Text = info.Name + " (" + info.Length + " bytes)";
            Invalidate();
        }

        public void CloseDocument()
        {
            Text = "";
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }
}
