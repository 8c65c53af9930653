using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Embedded interop type declaring only the members used; the DispIds must match Word's,
    /// because calls are bound by these numbers.
    /// </summary>
    [Guid("00020970-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface _Application
    {
        [DispId(3)]
        Document ActiveDocument
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
