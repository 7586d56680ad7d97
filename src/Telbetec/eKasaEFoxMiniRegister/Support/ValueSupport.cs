/*
 * Reads amounts that the user typed, or that GetCountryNumFormat converted from printer data, in
 * the current culture, and cleans text boxes of characters that the printer cannot take.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;


namespace Telbetec.eKasaEFoxMiniRegister.Support {
  internal static class ValueSupport {
    /// <summary>
    /// A sign and the culture's decimal separator are allowed; group separators are not, so
    /// "0,49" in a dot culture fails rather than reading as 49.
    /// </summary>
    private const NumberStyles AmountStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
      | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

    /// <summary>
    /// Removes control characters, except the line breaks of a multiline box, and keeps the caret
    /// where it was. Clean text is left alone, so the TextChanged event that a change raises
    /// ends in the next call.
    /// </summary>
    public static void FixText(TextBox textBox) {
      var text = textBox.Text;
      var caret = textBox.SelectionStart;
      var fixedText = new StringBuilder(text.Length);
      for (var index = 0; index < text.Length; index++) {
        var character = text[index];
        if (char.IsControl(character) && !(textBox.Multiline && (character == '\r' || character == '\n'))) {
          if (index < textBox.SelectionStart) {
            caret--;
          }
          continue;
        }
        fixedText.Append(character);
      }
      if (fixedText.Length == text.Length) {
        return;
      }
      textBox.Text = fixedText.ToString();
      textBox.SelectionStart = Math.Max(caret, 0);
    }

    /// <summary>
    /// False, with value 0, for empty or unparsable text and for a value outside the number type.
    /// </summary>
    public static bool TryGetDecimalValue(string text, out decimal value, NumberType type) {
      if (string.IsNullOrEmpty(text) || !decimal.TryParse(text, AmountStyle, CultureInfo.CurrentCulture, out value)) {
        value = 0;
        return false;
      }
      bool valid;
      switch (type) {
      case NumberType.Positive:
        valid = value > 0;
        break;
      case NumberType.AllowZero:
        valid = value >= 0;
        break;
      default:
        valid = true;
        break;
      }
      if (!valid) {
        value = 0;
      }
      return valid;
    }
  }
}
