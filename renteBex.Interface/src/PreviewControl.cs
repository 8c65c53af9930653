/*
 * Shows a PDF viewer that is loaded at run time from the renteBex.dll in the renteBex.UI
 * installation directory and placed inside this control. OnLoad creates the viewer once, outside
 * the designer. OpenDocument and CloseDocument then forward to it by late-bound calls. Both return
 * false when the viewer was never created or when the call throws, so a document can only be
 * opened after the control has loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace renteBex.Interface
{
    /// <summary>
    /// Hosts the PDF viewer control from the installed renteBex.dll, created by reflection so this
    /// library does not reference it at build time.
    /// </summary>
    public class PreviewControl : UserControl
    {
        private Control pdfViewerControl;
        private System.ComponentModel.IContainer components;

        public PreviewControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                try
                {
                    // The first installed instance also points assembly resolution at the
                    // installation directory, so the viewer's own dependencies can load; it also
                    // starts the shared waiter thread.
                    var remoteServer = new renteBexRemoteServer();
                    // If the installation was not found, loading fails and the control stays
                    // empty, so OpenDocument returns false.
                    var asm = System.Reflection.Assembly.LoadFrom(remoteServer.GetExeDirectory() + "\\renteBex.dll");
                    // If the type is not found, the cast yields null, the Dock assignment throws
                    // into the empty catch, and the field stays null.
                    pdfViewerControl = (asm.CreateInstance("renteBex.Core.UI.PdfViewerControl") as Control);
                    pdfViewerControl.Dock = DockStyle.Fill;
                    this.Controls.Add(pdfViewerControl);
                    // If this call fails, the failure is swallowed too, but the viewer is already
                    // stored and docked, so OpenDocument still works.
                    pdfViewerControl.GetType().InvokeMember("ConfigureContextMenu", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, pdfViewerControl, null);
                }
                catch
                {
                }
            }
        }
        public bool OpenDocument(string filePath)
        {
            try
            {
                if (pdfViewerControl == null) return false;
                // True only means the call returned without an exception; the path is passed on
                // unchanged.
                pdfViewerControl.GetType().InvokeMember("OpenDocument", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, pdfViewerControl, new object[] { filePath });
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool CloseDocument()
        {
            try
            {
                if (pdfViewerControl == null) return false;
                pdfViewerControl.GetType().InvokeMember("CloseDocument", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, pdfViewerControl, new object[] { });
                return true;
            }
            catch
            {
                return false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PreviewControl";
            this.Size = new System.Drawing.Size(584, 446);
            this.ResumeLayout(false);

        }
    }
}
