/*
 * Declares, as an embedded interop type, the few members of Excel's Workbook that are needed: its
 * location, saving, and export to a fixed format. The GUID together with TypeIdentifier lets the
 * runtime treat this interface as equivalent to Excel's own Workbook type. Each member is reached
 * by its DispId, so those numbers must match Excel's.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface Workbook
    {
        [DispId(289)]
        string FullName
        {
            // The getter repeats the property's DispId and returns a BSTR, which the marshaler
            // turns into a string.
            [DispId(289)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(291)]
        string Path
        {
            [DispId(291)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(283)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();

        /// <summary>
        /// AccessMode takes an XlSaveAsAccessMode value; the rest are optional.
        /// </summary>
        [DispId(1925)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([Optional][In][MarshalAs(UnmanagedType.Struct)] object Filename, [Optional][In][MarshalAs(UnmanagedType.Struct)] object FileFormat, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Password, [Optional][In][MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [Optional][In][MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [Optional][In][MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In] XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange);

        /// <summary>
        /// Only Type is required; each optional object argument travels as a VARIANT, and one a C#
        /// caller leaves out is sent as Type.Missing.
        /// </summary>
        [DispId(3005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ExportAsFixedFormat([In] XlFixedFormatType Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Filename, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Quality, [Optional][In][MarshalAs(UnmanagedType.Struct)] object IncludeDocProperties, [Optional][In][MarshalAs(UnmanagedType.Struct)] object IgnorePrintAreas, [Optional][In][MarshalAs(UnmanagedType.Struct)] object From, [Optional][In][MarshalAs(UnmanagedType.Struct)] object To, [Optional][In][MarshalAs(UnmanagedType.Struct)] object OpenAfterPublish, [Optional][In][MarshalAs(UnmanagedType.Struct)] object FixedFormatExtClassPtr);
    }
}
