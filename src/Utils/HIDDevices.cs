using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace Admin.NET.Plugin.VoiceControlLighting.Utils;

/// <summary>
/// HID设备类
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct HIDD_ATTRIBUTES
{
    /// <summary>
    /// 设备属性结构大小
    /// </summary>
    public int Size;
    /// <summary>
    /// 供应商ID
    /// </summary>
    public ushort VendorID;
    /// <summary>
    /// 产品ID
    /// </summary>
    public ushort ProductID;
    /// <summary>
    /// 产品版本号
    /// </summary>
    public ushort VersionNumber;
}

/// <summary>
/// HID设备类
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct HIDP_CAPS
{
    /// <summary>
    /// Usage
    /// </summary>
    public short Usage;

    /// <summary>
    /// Usage Page
    /// </summary>
    public short UsagePage;

    /// <summary>
    /// Input 报文长度(字节为单位)
    /// </summary>
    public short InputReportByteLength;

    /// <summary>
    /// Output 报文长度(字节为单位)
    /// </summary>
    public short OutputReportByteLength;

    /// <summary>
    /// Feature 报文长度(字节为单位)
    /// </summary>
    public short FeatureReportByteLength;

    /// <summary>
    /// 保留
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
    public short[] Reserved;

    /// <summary>
    /// 链接集合结点数目
    /// </summary>
    public short NumberLinkCollectionNodes;

    /// <summary>
    /// Input 的 button 结构数组大小
    /// </summary>
    public short NumberInputButtonCaps;

    /// <summary>
    /// Input 的 value 结构数组大小
    /// </summary>
    public short NumberInputValueCaps;

    /// <summary>
    /// Input 的 data 结构数组大小
    /// </summary>
    public short NumberInputDataIndices;

    /// <summary>
    /// Output 的 button 结构数组大小
    /// </summary>
    public short NumberOutputButtonCaps;

    /// <summary>
    /// Output 的 value 结构数组大小
    /// </summary>
    public short NumberOutputValueCaps;

    /// <summary>
    /// Output 的 data 结构数组大小
    /// </summary>
    public short NumberOutputDataIndices;

    /// <summary>
    /// feature 的 button 结构数组大小
    /// </summary>
    public short NumberFeatureButtonCaps;

    /// <summary>
    /// feature 的 value 结构数组大小
    /// </summary>
    public short NumberFeatureValueCaps;

    /// <summary>
    /// Feature data 结构数组元素数目
    /// </summary>
    public short NumberFeatureDataIndices;
}

/// <summary>
/// HID设备类
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SP_DEVICE_INTERFACE_DETAIL_DATA
{
    /// <summary>
    /// 结构体大小
    /// </summary>
    public int cbSize;
    /// <summary>
    /// 设备路径
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
    public byte[] DevicePath;
}

/// <summary>
/// Windows UDID，是一个 128 bit 的 数字标识符
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public struct GUID
{
    /// <summary>
    /// Sequential layout with 4 + 2 + 2 + 8 = 16 bytes matches the 128-bit native GUID. The struct
    /// is placed inline in SP_INTERFACE_DEVICE_DATA and SP_DEVINFO_DATA, so any change in its size
    /// moves every field after it in those structs. Each array must hold exactly its SizeConst
    /// elements when marshaled, or marshaling throws. Data1 is a 32-bit field kept as raw bytes, so
    /// on little-endian Windows its bytes come in reverse order compared with the first group of
    /// the usual text form.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public Byte[] Data1;
    /// <summary>
    /// This is a 16-bit native field kept as raw bytes, and the same byte-order rule applies to
    /// Data3.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] Data2;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[] Data3;
    /// <summary>
    /// This field is already a byte array in the native struct, so its eight bytes appear in the
    /// same order as in the text form.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public Byte[] Data4;
};

/// <summary>
/// Device Interface Data Structure.
/// Used to receive the interface instance IDs that belong to a specific device setup class.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct SP_INTERFACE_DEVICE_DATA_64
{
    /// <summary>
    /// 结构大小
    /// </summary>
    public int cbSize;
    /// <summary>
    /// 接口类GUID
    /// </summary>
    public GUID InterfaceClassGuid;
    /// <summary>
    /// 标志
    /// </summary>
    public int Flags;
    /// <summary>
    /// 保留字段
    /// </summary>
    public long Reserved;
}

/// <summary>
/// Device Interface Data Structure.
/// Used to receive the interface instance IDs that belong to a specific device setup class.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct SP_INTERFACE_DEVICE_DATA
{
    /// <summary>
    /// 结构大小
    /// </summary>
    public int cbSize;
    /// <summary>
    /// 接口类GUID
    /// </summary>
    public GUID InterfaceClassGuid;
    /// <summary>
    /// 标志
    /// </summary>
    public int Flags;
    /// <summary>
    /// 保留字段
    /// </summary>
    public IntPtr Reserved;
}

/// <summary>
/// Device Information Except Data Structure.
/// Used to receive information about a device information set member.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public struct SP_DEVINFO_DATA
{
    /// <summary>
    ///  Size of this structure, in bytes. Callers must set this member to sizeof(SP_DEVINFO_DATA)
    /// </summary>
    public int cbSize;
    /// <summary>
    /// GUID of the device’s setup class.
    /// </summary>
    public GUID ClassGuid;
    /// <summary>
    /// An opaque handle to the device instance (also known as a handle to the devnode).
    /// </summary>
    public int DevInst;
    /// <summary>
    /// Reserved. Do not use.
    /// </summary>
    public IntPtr Reserved;
}
