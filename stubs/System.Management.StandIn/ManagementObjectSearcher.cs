/*
 * Stand-in for WMI (System.Management), a Windows service that Mono does not implement: the
 * members that the register's port scan calls. The query for Win32_SerialPort lists the serial
 * ports that this machine has, read from the system (on Linux /sys/class/tty); any other query
 * finds nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management {
  public sealed class ManagementObjectSearcher : IDisposable {
    private const string TtyClass = "/sys/class/tty";

    private readonly string query;

    public ManagementObjectSearcher(string query) {
      this.query = query;
    }

    public IEnumerable<ManagementObject> Get() {
      if (!query.Contains("Win32_SerialPort") || !Directory.Exists(TtyClass)) {
        return Enumerable.Empty<ManagementObject>();
      }
      return Directory.GetDirectories(TtyClass).Select(Path.GetFileName).OrderBy(name => name)
        .Where(IsPort).Select(name => new ManagementObject(new Dictionary<string, object> {
          { "DeviceID", "/dev/" + name },
          { "Description", Describe(ResolveLink(Path.Combine(TtyClass, name))) }
        })).ToList();
    }

    public void Dispose() {
    }

    /// <summary>
    /// A tty is a port when a device stands behind it; an 8250 port of type 0 has no UART.
    /// </summary>
    private static bool IsPort(string name) {
      var tty = Path.Combine(TtyClass, name);
      var type = Path.Combine(tty, "type");
      return Directory.Exists(Path.Combine(tty, "device")) && !(File.Exists(type) && File.ReadAllText(type).Trim() == "0");
    }

    /// <summary>
    /// The product name of the USB device that the port belongs to, else the name of the first
    /// driver above the port's folder in the device tree that is not the kernel's generic serial
    /// port layer.
    /// </summary>
    private static string Describe(string tty) {
      string driver = null;
      for (var folder = new DirectoryInfo(tty); folder != null && folder.FullName != "/sys/devices"; folder = folder.Parent) {
        var product = Path.Combine(folder.FullName, "product");
        if (File.Exists(product)) {
          return File.ReadAllText(product).Trim();
        }
        var driverLink = Path.Combine(folder.FullName, "driver");
        if (driver == null && Directory.Exists(driverLink) && Path.GetFileName(ResolveLink(Path.Combine(folder.FullName, "subsystem"))) != "serial-base") {
          driver = Path.GetFileName(ResolveLink(driverLink));
        }
      }
      return driver ?? string.Empty;
    }

    /// <summary>
    /// The folder that a link in /sys points to, made absolute.
    /// </summary>
    private static string ResolveLink(string path) {
      var target = new byte[4096];
      var length = readlink(path, target, target.Length);
      return length <= 0 ? path : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), Encoding.UTF8.GetString(target, 0, length)));
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int readlink(string path, byte[] buffer, int size);
  }

  public sealed class ManagementObject {
    private readonly Dictionary<string, object> properties;

    internal ManagementObject(Dictionary<string, object> properties) {
      this.properties = properties;
    }

    public object this[string propertyName] => properties[propertyName];
  }
}
