/*
 * Declares the shared types the app uses: P/Invoke bindings to the native usb_relay_device.dll and
 * a struct laid out to match what that library returns, plus a RelayDevice that opens a relay by
 * serial number and keeps the native handle. It also declares a lazily built resource accessor, a
 * read-only application settings class, several enums, and static holder classes. Every resource
 * name and settings key is fetched at run time through StringResources.GetString with a numeric
 * index rather than written as a literal. The holder classes are global slots with no
 * initializers, so each one stays null until some code assigns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Struct fields use sequential layout by default, so declaration order is the layout the
    /// marshaller maps onto native memory; reordering, adding or removing fields shifts every later
    /// field.
    /// </summary>
    public struct RelayDeviceInfo
    {
        /// <summary>
        /// Marshalled as a pointer to a null-terminated single-byte ANSI string, not as inline
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string SerialNumber;

        /// <summary>
        /// Kept as a raw pointer-sized integer, so it is not marshalled further and stays valid
        /// only as long as the native side keeps that memory.
        /// </summary>
        nint devicePath;
        /// <summary>
        /// Enum field that marshals as a 4-byte int; a native value not listed in RelayType still
        /// lands here as its plain number.
        /// </summary>
        RelayType deviceType;
        /// <summary>
        /// Pointer-sized value taken from native memory as is; it is not followed or dereferenced
        /// anywhere in this struct.
        /// </summary>
        nint nextDevice;

        /// <summary>
        /// Plain pass-through accessor over devicePath; the lower-case name is what callers bind
        /// to, so renaming it breaks them.
        /// </summary>
        public nint device_path
        {
            get => devicePath;
            set => devicePath = value;
        }

        public RelayType DeviceType
        {
            get => deviceType;
            set => deviceType = value;
        }

        public nint NextDevice
        {
            get => nextDevice;
            set => nextDevice = value;
        }
    }

    /// <summary>
    /// Static bindings to the native relay library, all using the Cdecl calling convention. Handles
    /// are plain Int32 values returned by OpenWithSerialNumber and passed back into the close and
    /// channel calls.
    /// </summary>
    public sealed class RelayDeviceApi
    {
        /// <summary>
        /// Returns a raw native pointer; it is private, carries no SetLastError or CharSet options,
        /// and reading it as RelayDeviceInfo needs the struct layout above.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_enumerate", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr EnumerateDevices();

        /// <summary>
        /// With SetLastError set, a caller can read the native error through
        /// Marshal.GetLastWin32Error right after the call.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_init", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitRelayLibrary();

        /// <summary>
        /// The string is passed as ANSI LPStr and its length is passed separately as a second
        /// argument.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_open_with_serial_number", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int OpenWithSerialNumber([MarshalAs(UnmanagedType.LPStr)] string serialNumber, Int32 length);
        /// <summary>
        /// Takes the handle that OpenWithSerialNumber returned and gives back no status.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_close", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CloseDevice(Int32 handle);
        /// <summary>
        /// Acts on every channel of the device behind the handle; the Int32 result is returned to
        /// the caller unchecked.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_open_all_relay_channel", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 OpenAllChannels(Int32 handle);
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_close_all_relay_channel", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 CloseAllChannels(Int32 handle);
        /// <summary>
        /// Channel is a plain Int32 with no range check here, so any value reaches the native call
        /// as given.
        /// </summary>
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_close_one_relay_channel", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 CloseOneChannel(Int32 handle, Int32 channel);
        [DllImport("usb_relay_device.dll", EntryPoint = "usb_relay_device_open_one_relay_channel", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 OpenOneChannel(Int32 handle, Int32 channel);
    }

    public sealed partial class RelayDevice : IDisposable
    {
        /// <summary>
        /// Native handle from OpenWithSerialNumber, stored without checking for a failure value.
        /// </summary>
        private int handle;
        string serialNumber;
        bool disposed;

        /// <summary>
        /// Opening happens in the constructor, so creating an instance already talks to the native
        /// library. A null serial throws NullReferenceException when serial.Length is evaluated,
        /// before the native call.
        /// </summary>
        public RelayDevice(string serial)
        {
            serialNumber = serial;
            // Passes the .NET character count, so "ABC" sends length 3; for ASCII text that equals
            // the byte count of the ANSI string.
            handle = RelayDeviceApi.OpenWithSerialNumber(serial, serial.Length);
        }

        public string GetSerialNumber()
        {
            return this.serialNumber;
        }

        /// <summary>
        /// Standard dispose pattern: the real work is in the Dispose(bool) overload called with
        /// true, and SuppressFinalize then stops the runtime from finalizing this object as well.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Strongly typed resource accessor. It builds the ResourceManager on first use and passes
    /// Culture to each lookup.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Resources2
    {
        /// <summary>
        /// Null until ResourceManager is first read, then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources2() { }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager

        {
            get
            {
                // Reference check so the manager is created once and every later call returns the
                // cached instance.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name comes from StringResources and the resources are looked up in
                    // this class's assembly.
                    resourceMan = new global::System.Resources.ResourceManager(StringResources.GetString(1962), typeof(Resources2).Assembly);
                }

                return resourceMan;
            }
        }
        

        /// <summary>
        /// Left null by default, and ResourceManager treats a null culture as the current UI
        /// culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each read returns a fresh stream from the ResourceManager, so the caller owns and should
        /// dispose it.
        /// </summary>
        public static global::System.IO.UnmanagedMemoryStream Alarm001
        {

            get
            {
                return ResourceManager.GetStream(StringResources.GetString(1973), resourceCulture);
            }
        }
    }
}

namespace WebEms.Properties
{

    /// <summary>
    /// Read-only application settings backed by ApplicationSettingsBase. Each property is
    /// application scoped with a getter only, so values come from configuration or else from the
    /// DefaultSettingValue attribute.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        public Settings()
        {
        }

        /// <summary>
        /// SettingsBase.Synchronized wraps the instance so it can be shared across threads; the
        /// wrapper is cast back to Settings and held as the single instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same synchronized instance on every call.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("logo.jpg")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LogoFile
        {
            get
            {
                // The indexer returns object, and the cast throws InvalidCastException if the
                // stored value is not of the property's type; all getters below follow this
                // pattern with their own key.
                return ((string)(this[global::App.StringResources.GetString(1990)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Name of School")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CompanyName
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2007)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Address of School")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CompanyAddress
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2030)]));
            }
        }

        /// <summary>
        /// The default is read back as a plain string with no processing in this getter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("k62qZrIHtisXVVp/yRolNc1s2bFCFrJm76zEK7pvg8g/")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string URL
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2059)]));
            }
        }

        /// <summary>
        /// Defaults to "True", which the settings system converts to the bool true.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Maximize
        {
            get
            {
                return ((bool)(this[global::App.StringResources.GetString(2066)]));
            }
        }

        /// <summary>
        /// Top, Left, Width and Height default to 0, 0, 1024 and 765, giving a window of 1024 by
        /// 765 at the origin.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Top
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2083)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Left
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2090)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Width
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2099)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("765")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Height
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2110)]));
            }
        }

        /// <summary>
        /// The doubled backslashes are C# escapes, so the stored default is c:\webems\ with a
        /// trailing separator.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\webems\\")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string AppDir
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2123)]));
            }
        }

        /// <summary>
        /// Returned as a colour name string; turning it into a Color is left to the caller.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ForestGreen")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BackColor
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2136)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sias")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Database
        {

            get
            {
                return ((string)(this[global::App.StringResources.GetString(2155)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("340")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int PictureWidth
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2172)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int EntryExitFontSize
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2197)]));
            }
        }

        /// <summary>
        /// Float setting with default 0.48, converted from its string form by the settings system.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.48")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public float PreviousPictureSizeRatio
        {
            get
            {
                return ((float)(this[global::App.StringResources.GetString(2232)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int PreviousContainerCapacity
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2281)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int PictureNameFontSize
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2332)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int PreviousPictureNameFontSize
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2371)]));
            }
        }

        /// <summary>
        /// Integer default of 2; nothing in this getter clamps it to the channels a device actually
        /// has.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int MaxRelayNo
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2426)]));
            }
        }

        /// <summary>
        /// Integer default of 10 with no unit given here.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int KeepAlive
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2447)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UsbRelayHid
        {
            get
            {
                return ((bool)(this[global::App.StringResources.GetString(2466)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DisplayId
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2489)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ToDisplayId
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2508)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("420")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int PictureHeight
        {
            get
            {
                return ((int)(this[global::App.StringResources.GetString(2531)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UsbRelayEmulator
        {
            get
            {
                return ((bool)(this[global::App.StringResources.GetString(2558)]));
            }
        }

        /// <summary>
        /// Kept as the text "23:00"; no time parsing or validation happens in this property.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("23:00")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ExitTime
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(2591)]));
            }
        }

        /// <summary>
        /// Boolean default False, read through the same cast pattern as the other flags.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool DisplayOnly
        {
            get
            {
                return ((bool)(this[global::App.StringResources.GetString(1530)]));
            }
        }

        /// <summary>
        /// String default "MAIN", returned unchanged.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MAIN")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GateCode
        {
            get
            {
                return ((string)(this[global::App.StringResources.GetString(1553)]));
            }
        }
    }
}

namespace App
{
    /// <summary>
    /// Implicit values are Off 0, On 1 and Toggle 2.
    /// </summary>
    public enum RelayAction
    {
        Off,

        On,

        Toggle
    }

    /// <summary>
    /// Values follow declaration order, so each suffix matches its number: Value00 is 0 and Value18
    /// is 18.
    /// </summary>
    public enum ValueKind
    {
        Value00,

        Value01,

        Value02,

        Value03,

        Value04,

        Value05,

        Value06,

        Value07,

        Value08,

        Value09,

        Value10,

        Value11,

        Value12,

        Value13,

        Value14,

        Value15,

        Value16,

        Value17,

        Value18
    }

    /// <summary>
    /// Values run from Idle 0 to Stopped 4 in declaration order.
    /// </summary>
    public enum Phase
    {
        Idle,

        Starting,

        Running,

        Stopping,

        Stopped
    }

    /// <summary>
    /// Byte underlying type keeps each value at one byte: Pending 0, Succeeded 1, Failed 2.
    /// </summary>
    public enum OperationState : byte
    {
        Pending,

        Succeeded,

        Failed
    }

    /// <summary>
    /// Byte-sized with Disabled as 0, so a default-initialized value reads as Disabled.
    /// </summary>
    public enum ToggleState : byte
    {
        Disabled,

        Enabled
    }

    /// <summary>
    /// Zero has no name here, so a default RelayType or an unmatched native value prints as a
    /// number.
    /// </summary>
    public enum RelayType
    {
        Channel1 = 1,

        /// <summary>
        /// Takes the value 2 implicitly because it follows Channel1 = 1; Channel4 and Channel8 are
        /// set explicitly to 4 and 8.
        /// </summary>
        Channel2,

        Channel4 = 4,

        Channel8 = 8
    }

    /// <summary>
    /// The holder classes below each expose one static field with no initializer, shared by the
    /// whole process and null until code assigns it.
    /// </summary>
    internal sealed class ImageHolder
    {
        internal static Image Picture;
    }

    internal sealed class TimerCallbackHolder
    {
        /// <summary>
        /// A delegate stored in a static field stays reachable as long as this field refers to it.
        /// </summary>
        internal static TimerCallback TimerCallback;
    }

    internal sealed class ActionHolder
    {
        internal static Action<string, string> LogAction;
    }

    internal sealed class BufferHolder
    {
        internal static MemoryStream Buffer;
    }

    internal sealed class NamesHolder
    {
        internal static string[] Arguments;
    }

    /// <summary>
    /// A static reference keeps the Mutex object alive for the life of the process unless the field
    /// is cleared.
    /// </summary>
    internal sealed class LockHolder
    {
        internal static Mutex Mutex;
    }

    internal sealed class PayloadHolder
    {
        internal static byte[] Payload;
    }

    internal sealed class TickerHolder
    {
        /// <summary>
        /// Holding the timer in a static field keeps it rooted, since an unreferenced
        /// System.Threading.Timer can be garbage collected and stop firing.
        /// </summary>
        internal static System.Threading.Timer Timer;
    }

    internal sealed class EntriesHolder
    {
        /// <summary>
        /// Plain Dictionary with no locking, so concurrent writers need their own synchronization.
        /// </summary>
        internal static Dictionary<string, object> Cache;
    }

    internal sealed class SerialPortHolder
    {
        /// <summary>
        /// Serial port stream from the RJCP library, shared through this one slot.
        /// </summary>
        internal static RJCP.IO.Ports.SerialPortStream SerialPort;
    }

    internal sealed class OptionsHolder
    {
        /// <summary>
        /// Options object from the Jil library, stored once for any code that reads this slot.
        /// </summary>
        internal static Jil.Options Options;
    }
}
