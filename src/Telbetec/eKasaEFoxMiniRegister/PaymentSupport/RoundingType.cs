/*
 * Cash rounding kinds, in the order of the printer's CashRoundType codes 0 to 4.
 */
namespace Telbetec.eKasaEFoxMiniRegister.PaymentSupport {
  internal enum RoundingType {
    AlwaysUp,
    AlwaysDown,
    AwayFromZero,
    ToNearestHalf,
    ToNearestQuarter
  }
}
