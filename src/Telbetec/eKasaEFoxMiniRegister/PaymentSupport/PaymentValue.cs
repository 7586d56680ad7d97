/*
 * An amount due, or Empty when none could be read. Round gives a new value rounded for cash: to a
 * number of decimal places, or to the nearest half or quarter of one unit of that place, so that
 * place 1 with ToNearestHalf turns 1.23 into 1.25 and 1.22 into 1.20.
 */
using System;


namespace Telbetec.eKasaEFoxMiniRegister.PaymentSupport {
  internal sealed class PaymentValue {
    public static readonly PaymentValue Empty = new PaymentValue(null);

    private readonly decimal? value;

    public PaymentValue(decimal value) : this((decimal?)value) {
    }

    private PaymentValue(decimal? value) {
      this.value = value;
    }

    public PaymentValue Round(int place, RoundingType type) {
      if (!value.HasValue) {
        return this;
      }
      var unit = 1m;
      for (var count = 0; count < place; count++) {
        unit /= 10;
      }
      for (var count = 0; count > place; count--) {
        unit *= 10;
      }
      if (type == RoundingType.ToNearestHalf) {
        unit /= 2;
      }
      else if (type == RoundingType.ToNearestQuarter) {
        unit /= 4;
      }
      var units = value.Value / unit;
      switch (type) {
      case RoundingType.AlwaysUp:
        units = Math.Ceiling(units);
        break;
      case RoundingType.AlwaysDown:
        units = Math.Floor(units);
        break;
      default:
        units = Math.Round(units, MidpointRounding.AwayFromZero);
        break;
      }
      return new PaymentValue(units * unit);
    }

    public string ToString(string format, IFormatProvider formatProvider) {
      return value.HasValue ? value.Value.ToString(format, formatProvider) : string.Empty;
    }
  }
}
