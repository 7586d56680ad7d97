/*
 * Stand-in for the fiscal printer, a device this machine lacks. It keeps the printer's state,
 * answers the library stand-in's text commands ("Method\targs..." gives "code\tanswer") and
 * writes every document it prints to a text writer instead of paper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Telbetec.FiscalPrinterComm;


namespace Telbetec.FiscalPrinterDevice {
  public sealed class PrinterDevice {
    private const int NotAllowed = 101;
    private const int InvalidParameter = 102;
    private const int ReceiptOpen = 226;
    private const int UnknownCommand = 227;
    private const int NoPaymentEntry = 229;

    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    private static readonly Dictionary<int, string> errorTexts = new Dictionary<int, string> {
      { NotAllowed, "Command not allowed in this state" },
      { InvalidParameter, "Invalid parameter" },
      { ReceiptOpen, "End the open receipt first" },
      { UnknownCommand, "Unknown command" },
      { NoPaymentEntry, "No such payment entry" },
    };

    /// <summary>
    /// VAT levels 1..6 as the type number the library reads and the printed name.
    /// </summary>
    private static readonly (TaxType Type, string Name)[] vatEntries = {
      (TaxType.Standard, "A 20 %"), (TaxType.Standard, "B 10 %"), (TaxType.NotUsed, ""),
      (TaxType.TaxFree, "C 0 %"), (TaxType.Container, "Obal"), (TaxType.Invoice, "Faktúra")
    };

    /// <summary>
    /// Payment entries 1..4: type 1 is cash, 2 a non-cash kind, 0 an unused entry.
    /// </summary>
    private static readonly (int Type, string Name)[] paymentEntries = {
      (1, "Hotovosť"), (2, "Karta"), (0, ""), (2, "Stravenky")
    };

    private readonly object sync = new object();
    private readonly TextWriter output;
    private readonly Dictionary<string, decimal> dayTotals = new Dictionary<string, decimal>();
    private int dayReceipts;
    private List<string> lastDocument;
    private Receipt receipt;

    public PrinterDevice(TextWriter output) {
      this.output = output;
    }

    public int HeaderBitmap { get; private set; }

    public PrinterState State { get; private set; } = PrinterState.Monitor;

    public bool Training { get; private set; }

    public int TrailerBitmap { get; private set; }

    /// <summary>
    /// Runs one command line and returns the answer line.
    /// </summary>
    public string Execute(string line) {
      var parts = line.Split('\t');
      lock (sync) {
        try {
          return "0\t" + Run(parts[0], parts.Skip(1).ToArray());
        }
        catch (PrinterError e) {
          return e.Code.ToString(Invariant) + "\t" + errorTexts[e.Code];
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException) {
          return InvalidParameter.ToString(Invariant) + "\t" + errorTexts[InvalidParameter];
        }
      }
    }

    private static void Check(bool condition, int code) {
      if (!condition) {
        throw new PrinterError(code);
      }
    }

    private static decimal Amount(string text) {
      return decimal.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Invariant);
    }

    private static string Money(decimal value) {
      return value.ToString("0.00", Invariant);
    }

    private static T Parse<T>(string text) where T : struct {
      return (T)Enum.Parse(typeof(T), text);
    }

    private void AddItem(string[] a) {
      Check(State == PrinterState.FiscalReceipt && receipt.Kind <= FiscalReceiptType.FiscalInvoice, NotAllowed);
      var refund = Parse<ReceiptItemType>(a[0]) == ReceiptItemType.Refund;
      var price = Amount(a[2]);
      var vat = VatEntry(a[3]);
      Check(price > 0 && (vat.Type == TaxType.Invoice) == (receipt.Kind == FiscalReceiptType.FiscalInvoice), InvalidParameter);
      Check(!refund || vat.Type == TaxType.Container || a[8].Length > 0, InvalidParameter);
      receipt.LastItem = refund ? -price : price;
      receipt.LastItemRefund = refund;
      receipt.Total += receipt.LastItem;
      receipt.Lines.Add(string.Format(Invariant, "{0}{1}  {2} {3} x {4}  {5} {6}{7}{8}", refund ? "REFUND " : "", a[1], a[4], a[6],
        a[5], Money(receipt.LastItem), vat.Name, a[7] == "NotUsed" ? "" : " [" + a[7] + "]", a[8].Length > 0 ? "  ref " + a[8] : ""));
    }

    /// <summary>
    /// A discount or surcharge changes the last item by the amount rounded to cents; it must
    /// follow an item of the same kind, sale or refund, and a discount may not exceed the item.
    /// </summary>
    private void AdjustItem(string[] a) {
      Check(State == PrinterState.FiscalReceipt && receipt.LastItem != 0, NotAllowed);
      var type = Parse<PriceAdjustmentType>(a[0]);
      var refund = type == PriceAdjustmentType.DiscountRefund || type == PriceAdjustmentType.SurchargeRefund;
      var discount = type == PriceAdjustmentType.DiscountSale || type == PriceAdjustmentType.DiscountRefund;
      var amount = decimal.Round(Amount(a[2]), 2, MidpointRounding.AwayFromZero);
      Check(refund == receipt.LastItemRefund && amount > 0 && (!discount || amount < Math.Abs(receipt.LastItem)), InvalidParameter);
      var change = (discount ? -amount : amount) * (refund ? -1 : 1);
      receipt.LastItem += change;
      receipt.Total += change;
      receipt.Lines.Add(string.Format(Invariant, "  {0} {1}  {2}", discount ? "DISCOUNT" : "SURCHARGE", a[1], Money(change)));
    }

    private void BeginReceipt(FiscalReceiptType kind) {
      Check(State == PrinterState.Monitor, ReceiptOpen);
      Check(!Training || kind <= FiscalReceiptType.FiscalInvoice, NotAllowed);
      receipt = new Receipt { Kind = kind };
      State = PrinterState.FiscalReceipt;
    }

    private void BookCash(string[] a) {
      Check(State == PrinterState.FiscalReceipt && receipt.Kind >= FiscalReceiptType.CashIn, NotAllowed);
      var amount = Amount(a[0]);
      var name = a.Length > 1 ? PaymentEntry(a[1]).Name : "";
      Check(amount > 0, InvalidParameter);
      receipt.Total = amount;
      receipt.Lines.Add(string.Format(Invariant, "{0} {1}  {2}", receipt.Kind == FiscalReceiptType.CashIn ? "CASH IN" : "CASH OUT", name, Money(amount)).Replace("  ", " "));
      State = PrinterState.FiscalReceiptEnding;
    }

    /// <summary>
    /// Prints and closes a receipt in its ending state; an empty open receipt closes without a
    /// document.
    /// </summary>
    private void EndReceipt() {
      var empty = State == PrinterState.FiscalReceipt && receipt.Total == 0 && receipt.LastItem == 0;
      Check(State == PrinterState.FiscalReceiptEnding || empty, NotAllowed);
      State = PrinterState.Monitor;
      if (empty) {
        receipt = null;
        return;
      }
      var document = new List<string> { (Training ? "TRAINING " : "") + receipt.Kind.ToString().ToUpperInvariant() };
      document.AddRange(receipt.Lines);
      if (!receipt.Voided && receipt.Kind <= FiscalReceiptType.FiscalInvoice) {
        var payments = document.FindIndex(line => line.StartsWith("PAID", StringComparison.Ordinal));
        document.Insert(payments < 0 ? document.Count : payments, "TOTAL " + Money(receipt.Total));
      }
      if (!receipt.Voided && !Training) {
        var key = receipt.Kind.ToString();
        dayTotals[key] = (dayTotals.TryGetValue(key, out var sum) ? sum : 0) + receipt.Total;
        dayReceipts++;
      }
      receipt = null;
      lastDocument = document;
      Print(document);
    }

    private string GetData(string[] a) {
      switch (Parse<EFoxData>(a[0])) {
      case EFoxData.CurrentTotal:
        return Money(receipt?.Total ?? 0);
      case EFoxData.CurrentTotalPaid:
        return Money(receipt?.Paid ?? 0);
      case EFoxData.CurrentChangeAmount:
        return Money(receipt?.Change ?? 0);
      default:
        return PaymentEntry(a[1]).Name;
      }
    }

    private string GetProperty(EFoxProperty property) {
      switch (property) {
      case EFoxProperty.NumVatRates:
        return vatEntries.Length.ToString(Invariant);
      // The model text and the serial number are fixed strings in this stub, where a real fiscal
      // printer reports its own model and serial number.
      case EFoxProperty.ProductModelDescription:
        return "Fiscal printer stand-in";
      case EFoxProperty.SerialNumber:
        return "STANDIN01";
      case EFoxProperty.PrinterState:
        return ((int)State).ToString(Invariant);
      case EFoxProperty.PaymentsRegistration:
        return "1";
      case EFoxProperty.NumPayments:
        return paymentEntries.Length.ToString(Invariant);
      case EFoxProperty.CashRoundPlace:
        return "1";
      case EFoxProperty.CashRoundType:
        return "3";
      case EFoxProperty.HeaderBitmap:
        return HeaderBitmap.ToString(Invariant);
      default:
        return TrailerBitmap.ToString(Invariant);
      }
    }

    /// <summary>
    /// Pays a receipt with a non-negative total. Cash is compared with the due amount rounded to
    /// 0.05 and may give change; other kinds may not pay more than is due. A receipt with a
    /// negative total pays its whole amount back.
    /// </summary>
    private void Pay(string[] a) {
      Check(State == PrinterState.FiscalReceipt || State == PrinterState.FiscalReceiptTotal, NotAllowed);
      Check(receipt.Kind <= FiscalReceiptType.FiscalInvoice, NotAllowed);
      var amount = Amount(a[1]);
      var index = int.Parse(a[2], Invariant);
      var entry = index < 0 ? (Type: 1, Name: a.Length > 3 && a[3].Length > 0 ? a[3] : "Platba") : PaymentEntry(a[2]);
      Check(Amount(a[0]) == receipt.Total && amount >= 0, InvalidParameter);
      if (receipt.Total < 0) {
        PayBack(entry.Name, receipt.Total - receipt.Change);
        return;
      }
      var due = receipt.Total - receipt.Paid;
      var rounded = entry.Type == 1 ? decimal.Round(due * 20, MidpointRounding.AwayFromZero) / 20 : due;
      Check(entry.Type == 1 || amount <= due, InvalidParameter);
      receipt.Paid += amount;
      receipt.Lines.Add(string.Format(Invariant, "PAID {0}  {1}", entry.Name, Money(amount)));
      if (amount < rounded) {
        State = PrinterState.FiscalReceiptTotal;
        return;
      }
      if (rounded != due) {
        receipt.Lines.Add("ROUNDING  " + Money(rounded - due));
      }
      receipt.Change = amount - rounded;
      receipt.Lines.Add("CHANGE  " + Money(receipt.Change));
      State = PrinterState.FiscalReceiptEnding;
    }

    private void PayBack(string name, decimal amount) {
      receipt.Change += amount;
      receipt.Lines.Add(string.Format(Invariant, "PAID BACK {0}  {1}", name, Money(amount)));
      State = receipt.Change == receipt.Total ? PrinterState.FiscalReceiptEnding : PrinterState.FiscalReceiptTotal;
    }

    /// <summary>
    /// Pays part or all of a negative total back; the amount is negative.
    /// </summary>
    private void PayChange(string[] a) {
      Check((State == PrinterState.FiscalReceipt || State == PrinterState.FiscalReceiptTotal) && receipt.Total < 0, NotAllowed);
      var amount = Amount(a[1]);
      Check(Amount(a[0]) == receipt.Total && amount < 0 && receipt.Change + amount >= receipt.Total, InvalidParameter);
      PayBack(PaymentEntry(a[2]).Name, amount);
    }

    private (int Type, string Name) PaymentEntry(string index) {
      var number = int.Parse(index, Invariant);
      Check(number > 0 && number <= paymentEntries.Length && paymentEntries[number - 1].Type != 0, NoPaymentEntry);
      return paymentEntries[number - 1];
    }

    private void Print(IEnumerable<string> lines) {
      output.WriteLine("========================================");
      output.WriteLine("[header logo {0}]", HeaderBitmap);
      foreach (var line in lines) {
        output.WriteLine(line);
      }
      output.WriteLine("[trailer logo {0}]", TrailerBitmap);
      output.Flush();
    }

    private void PrintReport(bool clear) {
      Check(State == PrinterState.Monitor, ReceiptOpen);
      var report = new List<string> { clear ? "Z REPORT" : "X REPORT", "RECEIPTS " + dayReceipts.ToString(Invariant) };
      report.AddRange(dayTotals.OrderBy(total => total.Key).Select(total => total.Key.ToUpperInvariant() + "  " + Money(total.Value)));
      if (clear) {
        dayTotals.Clear();
        dayReceipts = 0;
      }
      Print(report);
    }

    private string Run(string command, string[] a) {
      switch (command) {
      case "Hello":
        break;
      case "SendSimpleCommand":
        SimpleCommand(Parse<SimpleCommand>(a[0]));
        break;
      case "BeginFiscalReceipt":
        BeginReceipt(Parse<FiscalReceiptType>(a[0]));
        break;
      case "PrintReceiptMessage":
        Check(State == PrinterState.FiscalReceipt, NotAllowed);
        receipt.Lines.Add(a[1]);
        break;
      case "SaleItem":
        AddItem(a);
        break;
      case "ItemAdjustment":
        AdjustItem(a);
        break;
      case "Payment":
        Pay(a);
        break;
      case "PaymentChange":
        PayChange(a);
        break;
      case "PrintRecCash":
        BookCash(a);
        break;
      case "VoidReceipt":
        Check(State == PrinterState.FiscalReceipt || State == PrinterState.FiscalReceiptTotal, NotAllowed);
        receipt.Voided = true;
        receipt.Lines.Add("VOID " + a[0]);
        State = PrinterState.FiscalReceiptEnding;
        break;
      case "EndFiscalReceipt":
        EndReceipt();
        break;
      case "GetData":
        return GetData(a);
      case "GetProperty":
        return GetProperty(Parse<EFoxProperty>(a[0]));
      case "SetProperty":
        SetProperty(Parse<EFoxProperty>(a[0]), int.Parse(a[1], Invariant));
        break;
      case "GetVatEntry":
        var vat = VatEntry(a[0]);
        return ((int)vat.Type).ToString(Invariant) + "	" + vat.Name;
      case "GetPaymentEntry":
        var payment = PaymentEntry(a[0]);
        return payment.Type.ToString(Invariant) + "	" + payment.Name;
      default:
        throw new PrinterError(UnknownCommand);
      }
      return "";
    }

    private void SetProperty(EFoxProperty property, int value) {
      Check(value >= 0 && value <= 8 && (property == EFoxProperty.HeaderBitmap || property == EFoxProperty.TrailerBitmap), InvalidParameter);
      if (property == EFoxProperty.HeaderBitmap) {
        HeaderBitmap = value;
      }
      else {
        TrailerBitmap = value;
      }
    }

    private void SimpleCommand(SimpleCommand command) {
      if (command == FiscalPrinterComm.SimpleCommand.ResetPrinter) {
        receipt = null;
        State = PrinterState.Monitor;
        return;
      }
      Check(State == PrinterState.Monitor, ReceiptOpen);
      switch (command) {
      case FiscalPrinterComm.SimpleCommand.BeginTraining:
        Training = true;
        break;
      case FiscalPrinterComm.SimpleCommand.EndTraining:
      case FiscalPrinterComm.SimpleCommand.BeginFiscalReceipt:
        Training = false;
        break;
      case FiscalPrinterComm.SimpleCommand.PrintDuplicateReceipt:
        Check(lastDocument != null, NotAllowed);
        Print(new[] { "DUPLICATE" }.Concat(lastDocument));
        break;
      default:
        PrintReport(command == FiscalPrinterComm.SimpleCommand.PrintZReport);
        break;
      }
    }

    private (TaxType Type, string Name) VatEntry(string index) {
      var number = int.Parse(index, Invariant);
      Check(number > 0 && number <= vatEntries.Length, InvalidParameter);
      return vatEntries[number - 1];
    }

    private sealed class PrinterError : Exception {
      public PrinterError(int code) {
        Code = code;
      }

      public int Code { get; }
    }

    private sealed class Receipt {
      public decimal Change;
      public FiscalReceiptType Kind;
      public decimal LastItem;
      public bool LastItemRefund;
      public List<string> Lines = new List<string>();
      public decimal Paid;
      public decimal Total;
      public bool Voided;
    }
  }
}
