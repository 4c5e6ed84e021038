/*
 * Declares the Excel automation interfaces the program calls for cell borders, fonts, custom
 * properties, conditional formats and defined names, each bound to Excel's COM type by the GUID in
 * its Guid attribute. TypeIdentifier makes the runtime treat each declaration as equivalent to any
 * other interface carrying the same GUID, so objects Excel hands back can be cast to these types.
 * Every interface is IDispatch-based: a property or method call becomes an IDispatch invoke
 * carrying the member's DispId, so the DispId values, not member order or names, select what Excel
 * runs.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A single edge of a range's border; it is reached through the Borders indexer, not created
    /// directly.
    /// </summary>
    [ComImport]
    [Guid("00020854-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface Border
    {
        /// <summary>
        /// Both LineStyle and Weight travel as VARIANTs (MarshalAs Struct on object), so a caller
        /// may pass an enum value or a plain number and must cast what the getter returns.
        /// </summary>
        [DispId(119)]
        object LineStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(119)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(119)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(120)]
        object Weight
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(120)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(120)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// The border collection of a range; setting LineStyle or Weight here is sent to the collection
    /// object, while the indexer reaches a single edge's Border.
    /// </summary>
    [ComImport]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface Borders : IEnumerable
    {
        [DispId(119)]
        object LineStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(119)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(119)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(120)]
        object Weight
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(120)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(120)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// DispId 0 is the default member, so this indexer is what Excel runs when the collection
        /// itself is invoked with an argument; IndexerName gives it the name _Default, and the
        /// XlBordersIndex value picks which edge's Border is returned.
        /// </summary>
        [IndexerName("_Default")]
        [DispId(0)]
        Border this[[In] XlBordersIndex Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Custom properties attached to a worksheet object; DefaultMember names _Default so
    /// reflection-based default calls map to the DispId 0 member.
    /// </summary>
    [ComImport]
    [Guid("00024452-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("_Default")]
    [TypeIdentifier]
    public interface CustomProperties : IEnumerable
    {
        /// <summary>
        /// Name goes over as a BSTR and Value as a VARIANT; the new property comes back as an
        /// interface pointer typed as CustomProperty.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(181)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CustomProperty Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// DispId -4 is the standard COM new-enumerator member; the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator, which is what lets foreach run over the
        /// collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    /// <summary>
    /// A single name/value pair from CustomProperties; Name is readable and writable, while the
    /// value is exposed only through the read-only _Default.
    /// </summary>
    [ComImport]
    [Guid("00024453-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("_Default")]
    [TypeIdentifier]
    public interface CustomProperty
    {
        [DispId(110)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Read-only DispId 0 member returning the property value as a VARIANT, so callers get an
        /// object and must cast it.
        /// </summary>
        [DispId(0)]
        object _Default
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// Text formatting of a range; every property is a VARIANT rather than a typed value, so Bold
    /// takes a boolean, Size a number and Name a string, all boxed as object.
    /// </summary>
    [ComImport]
    [Guid("0002084D-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface Font
    {
        [DispId(96)]
        object Bold
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(96)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(96)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(101)]
        object Italic
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(101)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Unlike Name.Name, which is a BSTR string, this DispId 110 member is a VARIANT; DispIds
        /// are scoped to their own interface, so the shared number does not link the two.
        /// </summary>
        [DispId(110)]
        object Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(104)]
        object Size
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(104)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(104)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(106)]
        object Underline
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(106)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(106)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Conditional formats of a range; only indexed lookup is declared here.
    /// </summary>
    [ComImport]
    [Guid("00024424-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface FormatConditions : IEnumerable
    {
        /// <summary>
        /// Index is sent as a VARIANT and the result comes back as a raw IDispatch typed dynamic,
        /// so members of the returned format condition are bound at run time and a misspelt member
        /// fails only when called.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(170)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic Item([In][MarshalAs(UnmanagedType.Struct)] object Index);
    }

    /// <summary>
    /// A defined name in a workbook; _Default and Name both return strings but are separate
    /// DispIds, so they can hold different text.
    /// </summary>
    [ComImport]
    [Guid("000208B9-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface Name
    {
        [DispId(0)]
        string _Default
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Readable and writable as a BSTR; assigning it sends a property put with DispId 110 to
        /// Excel.
        /// </summary>
        [DispId(110)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// RefersTo is a VARIANT, so the getter returns an object that callers must convert, and
        /// the setter accepts whatever value is boxed into it.
        /// </summary>
        [DispId(938)]
        object RefersTo
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(938)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(938)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
