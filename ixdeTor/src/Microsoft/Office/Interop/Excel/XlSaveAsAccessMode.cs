/*
 * Embedded, type-equivalent Excel interop enum of save-as access modes. Its explicit values, not
 * the declaration order, are what get passed: xlNoChange 1, xlShared 2, xlExclusive 3.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }
}
