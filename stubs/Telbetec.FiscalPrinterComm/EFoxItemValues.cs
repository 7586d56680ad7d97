/*
 * Stand-in for the maker's printer library Telbetec.FiscalPrinterComm: the values of one sold or
 * refunded item. A value that does not fit the printer's field throws ArgumentException: texts
 * longer than the field, amounts with too many digits or decimals.
 */
using System;


namespace Telbetec.FiscalPrinterComm {
  public sealed class EFoxItemValues {
    private string originalDocumentReference = "";
    private decimal quantity = 1;
    private string unitName = "";
    private decimal unitPrice;

    public EFoxItemValues(string name, decimal price, int vatId) {
      Name = CheckText(name, 80, nameof(name));
      Price = CheckAmount(price, 99999999.99m, 2, nameof(price));
      VatId = vatId;
    }

    public string Name { get; }

    public string OriginalDocumentReference {
      get { return originalDocumentReference; }
      set { originalDocumentReference = CheckText(value, 44, nameof(OriginalDocumentReference)); }
    }

    public decimal Price { get; }

    public decimal Quantity {
      get { return quantity; }
      set { quantity = CheckAmount(value, 999999.999m, 3, nameof(Quantity)); }
    }

    public SpecialRegulationType SpecialRegulation { get; set; }

    public string UnitName {
      get { return unitName; }
      set { unitName = CheckText(value, 3, nameof(UnitName)); }
    }

    public decimal UnitPrice {
      get { return unitPrice; }
      set { unitPrice = CheckAmount(value, 99999999.9999m, 4, nameof(UnitPrice)); }
    }

    public int VatId { get; }

    private static decimal CheckAmount(decimal value, decimal maximum, int decimals, string name) {
      if (Math.Abs(value) > maximum || decimal.Round(value, decimals) != value) {
        throw new ArgumentException("The value does not fit the printer's field.", name);
      }
      return value;
    }

    private static string CheckText(string value, int length, string name) {
      value = value ?? "";
      if (value.Length > length) {
        throw new ArgumentException("The text is longer than the printer's field.", name);
      }
      return value;
    }
  }
}
