/*
 * Declares the late-bound COM interfaces that managed code uses to read and set Excel border and
 * cell-interior formatting. Borders is enumerable and, indexed by an XlBordersIndex value, yields
 * one Border; Border and Borders both expose Color, LineStyle and Weight, while Interior exposes
 * only Color. Every call is dispatched by DispId, so each id must match the one the Excel object
 * expects.
 */
namespace Excel
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface type 2 routes calls through IDispatch by DispId. TypeIdentifier lets this local
    /// declaration stand equivalent to the same-GUID type declared in other assemblies. Only the
    /// members listed here are reachable through it.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00020854-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
    public interface Border
    {
        /// <summary>
        /// Each property is an object marshalled as a VARIANT, so callers pass boxed values and
        /// must cast what they read back.
        /// </summary>
        [DispId(0x63)]
        object Color { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] set; }
        [DispId(0x77)]
        object LineStyle { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x77)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x77)] set; }
        [DispId(120)]
        object Weight { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(120)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(120)] set; }
    }

    /// <summary>
    /// Uses DispIds 0x63, 0x77 and 120, the same ids as Border, so the same property names dispatch
    /// identically on either object.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00020855-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
    public interface Borders : IEnumerable
    {
        [DispId(0x63)]
        object Color { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] set; }
        [DispId(0x77)]
        object LineStyle { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x77)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x77)] set; }
        [DispId(120)]
        object Weight { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(120)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(120)] set; }
        /// <summary>
        /// DispId 0 is the default dispatch member; the index selects which single border of the
        /// collection is returned.
        /// </summary>
        [IndexerName("_Default"), DispId(0)]
        Border this[[In] XlBordersIndex Index] { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0)] get; }
    }

    [ComImport, TypeIdentifier, Guid("00020870-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
    public interface Interior
    {
        /// <summary>
        /// Shares DispId 0x63 with the Color of Border and Borders, so interior colour is set the
        /// same way as border colour.
        /// </summary>
        [DispId(0x63)]
        object Color { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x63)] set; }
    }
}
