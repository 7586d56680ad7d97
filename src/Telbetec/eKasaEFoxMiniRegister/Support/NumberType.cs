/*
 * Tells ValueSupport.TryGetDecimalValue which values it accepts: only values above zero, zero or
 * more, or any sign.
 */
namespace Telbetec.eKasaEFoxMiniRegister.Support {
  internal enum NumberType {
    Positive,
    AllowZero,
    AllowNegative
  }
}
