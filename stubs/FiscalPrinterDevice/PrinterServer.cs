/*
 * Stand-in for the fiscal printer's network interface: listens on 127.0.0.1 and hands every
 * command line of every client to one PrinterDevice, writing its answer line back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace Telbetec.FiscalPrinterDevice {
  public sealed class PrinterServer : IDisposable {
    private readonly List<TcpClient> clients = new List<TcpClient>();
    private readonly TcpListener listener;

    /// <summary>
    /// Port 0 takes a free port, which Port then tells.
    /// </summary>
    public PrinterServer(PrinterDevice device, int port) {
      Device = device;
      listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      Port = ((IPEndPoint)listener.LocalEndpoint).Port;
      new Thread(Accept) { IsBackground = true }.Start();
    }

    public PrinterDevice Device { get; }

    public int Port { get; }

    /// <summary>
    /// Stops listening and drops every connection, as a printer that is switched off.
    /// </summary>
    public void Dispose() {
      listener.Stop();
      lock (clients) {
        foreach (var client in clients) {
          client.Close();
        }
        clients.Clear();
      }
    }

    private void Accept() {
      while (true) {
        TcpClient client;
        try {
          client = listener.AcceptTcpClient();
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) {
          return;
        }
        lock (clients) {
          clients.Add(client);
        }
        new Thread(() => Serve(client)) { IsBackground = true }.Start();
      }
    }

    private void Serve(TcpClient client) {
      var encoding = new UTF8Encoding(false);
      try {
        using (var stream = client.GetStream())
        using (var reader = new StreamReader(stream, encoding))
        using (var writer = new StreamWriter(stream, encoding) { NewLine = "\n" }) {
          string line;
          while ((line = reader.ReadLine()) != null) {
            writer.WriteLine(Device.Execute(line));
            writer.Flush();
          }
        }
      }
      catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) {
      }
      finally {
        lock (clients) {
          clients.Remove(client);
        }
        client.Close();
      }
    }
  }
}
