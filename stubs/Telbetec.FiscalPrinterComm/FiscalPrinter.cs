/*
 * Stand-in for the maker's printer library Telbetec.FiscalPrinterComm, which no registry serves.
 * It talks to a printer over TCP (host[:port], the printer stand-in in stubs/FiscalPrinterDevice)
 * or over a serial port (USB or RS-232) with one text line a command: the method's name and its
 * arguments separated by tabs, answered by a line with the result code, a tab and the answer or
 * the printer's error text. Every command returns the printer's result code, 0 for success;
 * the library's own codes are negative.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;


namespace Telbetec.FiscalPrinterComm {
  public sealed class FiscalPrinter {
    /// <summary>
    /// The port that the printer stand-in listens on when none is given.
    /// </summary>
    public const int DefaultTcpPort = 9100;

    private const int NotConnected = -301;
    private const int ConnectionClosed = -307;
    private const int InputOutputError = -621;
    private const int ConnectionReset = -625;
    internal const int InvalidAnswer = -10000;

    private static readonly Dictionary<int, string[]> messages = new Dictionary<int, string[]> {
      { 0, new[] { "V poriadku", "OK" } },
      { 101, new[] { "Príkaz nie je povolený v aktuálnom stave tlačiarne", "The command is not allowed in the printer's current state" } },
      { 102, new[] { "Neplatný parameter", "Invalid parameter" } },
      { 111, new[] { "Chyba tlačiarne, tlačiareň treba resetovať", "Printer error, the printer must be reset" } },
      { 226, new[] { "Najprv treba ukončiť otvorený doklad", "The open receipt must be ended first" } },
      { 227, new[] { "Príkaz nie je podporovaný", "The command is not supported" } },
      { 228, new[] { "Parameter nie je podporovaný", "The parameter is not supported" } },
      { 229, new[] { "Platba neexistuje", "The payment entry does not exist" } },
      { 231, new[] { "Príkaz nie je podporovaný týmto firmvérom", "The command is not supported by this firmware" } },
      { NotConnected, new[] { "Spojenie s tlačiarňou nie je nadviazané", "There is no connection to the printer" } },
      { ConnectionClosed, new[] { "Tlačiareň ukončila spojenie", "The printer closed the connection" } },
      { InputOutputError, new[] { "Chyba komunikácie", "Communication error" } },
      { ConnectionReset, new[] { "Spojenie bolo prerušené", "The connection was reset" } },
      { InvalidAnswer, new[] { "Neplatná odpoveď, zariadenie nie je podporovaná fiškálna tlačiareň", "Invalid answer, the device is not a supported fiscal printer" } },
    };

    private readonly IDisposable connection;
    private readonly StreamReader reader;
    private readonly StreamWriter writer;
    private bool connected;
    private int lastPrinterError;
    private string lastPrinterErrorText;

    private FiscalPrinter(IDisposable connection, Stream stream) {
      this.connection = connection;
      var encoding = new UTF8Encoding(false);
      reader = new StreamReader(stream, encoding);
      writer = new StreamWriter(stream, encoding) { NewLine = "\n" };
      connected = true;
    }

    /// <summary>
    /// The text of the system exception behind the last -621 result, or null.
    /// </summary>
    public string LastCommandSystemException { get; private set; }

    /// <summary>
    /// The library's own text for a code in the given language; codes at or below -10000 share
    /// one text. Returns 0 for a known code and -1 with a general text otherwise.
    /// </summary>
    public static int GetErrorMessage(MessageLanguage language, int errorCode, out string message) {
      var index = language == MessageLanguage.Slovak ? 0 : 1;
      if (messages.TryGetValue(Math.Max(errorCode, InvalidAnswer), out var texts)) {
        message = texts[index];
        return 0;
      }
      message = string.Format(CultureInfo.InvariantCulture, index == 0 ? "Chyba {0}" : "Error {0}", errorCode);
      return -1;
    }

    public static bool TryConnectRS232(string port, int rate, byte address, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      return TryConnectSerial(port, rate, address.ToString(CultureInfo.InvariantCulture), out printer, out result, out errorMessage, out errorDetail);
    }

    /// <summary>
    /// Connects to "host" or "host:port"; without a port the default one is used.
    /// </summary>
    public static bool TryConnectTcp(string host, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      var port = DefaultTcpPort;
      var separator = host.LastIndexOf(':');
      if (separator > 0 && int.TryParse(host.Substring(separator + 1), NumberStyles.None, CultureInfo.InvariantCulture, out port)) {
        host = host.Remove(separator);
      }
      else {
        port = DefaultTcpPort;
      }
      var client = new TcpClient();
      try {
        client.Connect(host, port);
        client.ReceiveTimeout = 10000;
      }
      catch (SocketException e) {
        client.Close();
        return Fail(NotConnected, e.Message, out printer, out result, out errorMessage, out errorDetail);
      }
      return TryGreet(new FiscalPrinter(client, client.GetStream()), "", out printer, out result, out errorMessage, out errorDetail);
    }

    public static bool TryConnectUsb(string port, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      return TryConnectSerial(port, 115200, "", out printer, out result, out errorMessage, out errorDetail);
    }

    public int BeginFiscalReceipt(FiscalReceiptType type, FiscalReceiptSettings settings) {
      return Execute(out _, nameof(BeginFiscalReceipt), type, settings);
    }

    public int CloseConnection() {
      connected = false;
      connection.Dispose();
      return 0;
    }

    public int EndFiscalReceipt(bool cutPaper) {
      return Execute(out _, nameof(EndFiscalReceipt), cutPaper);
    }

    public int GetData(EFoxData data, int index, out string value) {
      return Execute(out value, nameof(GetData), data, index);
    }

    /// <summary>
    /// The library's text in the current UI culture's language (Slovak for sk and cs), or, for a
    /// code that the library does not know, the text the printer sent with it.
    /// </summary>
    public int GetErrorMessage(int errorCode, out string message) {
      var result = GetErrorMessage(UserLanguage(), errorCode, out message);
      if (result != 0 && errorCode == lastPrinterError && !string.IsNullOrEmpty(lastPrinterErrorText)) {
        message = lastPrinterErrorText;
        return 0;
      }
      return result;
    }

    public int GetPaymentEntry(int index, out PaymentType type, out string name) {
      var result = GetEntry(nameof(GetPaymentEntry), index, out var number, out name);
      type = (PaymentType)number;
      return result;
    }

    public int GetProperty(EFoxProperty property, out string value) {
      return Execute(out value, nameof(GetProperty), property);
    }

    public int GetVatEntry(int index, out TaxType type, out string name) {
      var result = GetEntry(nameof(GetVatEntry), index, out var number, out name);
      type = (TaxType)number;
      return result;
    }

    public int ItemAdjustment(PriceAdjustmentType type, string text, decimal amount, int vatIndex, SpecialRegulationType specialRegulation) {
      return Execute(out _, nameof(ItemAdjustment), type, text, amount, vatIndex, specialRegulation);
    }

    /// <summary>
    /// A payment described by free text, or by no text, as printers without payment entries take
    /// it.
    /// </summary>
    public int Payment(decimal total, decimal amount, string description) {
      return Execute(out _, nameof(Payment), total, amount, -1, description);
    }

    public int Payment(decimal total, decimal amount, int paymentIndex) {
      return Execute(out _, nameof(Payment), total, amount, paymentIndex, "");
    }

    /// <summary>
    /// Pays change back on a receipt with a negative total; the amount is negative.
    /// </summary>
    public int PaymentChange(decimal total, decimal amount, int paymentIndex) {
      return Execute(out _, nameof(PaymentChange), total, amount, paymentIndex);
    }

    public int PrintRecCash(decimal amount) {
      return Execute(out _, nameof(PrintRecCash), amount);
    }

    public int PrintRecCash(decimal amount, int paymentIndex) {
      return Execute(out _, nameof(PrintRecCash), amount, paymentIndex);
    }

    public int PrintReceiptMessage(ReceiptMessageType type, string text) {
      return Execute(out _, nameof(PrintReceiptMessage), type, text);
    }

    public int SaleItem(ReceiptItemType type, EFoxItemValues item) {
      return Execute(out _, nameof(SaleItem), type, item.Name, item.Price, item.VatId, item.Quantity, item.UnitPrice,
        item.UnitName, item.SpecialRegulation, item.OriginalDocumentReference);
    }

    public int SendSimpleCommand(SimpleCommand command) {
      return Execute(out _, nameof(SendSimpleCommand), command);
    }

    public int SetProperty(EFoxProperty property, string value) {
      return Execute(out _, nameof(SetProperty), property, value);
    }

    public int VoidReceipt(string reason) {
      return Execute(out _, nameof(VoidReceipt), reason);
    }

    private static bool Fail(int code, string detail, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      printer = null;
      result = code;
      GetErrorMessage(UserLanguage(), code, out errorMessage);
      errorDetail = detail;
      return false;
    }

    private static string Format(object argument) {
      switch (argument) {
      case null:
        return "";
      case bool flag:
        return flag ? "1" : "0";
      case IFormattable number when !(argument is Enum):
        return number.ToString(null, CultureInfo.InvariantCulture);
      default:
        return argument.ToString().Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
      }
    }

    private static bool TryConnectSerial(string portName, int rate, string address, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      var port = new SerialPort(portName, rate) { ReadTimeout = 10000, WriteTimeout = 10000 };
      try {
        port.Open();
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is InvalidOperationException) {
        port.Dispose();
        return Fail(NotConnected, e.Message, out printer, out result, out errorMessage, out errorDetail);
      }
      return TryGreet(new FiscalPrinter(port, port.BaseStream), address, out printer, out result, out errorMessage, out errorDetail);
    }

    /// <summary>
    /// A device that does not answer the greeting as a printer is not kept.
    /// </summary>
    private static bool TryGreet(FiscalPrinter candidate, string address, out FiscalPrinter printer, out int result, out string errorMessage, out string errorDetail) {
      result = candidate.Execute(out var answer, "Hello", address);
      if (result != 0) {
        candidate.CloseConnection();
        return Fail(result, candidate.LastCommandSystemException ?? answer, out printer, out result, out errorMessage, out errorDetail);
      }
      printer = candidate;
      errorMessage = null;
      errorDetail = null;
      return true;
    }

    /// <summary>
    /// Slovak for a Slovak or Czech user interface, English otherwise.
    /// </summary>
    private static MessageLanguage UserLanguage() {
      var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
      return language == "sk" || language == "cs" ? MessageLanguage.Slovak : MessageLanguage.English;
    }

    private int Drop(int code) {
      CloseConnection();
      return code;
    }

    private int Execute(out string answer, string command, params object[] arguments) {
      answer = null;
      LastCommandSystemException = null;
      if (!connected) {
        return NotConnected;
      }
      var line = new StringBuilder(command);
      foreach (var argument in arguments) {
        line.Append('\t').Append(Format(argument));
      }
      string reply;
      try {
        writer.WriteLine(line.ToString());
        writer.Flush();
        reply = reader.ReadLine();
      }
      catch (IOException e) when (e.InnerException is SocketException socketError
        && (socketError.SocketErrorCode == SocketError.ConnectionReset || socketError.SocketErrorCode == SocketError.ConnectionAborted)) {
        return Drop(ConnectionReset);
      }
      catch (Exception e) when (e is IOException || e is TimeoutException) {
        LastCommandSystemException = e.Message;
        return InputOutputError;
      }
      catch (ObjectDisposedException) {
        return Drop(NotConnected);
      }
      if (reply == null) {
        return Drop(ConnectionClosed);
      }
      var separator = reply.IndexOf('\t');
      if (!int.TryParse(separator < 0 ? reply : reply.Remove(separator), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var code)) {
        return InvalidAnswer;
      }
      answer = separator < 0 ? "" : reply.Substring(separator + 1);
      if (code != 0) {
        lastPrinterError = code;
        lastPrinterErrorText = answer;
      }
      return code;
    }

    /// <summary>
    /// Reads a VAT or payment entry, answered as its type number, a tab and its name.
    /// </summary>
    private int GetEntry(string command, int index, out int type, out string name) {
      type = 0;
      name = null;
      var result = Execute(out var answer, command, index);
      if (result != 0) {
        return result;
      }
      var separator = answer.IndexOf('\t');
      if (separator < 0 || !int.TryParse(answer.Remove(separator), NumberStyles.None, CultureInfo.InvariantCulture, out type)) {
        return InvalidAnswer;
      }
      name = answer.Substring(separator + 1);
      return 0;
    }
  }

  /// <summary>
  /// Reads a numeric property. An extension method, so that a call with "out var" binds to the
  /// text form.
  /// </summary>
  public static class FiscalPrinterProperties {
    public static int GetProperty(this FiscalPrinter printer, EFoxProperty property, out int value) {
      value = 0;
      var result = printer.GetProperty(property, out string text);
      if (result == 0 && !int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value)) {
        return FiscalPrinter.InvalidAnswer;
      }
      return result;
    }
  }
}
