/*
 * Builds a comparison key from free text: it trims the text, splits accented letters into a base
 * letter plus combining marks and drops the marks, turns control characters into spaces, collapses
 * runs of whitespace and upper-cases the rest invariantly.
 */
using System;
using System.Globalization;
using System.Text;


namespace Synovex.Support {
  internal static class SearchSupport {
    public static string NormalizeSearchText(string input) {
      var result = new StringBuilder(input?.Trim().Normalize(NormalizationForm.FormD));
      var count = 0;
      var lastCharWasSpace = false;
      while (count < result.Length) {
        var printableChar = result[count];
        if (Char.IsControl(printableChar)) {
          printableChar = ' ';
        }
        // The count stays put after a removal because the next character shifts into its place.
        // For example, "  Café  Nord " becomes "CAFE NORD".
        if ((Char.IsWhiteSpace(printableChar) && (lastCharWasSpace || count == 0)) || Char.GetUnicodeCategory(printableChar) == UnicodeCategory.NonSpacingMark) {
          result.Remove(count, 1);
        }
        else {
          lastCharWasSpace = Char.IsWhiteSpace(printableChar);
          if (lastCharWasSpace) {
            result[count] = ' ';
          }
          else {
            result[count] = Char.ToUpperInvariant(printableChar);
          }
          count ++;
        }
      }
      // Collapsing leaves at most one trailing space, and it is cut here. Null or blank input
      // yields an empty string.
      if (lastCharWasSpace) {
        result.Length --;
      }
      return result.ToString();
    }
  }
}
