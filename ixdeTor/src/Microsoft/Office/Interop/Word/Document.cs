/*
 * Binds to Word's Document interface through its GUID and exposes the document's location, saving
 * under a file name, and export to a fixed format such as PDF. The export takes every setting as
 * an explicit argument, using the one-member Wd enums declared alongside.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Embedded interop type declaring only the members used; the DispIds must match Word's.
    /// Optional ref parameters may be left out by the caller, which then passes Type.Missing.
    /// </summary>
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface Document
    {
        [DispId(3)]
        string Path
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// FullName includes the file name, while Path above gives only its folder.
        /// </summary>
        [DispId(29)]
        string FullName
        {
            [DispId(29)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(376)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([Optional][In][MarshalAs(UnmanagedType.Struct)] ref object FileName);

        /// <summary>
        /// Every argument before FixedFormatExtClassPtr is required and passed by value.
        /// </summary>
        [DispId(448)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ExportAsFixedFormat([In][MarshalAs(UnmanagedType.BStr)] string OutputFileName, [In] WdExportFormat ExportFormat, [In] bool OpenAfterExport, [In] WdExportOptimizeFor OptimizeFor, [In] WdExportRange Range, [In] int From, [In] int To, [In] WdExportItem Item, [In] bool IncludeDocProps, [In] bool KeepIRM, [In] WdExportCreateBookmarks CreateBookmarks, [In] bool DocStructureTags, [In] bool BitmapMissingFonts, [In] bool UseISO19005_1, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object FixedFormatExtClassPtr);

        /// <summary>
        /// SaveAs2 takes the same single argument as SaveAs but is a separate member with its own
        /// DispId.
        /// </summary>
        [DispId(453)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs2([Optional][In][MarshalAs(UnmanagedType.Struct)] ref object FileName);
    }
}
