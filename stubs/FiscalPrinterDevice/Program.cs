/*
 * Starts the fiscal printer stand-in: FiscalPrinterDevice.exe [port] listens on 127.0.0.1 and
 * prints every document to the console until Enter is pressed or the input ends.
 */
using System;
using System.Globalization;
using Telbetec.FiscalPrinterComm;


namespace Telbetec.FiscalPrinterDevice {
  internal static class Program {
    private static void Main(string[] args) {
      var port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : FiscalPrinter.DefaultTcpPort;
      using (var server = new PrinterServer(new PrinterDevice(Console.Out), port)) {
        Console.WriteLine("Fiscal printer stand-in listening on 127.0.0.1:{0}", server.Port);
        if (Console.ReadLine() == null) {
          System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
      }
    }
  }
}
