/*
 * Checks that the managed HID and SetupAPI interop structs marshal to the sizes and field offsets
 * of the Windows headers, so fields filled by native calls land where the managed code reads them.
 * The HID test writes known values into a raw 64-byte buffer and reads it back through the
 * marshaler. The SetupAPI test compares sizes and offsets directly.
 */
using System.Runtime.InteropServices;
using Admin.NET.Plugin.VoiceControlLighting.Utils;

namespace Admin.NET.Plugin.VoiceControlLighting.Tests;

public class HIDDevicesTests
{
    [Fact]
    public void HidpCaps_MatchesTheNativeLayout()
    {
        // hidpi.h: five USHORTs, USHORT Reserved[17], then ten USHORT counts: 64 bytes in all.
        var native = new byte[64];
        // The ten counts start at offset 44, after five USHORTs (10 bytes) and Reserved[17] (34
        // bytes), two bytes apart: index 0 holds 101 at 44, index 9 holds 110 at 62.
        for (short i = 0; i < 10; i++)
        {
            BitConverter.TryWriteBytes(native.AsSpan(44 + 2 * i), (short)(101 + i));
        }

        // Pinning keeps the array in place while the marshaler reads it through a raw pointer, and
        // the finally frees the handle even if marshaling throws.
        var handle = GCHandle.Alloc(native, GCHandleType.Pinned);
        HIDP_CAPS caps;
        try
        {
            caps = Marshal.PtrToStructure<HIDP_CAPS>(handle.AddrOfPinnedObject());
        }
        finally
        {
            handle.Free();
        }

        Assert.Equal(64, Marshal.SizeOf<HIDP_CAPS>());
        Assert.Equal(new short[] { 101, 102, 103, 104, 105, 106, 107, 108, 109, 110 }, new[]
        {
            caps.NumberLinkCollectionNodes, caps.NumberInputButtonCaps, caps.NumberInputValueCaps,
            caps.NumberInputDataIndices, caps.NumberOutputButtonCaps, caps.NumberOutputValueCaps,
            caps.NumberOutputDataIndices, caps.NumberFeatureButtonCaps, caps.NumberFeatureValueCaps,
            caps.NumberFeatureDataIndices,
        });
    }

    [Fact]
    public void SetupApiStructs_MatchTheNativeLayout()
    {
        // setupapi.h: DWORD cbSize, GUID, DWORD, ULONG_PTR Reserved; cbSize is set to the marshaled size.
        var size = IntPtr.Size == 8 ? 32 : 28;
        // The fields before Reserved take 4 + 16 + 4 = 24 bytes; an 8-byte ULONG_PTR makes 32 in a
        // 64-bit process, a 4-byte one makes 28 in a 32-bit process.
        Assert.Equal(size, Marshal.SizeOf<SP_DEVINFO_DATA>());
        Assert.Equal(size, Marshal.SizeOf<SP_INTERFACE_DEVICE_DATA>());
        // The _64 variant must be 32 bytes whatever the process bitness, with the GUID right after
        // cbSize at 4 and Flags after the 16-byte GUID at 20.
        Assert.Equal(32, Marshal.SizeOf<SP_INTERFACE_DEVICE_DATA_64>());
        Assert.Equal(4, (int)Marshal.OffsetOf<SP_INTERFACE_DEVICE_DATA_64>(nameof(SP_INTERFACE_DEVICE_DATA_64.InterfaceClassGuid)));
        Assert.Equal(20, (int)Marshal.OffsetOf<SP_INTERFACE_DEVICE_DATA_64>(nameof(SP_INTERFACE_DEVICE_DATA_64.Flags)));
    }
}
