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
      var index = 0;
      var lastCharWasSpace = false;
      while (index < result.Length) {
        var printableChar = result[index];
        if (Char.IsControl(printableChar)) {
          printableChar = ' ';
        }
        // The index stays put after a removal because the next character shifts into its place.
        // For example, "  Café  Nord " becomes "CAFE NORD".
        if ((Char.IsWhiteSpace(printableChar) && (lastCharWasSpace || index == 0)) || Char.GetUnicodeCategory(printableChar) == UnicodeCategory.NonSpacingMark) {
          result.Remove(index, 1);
        }
        else {
          lastCharWasSpace = Char.IsWhiteSpace(printableChar);
          if (lastCharWasSpace) {
            result[index] = ' ';
          }
          else {
            result[index] = Char.ToUpperInvariant(printableChar);
          }
          index ++;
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
