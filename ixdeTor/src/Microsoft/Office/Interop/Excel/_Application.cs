/*
 * Declares a type-equivalent part of Excel's COM _Application interface that exposes only the
 * read-only ActiveWorkbook and _Default properties. Calls go through COM interop by the listed
 * dispatch IDs and have no managed body.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Excel
{
    [DefaultMember("_Default")]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface _Application
    {
        [DispId(308)]
        Workbook ActiveWorkbook
        {
            [DispId(308)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId 0, together with the DefaultMember attribute on the interface, makes this the
        /// interface's default property.
        /// </summary>
        [DispId(0)]
        string _Default
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
