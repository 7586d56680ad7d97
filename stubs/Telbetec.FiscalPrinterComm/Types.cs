/*
 * Stand-in for the maker's printer library Telbetec.FiscalPrinterComm (no registry serves it):
 * the enumerations and small types that the register names. The values travel to the printer
 * stand-in by name, and PrinterState, TaxType and PaymentType come back as numbers.
 */
namespace Telbetec.FiscalPrinterComm {
  public enum MessageLanguage {
    Slovak,
    English
  }

  public enum PrinterState {
    Unknown,
    Monitor,
    FiscalReceipt,
    FiscalReceiptTotal,
    FiscalReceiptEnding,
    NonFiscal,
    Report,
    Locked
  }

  public enum SimpleCommand {
    BeginFiscalReceipt,
    BeginTraining,
    EndTraining,
    PrintDuplicateReceipt,
    PrintXReport,
    PrintZReport,
    ResetPrinter
  }

  public enum FiscalReceiptType {
    SaleAndVat,
    FiscalInvoice,
    CashIn,
    CashOut
  }

  public enum FiscalReceiptSettings {
    PrintedForm
  }

  public enum ReceiptMessageType {
    FreeText1
  }

  public enum ReceiptItemType {
    Sale,
    Refund
  }

  public enum EFoxProperty {
    NumVatRates,
    ProductModelDescription,
    SerialNumber,
    PrinterState,
    PaymentsRegistration,
    NumPayments,
    CashRoundPlace,
    CashRoundType,
    HeaderBitmap,
    TrailerBitmap
  }

  public enum EFoxData {
    CurrentTotal,
    CurrentTotalPaid,
    CurrentChangeAmount,
    TenderName
  }

  /// <summary>
  /// NotSet marks a payment entry that is not in use; the printer answers other numbers for its
  /// non-cash kinds.
  /// </summary>
  public enum PaymentType {
    NotSet,
    Cash
  }

  public enum TaxType {
    NotUsed,
    Standard,
    TaxFree,
    Container,
    Invoice
  }

  public enum SpecialRegulationType {
    NotUsed,
    Delegated,
    TaxFree,
    TravelAgency,
    PreOwned,
    Artistic,
    AntiqueCollectible
  }

  public enum PriceAdjustmentType {
    DiscountSale,
    DiscountRefund,
    SurchargeSale,
    SurchargeRefund
  }

  /// <summary>
  /// A discount or a surcharge, with the adjustment type to send after a sold or a refunded item.
  /// </summary>
  public sealed class PriceAdjustmentTypes {
    public static readonly PriceAdjustmentTypes Discount = new PriceAdjustmentTypes(PriceAdjustmentType.DiscountSale, PriceAdjustmentType.DiscountRefund);
    public static readonly PriceAdjustmentTypes Surcharge = new PriceAdjustmentTypes(PriceAdjustmentType.SurchargeSale, PriceAdjustmentType.SurchargeRefund);

    private PriceAdjustmentTypes(PriceAdjustmentType sale, PriceAdjustmentType refund) {
      Sale = sale;
      Refund = refund;
    }

    public PriceAdjustmentType Refund { get; }

    public PriceAdjustmentType Sale { get; }
  }
}
