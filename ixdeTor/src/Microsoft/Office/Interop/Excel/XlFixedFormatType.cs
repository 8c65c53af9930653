/*
 * Embedded, type-equivalent Excel interop enum; its members take the implicit values 0 for
 * xlTypePDF and 1 for xlTypeXPS.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFixedFormatType")]
    public enum XlFixedFormatType
    {
        xlTypePDF,
        xlTypeXPS
    }
}
