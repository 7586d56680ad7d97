/*
 * Holds settings as name/value strings keyed by the normalized form of each name, so lookups
 * ignore case, accents and extra spacing, while the spelling passed to Set is kept for writing
 * back. Load sends each line through Set. Set raises Changed and sets IsChanged only for a new
 * name or an altered value. Save writes every pair and clears IsChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;


namespace Synovex.Support {
  internal sealed class SimpleConfiguration {
    private readonly Dictionary<string, KeyValuePair<string, string>> values;

    public SimpleConfiguration() {
      values = new Dictionary<string, KeyValuePair<string, string>>();
    }

    public event EventHandler Changed;

    public bool IsChanged { get; private set; }

    /// <summary>
    /// Reads name=value lines until the end of the stream or the first line starting with '['.
    /// Blank lines and lines starting with ';' or '#' are skipped, as are lines with no '=' or a
    /// leading '='. A repeated name ends with its last value.
    /// </summary>
    public void Load(StreamReader sr) {
      while (!sr.EndOfStream) {
        var line = sr.ReadLine();
        if (string.IsNullOrEmpty(line) || line[0] == ';' || line[0] == '#') {
          continue;
        }
        if (line[0] == '[') {
          break;
        }
        var index = line.IndexOf('=');
        if (index > 0) {
          var name = line.Remove(index).Trim();
          var value = line.Remove(0, index + 1).Trim();
          Set(name, value);
        }
      }
    }

    public void Save(TextWriter tw) {
      foreach (var value in values) {
        tw.Write(value.Value.Key);
        tw.Write('=');
        tw.WriteLine(value.Value.Value);
      }
      IsChanged = false;
    }

    public void Set(string name, string value) {
      var normalizedKey = SearchSupport.NormalizeSearchText(name);
      // A name that still holds a space after normalization, such as "auto print", is dropped
      // silently.
      if (normalizedKey.IndexOf(' ') != -1) {
        return;
      }
      var newValue = new KeyValuePair<string, string>(name, value);
      if (values.TryGetValue(normalizedKey, out KeyValuePair<string, string> oldValue)) {
        if (value != oldValue.Value) {
          values[normalizedKey] = newValue;
          Changed?.Invoke(this, EventArgs.Empty);
          IsChanged = true;
        }
      }
      else {        
        values.Add(normalizedKey, newValue);
        Changed?.Invoke(this, EventArgs.Empty);
        IsChanged = true;
      }
    }

    public void Set(string name, bool state) {
      Set(name, state ? "1" : "0");
    }

    public bool TryGet(string name, out string value) {
      var normalizedKey = SearchSupport.NormalizeSearchText(name);
      if (values.TryGetValue(normalizedKey, out KeyValuePair<string, string> definedValue)) {
        value = definedValue.Value;
        return true;
      }
      value = null;
      return false;
    }

    public bool TryGet(string name, out bool state) {
      if (!TryGet(name, out string value)) {
        state = false;
        return false;
      }
      // Booleans are stored as integers: "1" or "-5" read as true, "0" reads as false, and
      // non-numeric text fails with state false.
      if (!int.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out int number)) {
        state = false;
        return false;
      }
      state = number != 0;
      return true;
    }
  }
}
