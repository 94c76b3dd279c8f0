/*
 * Wraps the native pac_i8024W_UWP_x64.dll for C# callers as static methods that take a slot and,
 * for most of them, a channel number. Each public method forwards its arguments to one P/Invoke
 * declaration in the nested NativeMethods class and passes the native result straight back. The
 * exceptions are LibDate, which fills a byte buffer and turns it into a string, and the hex
 * read-backs, which narrow the native int to short. Outputs can be written as a float value or as
 * a raw 16-bit value. The gain and offset readers return their results through ref parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace pac8024WNet
{
    public class pac8024W
    {
        public static short LibVersion()
        {
            return NativeMethods.pac_i8024W_GetLibVersion();
        }

        public static string LibDate()
        {
            // The native function gets only the array and not its length, so these 32 bytes are
            // all the room it has. Because byte is blittable, the array is pinned and what the
            // native code writes shows up in b.
            byte[] b = new byte[32];
            NativeMethods.pac_i8024W_GetLibDate(b);
            return AscArr2Str(b);
        }

        public static short Init(short slot)
        {
            return NativeMethods.pac_i8024W_Initial(slot);
        }

        public static short FirmwareVersion(short slot)
        {
            return NativeMethods.pac_i8024W_GetFirmwareVersion(slot);
        }

        public static void VoltageOut_Hex(short slot, short ch, short hData)
        {
            NativeMethods.pac_i8024W_VoltageOut_Hex(slot, ch, hData);
        }

        public static void VoltageOut(short slot, short ch, float fData)
        {
            NativeMethods.pac_i8024W_VoltageOut(slot, ch, fData);
        }

        public static void CurrentOut(short slot, short ch, float fData)
        {
            NativeMethods.pac_i8024W_CurrentOut(slot, ch, fData);
        }

        public static void CurrentOut_Hex(short slot, short ch, short hData)
        {
            NativeMethods.pac_i8024W_CurrentOut_Hex(slot, ch, hData);
        }

        /// <summary>
        /// The short slot and channel widen implicitly to the int parameters of the read-back
        /// import.
        /// </summary>
        public static float VoltageOut_Readback(short slot, short ch)
        {
            return NativeMethods.pac_i8024W_VoltageOut_Readback(slot, ch);
        }

        public static float CurrentOut_Readback(short slot, short ch)
        {
            return NativeMethods.pac_i8024W_CurrentOut_Readback(slot, ch);
        }

        public static short VoltageOut_Hex_Readback(short slot, short ch)
        {
            // The native function returns int, and the cast keeps only the low 16 bits, so 0x1FFFF
            // would become -1.
            return (short)NativeMethods.pac_i8024W_VoltageOut_Hex_Readback(slot, ch);
        }

        public static short CurrentOut_Hex_Readback(short slot, short ch)
        {
            return (short)NativeMethods.pac_i8024W_CurrentOut_Hex_Readback(slot, ch);
        }

        static string AscArr2Str(byte[] b)
        {
            // The buffer is re-encoded from ASCII to UTF-16 before decoding, so any byte above 127
            // comes out as '?'.
            return Encoding.Unicode.GetString(Encoding.Convert(Encoding.ASCII, Encoding.Unicode, b), 0, b.Length);
        }

        public static string Arr2Str(byte[] buffer)
        {
            // Unlike AscArr2Str, the bytes are read directly as little-endian UTF-16, two per
            // character, so a 4-byte buffer gives two characters.
            return new UnicodeEncoding().GetString(buffer, 0, buffer.Length);
        }

        public static void Voltage_Gain(short slot, short ch, ref int vMax, ref int vMin)
        {
            // The native call writes both limits back into the caller's variables through the ref
            // arguments.
            NativeMethods.pac_i8024W_ReadVoltageGain(slot, ch, ref vMax, ref vMin);
        }

        public static void Current_Gain(short slot, short ch, ref int iMax, ref int iMin)
        {
            NativeMethods.pac_i8024W_ReadCurrentGain(slot, ch, ref iMax, ref iMin);
        }

        /// <summary>
        /// Unlike the other wrappers, this takes an int slot and channel plus a type selector. Its
        /// import is bound through EntryPoint to the export I8024_ReadGainOffsetInfo, not to a name
        /// matching the declaration.
        /// </summary>
        public static void ReadGainOffsetInfo(int slot, int ch, int type, ref float gain, ref float offset)
        {
            NativeMethods.pac_i8024_ReadGainOffsetInfo(slot, ch, type, ref gain, ref offset);
        }


        /// <summary>
        /// Holds the raw DllImport declarations, each bound by its method name to an export of the
        /// same name unless EntryPoint says otherwise. Because the class is private, these are
        /// reachable only through the wrappers above.
        /// </summary>
        private class NativeMethods
        {
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern short pac_i8024W_GetLibVersion();

            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern short pac_i8024W_GetFirmwareVersion(Int16 slot);

            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_GetLibDate(byte[] libDate);

            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern Int16 pac_i8024W_Initial(Int16 slot);

            /*     D/A Write Method    */
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_VoltageOut(Int16 slot, Int16 ch, float fData);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_VoltageOut_Hex(Int16 slot, Int16 ch, Int16 hData);

            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_CurrentOut(Int16 slot, Int16 ch, float fData);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_CurrentOut_Hex(Int16 slot, Int16 ch, Int16 hData);

            /*    D/A Read-back Method    */
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern float pac_i8024W_VoltageOut_Readback(int slot, int ch);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern int pac_i8024W_VoltageOut_Hex_Readback(int slot, int ch);

            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern float pac_i8024W_CurrentOut_Readback(int slot, int ch);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern int pac_i8024W_CurrentOut_Hex_Readback(int slot, int ch);

            /*    Read Gain/Offset information    */
            [DllImport("pac_i8024W_UWP_x64.dll", EntryPoint = "I8024_ReadGainOffsetInfo")]
            public static extern void pac_i8024_ReadGainOffsetInfo(int slot, int ch, int type, ref float gain, ref float offset);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_ReadVoltageGain(int slot, int ch, ref int vMax, ref int vMin);
            [DllImport("pac_i8024W_UWP_x64.dll")]
            public static extern void pac_i8024W_ReadCurrentGain(int slot, int ch, ref int iMax, ref int iMin);
        }

    }
}
