/*
 * One VAT level of the printer as taxComboBox lists it: the printer's VAT index, the flags that
 * the sale rules read, and the printer's name with the translated kind of a tax-free, container
 * or invoice level.
 */
using Synovex.Support;
using Telbetec.FiscalPrinterComm;


namespace Telbetec.eKasaEFoxMiniRegister {
  internal sealed class TaxEntry {
    private readonly string text;

    public TaxEntry(int index, string name, TaxType type, TranslationSupport translator) {
      Index = index;
      IsTaxFree = type == TaxType.TaxFree;
      IsContainer = type == TaxType.Container;
      IsInvoice = type == TaxType.Invoice;
      text = IsTaxFree || IsContainer || IsInvoice
        ? name + " (" + translator.GetText("TaxEntry", type.ToString()) + ")"
        : name;
    }

    public int Index { get; }

    public bool IsContainer { get; }

    public bool IsInvoice { get; }

    public bool IsTaxFree { get; }

    public override string ToString() {
      return text;
    }
  }
}
