/*
 * Loads one translation table from a sectioned text source and answers lookups by module name and
 * text name. The constructor tries an embedded resource for the requested language, then an
 * external .lang file beside the assembly, then the default embedded resource. It stops at the
 * first source found. Each entry is stored under the normalized section name, a newline and the
 * normalized entry name. Lookups normalize both parts the same way, so matching ignores case and
 * accents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;


namespace Synovex.Support {
  [System.Diagnostics.DebuggerDisplay("TranslationSupport")]
  internal sealed class TranslationSupport : IDisposable {
    private const string resourceTranslationFile = "Translation";
    private const string translationExtension = ".lang";

    private readonly Dictionary<string, string> translationTexts;

    public TranslationSupport(Assembly sourceAssembly, string languageCode) {
      if (sourceAssembly == null) {
        throw new ArgumentNullException(nameof(sourceAssembly));
      }
      translationTexts = new Dictionary<string, string>(255);
      if (TryLoadResourceFile(sourceAssembly, languageCode)) {
        return;
      }
      if (TryLoadExternalFile(sourceAssembly, null)) {
        return;
      }
      TryLoadResourceFile(sourceAssembly, null);
    }

    public void Dispose() {
    }

    /// <summary>
    /// Returns the text name itself when no entry exists, so untranslated items show their key.
    /// </summary>
    public string GetText(string moduleName, string textName) {
      if (TryGetText(moduleName, textName, out string translation)) {
        return translation;
      }
      return textName;
    }

    public bool TryGetText(string moduleName, string textName, out string translation) {
      var normalizedModuleName = SearchSupport.NormalizeSearchText(moduleName);
      var normalizedTextName = SearchSupport.NormalizeSearchText(textName);
      // Example: module "CashInOutDialogue" with name "descriptionLabel" gives
      // "CASHINOUTDIALOGUE", a newline, then "DESCRIPTIONLABEL". That matches a
      // descriptionLabel=... line under the section [CashInOutDialogue].
      var normalizedKey = normalizedModuleName + "\n" + normalizedTextName;
      if (translationTexts.TryGetValue(normalizedKey, out translation)) {
        return true;
      }
      translation = textName;
      return false;
    }

    /// <summary>
    /// Returns the first resource name ending with searchName, ignoring case, because manifest
    /// resource names carry a namespace prefix.
    /// </summary>
    private static string FindResource(string[] resources, string searchName) {
      foreach (var resource in resources) {
        if (resource.EndsWith(searchName, StringComparison.OrdinalIgnoreCase)) {
          return resource;
        }
      }
      return null;
    }

    private static string GetExternalFileName(Assembly sourceAssembly, string language) {
      var externalFile = sourceAssembly.Location;
      if (string.IsNullOrEmpty(language)) {
        // Without a language, the assembly's extension is replaced, so Register.exe becomes
        // Register.lang in the same folder. Null is returned when that file does not exist.
        externalFile = Path.ChangeExtension(externalFile, translationExtension);
      }
      else {
        externalFile = Path.ChangeExtension(externalFile, "." + language + translationExtension);
        if (File.Exists(externalFile)) {
          return externalFile;
        }
        externalFile = Path.ChangeExtension(externalFile, "_" + language + translationExtension);
      }
      if (File.Exists(externalFile)) {
        return externalFile;
      }
      return null;
    }

    /// <summary>
    /// With a language the suffix searched for is Translation_&lt;language&gt;.lang, for example
    /// Translation_en.lang; without one it is Translation.lang.
    /// </summary>
    private static string GetResourceFileName(Assembly sourceAssembly, string language) {
      var resources = sourceAssembly.GetManifestResourceNames();
      if (string.IsNullOrEmpty(language)) {
        return FindResource(resources, resourceTranslationFile + translationExtension);
      }
      return FindResource(resources, resourceTranslationFile + "_" + language + translationExtension);
    }

    private void LoadTranslation(Stream stream) {
      string category = null;
      // The reader disposes the stream. The category starts null, so lines before the first
      // section header of each source are ignored.
      using (var sr = new StreamReader(stream)) {
        while (!sr.EndOfStream) {
          ProcessTranslationLine(sr.ReadLine(), ref category);
        }
      }
    }

    private void ProcessTranslationLine(string translationLine, ref string category) {
      if (string.IsNullOrEmpty(translationLine)) {
        return;
      }
      // A line such as "[CashInOutDialogue]" opens a section. "[]" is too short and leaves the
      // current section in force.
      if (translationLine[0] == '[' && translationLine[translationLine.Length - 1] == ']' && translationLine.Length > 2) {
        category = SearchSupport.NormalizeSearchText(translationLine.Substring(1, translationLine.Length - 2)) + "\n";
        return;
      }
      if (string.IsNullOrEmpty(category)) {  // Ignorování přeložených sekcí, které nejsou definovány.
        return;
      }
      var index = translationLine.IndexOf('=');
      // Lines without '=' or starting with it are skipped. A later entry with the same key
      // replaces an earlier one, and only the value is trimmed.
      if (index <= 0) {
        return;
      }
      var textName = translationLine.Remove(index);
      var normalizedKey = category + SearchSupport.NormalizeSearchText(textName);
      translationTexts[normalizedKey] = translationLine.Remove(0, index + 1).Trim();
    }

    private bool TryLoadExternalFile(Assembly sourceAssembly, string language) {
      var fileName = GetExternalFileName(sourceAssembly, language);
      if (string.IsNullOrEmpty(fileName)) {
        return false;
      }
      try {
        using (var fs = File.OpenRead(fileName)) { 
          LoadTranslation(fs);
        }
        return true;
      }
      catch (IOException) {
        return false;
      }
    }

    private bool TryLoadResourceFile(Assembly sourceAssembly, string language) {
      var fileName = GetResourceFileName(sourceAssembly, language);
      if (string.IsNullOrEmpty(fileName)) {
        return false;
      }
      using (var resource = sourceAssembly.GetManifestResourceStream(fileName)) {
        LoadTranslation(resource);
      }
      return true;
    }
  }
}
