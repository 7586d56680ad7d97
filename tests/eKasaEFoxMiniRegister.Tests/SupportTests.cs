/*
 * The rules that the jobs rest on: reading typed amounts, cleaning text boxes, rounding the
 * amount due for cash and the flags of the printer's VAT levels.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Synovex.Support;
using Telbetec.eKasaEFoxMiniRegister.PaymentSupport;
using Telbetec.eKasaEFoxMiniRegister.Support;
using Telbetec.FiscalPrinterComm;
using Xunit;

namespace Telbetec.eKasaEFoxMiniRegister.Tests {
  public class SupportTests {
    [Theory]
    [InlineData("0,49", (int)NumberType.Positive, true, 0.49)]
    [InlineData("0", (int)NumberType.Positive, false, 0)]
    [InlineData("0", (int)NumberType.AllowZero, true, 0)]
    [InlineData("-1,5", (int)NumberType.AllowZero, false, 0)]
    [InlineData("-1,5", (int)NumberType.AllowNegative, true, -1.5)]
    [InlineData("0.49", (int)NumberType.AllowNegative, false, 0)]
    [InlineData("", (int)NumberType.AllowNegative, false, 0)]
    [InlineData("x", (int)NumberType.AllowNegative, false, 0)]
    public void TypedAmountsAreReadInTheCultureWithinTheNumberType(string text, int type, bool valid, double expected) {
      // With sk-SK the comma is the decimal separator, so "0,49" parses and "0.49" is expected to
      // fail. The thread culture is restored in finally so later tests on the same thread are
      // unaffected.
      var culture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
      try {
        Assert.Equal(valid, ValueSupport.TryGetDecimalValue(text, out var value, (NumberType)type));
        // The out value is checked even when parsing fails, so rejected input must leave it at 0.
        Assert.Equal((decimal)expected, value);
      }
      finally {
        Thread.CurrentThread.CurrentCulture = culture;
      }
    }

    [Fact]
    public void FixTextDropsControlCharactersButKeepsTheCaretAndMultilineBreaks() {
      using (var box = new TextBox { Text = "a\tb\u0001c" }) {
        box.SelectionStart = 3;
        ValueSupport.FixText(box);
        Assert.Equal("abc", box.Text);
        Assert.Equal(2, box.SelectionStart);
      }
      // In a multiline box, \r\n must survive as a line break, while the trailing tab is still
      // removed.
      using (var box = new TextBox { Multiline = true, Text = "a\r\nb\t" }) {
        ValueSupport.FixText(box);
        Assert.Equal("a\r\nb", box.Text);
      }
    }

    [Theory]
    [InlineData(1.231, 2, (int)RoundingType.AlwaysUp, "1.24")]
    [InlineData(1.239, 2, (int)RoundingType.AlwaysDown, "1.23")]
    [InlineData(-1.235, 2, (int)RoundingType.AwayFromZero, "-1.24")]
    [InlineData(1.23, 1, (int)RoundingType.ToNearestHalf, "1.25")]
    [InlineData(1.22, 1, (int)RoundingType.ToNearestHalf, "1.20")]
    [InlineData(1.14, 1, (int)RoundingType.ToNearestQuarter, "1.15")]
    [InlineData(12.6, 0, (int)RoundingType.ToNearestQuarter, "12.50")]
    public void CashAmountsRoundByTheirType(double value, int place, int type, string expected) {
      // Worked cases: place 1 with ToNearestHalf rounds to steps of 0.05, so 1.23 gives 1.25 and
      // 1.22 gives 1.20. ToNearestQuarter at place 1 uses steps of 0.025 (1.14 gives 1.15), and at
      // place 0 it uses steps of 0.25 (12.6 gives 12.50).
      Assert.Equal(expected, new PaymentValue((decimal)value).Round(place, (RoundingType)type).ToString("0.00", CultureInfo.InvariantCulture));
      // Rounding Empty is expected to stay empty and to format as an empty string, even with the
      // "0.00" format.
      Assert.Equal("", PaymentValue.Empty.Round(place, (RoundingType)type).ToString("0.00", CultureInfo.InvariantCulture));
    }

    [Theory]
    [InlineData(TaxType.Standard, false, false, false, "A")]
    [InlineData(TaxType.TaxFree, true, false, false, "A (oslobodené)")]
    [InlineData(TaxType.Container, false, true, false, "A (obal)")]
    [InlineData(TaxType.Invoice, false, false, true, "A (úhrada faktúry)")]
    public void TaxEntryFlagsFollowThePrinterTaxType(TaxType type, bool taxFree, bool container, bool invoice, string text) {
      using (var translator = new TranslationSupport(typeof(Program).Assembly, "SK")) {
        // Index 3 and the name "A" are passed straight through. Each non-standard type sets
        // exactly one flag and adds a translated Slovak suffix in parentheses to ToString, while
        // Standard gives the bare name.
        var entry = new TaxEntry(3, "A", type, translator);
        Assert.Equal(new[] { taxFree, container, invoice }, new[] { entry.IsTaxFree, entry.IsContainer, entry.IsInvoice });
        Assert.Equal(text, entry.ToString());
        Assert.Equal(3, entry.Index);
      }
    }
  }
}
