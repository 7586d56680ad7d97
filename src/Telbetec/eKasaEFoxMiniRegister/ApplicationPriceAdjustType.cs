/*
 * The positions of the priceAdjustType combo as MainDialogue_Load fills it; the odd positions are
 * the percentage kinds.
 */
namespace Telbetec.eKasaEFoxMiniRegister {
  internal enum ApplicationPriceAdjustType {
    NoAdjust,
    PercDiscount,
    ValueDiscount,
    PercSurcharge,
    ValueSurcharge
  }
}
