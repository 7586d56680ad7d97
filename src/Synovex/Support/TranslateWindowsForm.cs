/*
 * Applies texts from a TranslationSupport to Windows Forms controls. It walks the control tree
 * recursively and uses each control's Name as the entry name within a module section. The
 * accessible role decides which controls are touched: Translate handles roles such as push button,
 * static text, grouping, check button, radio button and menu item, including ToolStrip items and
 * their drop-downs. FillForm only fills controls with the text role. A control with no matching
 * entry keeps its designer text.
 */
using System.Windows.Forms;


namespace Synovex.Support {
  internal static class TranslateWindowsForm {
    /// <summary>
    /// Replaces all items with the translation of each value in order, or the value itself when no
    /// entry exists, so item indexes match positions in the values array.
    /// </summary>
    public static void FillComboBox(ComboBox comboBox, TranslationSupport translator, string moduleName, params string[] values) {
      comboBox.Items.Clear();
      foreach (var value in values) {
        comboBox.Items.Add(translator.GetText(moduleName, value));
      }
    }

    /// <summary>
    /// Sets the Text of each named control whose role is Text, which prefills text boxes from a
    /// module section. It recurses into children but, unlike Translate, does not visit ToolStrip
    /// items. A missing module name, translator or parent does nothing.
    /// </summary>
    public static void FillForm(Control parentControl, TranslationSupport translator, string moduleName) {
      if (string.IsNullOrEmpty(moduleName) || translator == null || parentControl == null) {
        return;
      }
      foreach (Control control in parentControl.Controls) {
        if (IsFormTextControl(control.AccessibilityObject.Role) && !string.IsNullOrEmpty(control.Name)) {
          if (translator.TryGetText(moduleName, control.Name, out string translation)) {
            control.Text = translation;
          }
        }
        if (control.HasChildren) {
          FillForm(control, translator, moduleName);
        }
      }
    }

    /// <summary>
    /// Sets the form caption from the dialogueName entry, then translates the controls under the
    /// same module.
    /// </summary>
    public static void Translate(Form dialogueForm, TranslationSupport translator, string moduleName, string dialogueName) {
      if (string.IsNullOrEmpty(moduleName) || translator == null || dialogueForm == null) {
        return;
      }
      if (translator.TryGetText(moduleName, dialogueName, out string translation)) {
        dialogueForm.Text = translation;
      }
      Translate(dialogueForm, translator, moduleName);
    }

    public static void Translate(Control parentControl, TranslationSupport translator, string moduleName) {
      if (string.IsNullOrEmpty(moduleName) || translator == null || parentControl == null) {
        return;
      }
      foreach (Control control in parentControl.Controls) {
        if (IsTranslatable(control.AccessibilityObject.Role) && translator.TryGetText(moduleName, control.Name, out string translation)) {
          control.Text = translation;
        }
        if (control.HasChildren) {
          Translate(control, translator, moduleName);
        }
        // ToolStrip items are not part of Controls, so they are walked separately through the item
        // collection.
        if (control is ToolStrip toolStrip) {
          Translate(toolStrip.Items, translator, moduleName);
        }
      }
    }

    /// <summary>
    /// Only the Text role returns true. Every listed role and any unlisted one returns false.
    /// </summary>
    private static bool IsFormTextControl(AccessibleRole role) {
      switch (role) {
      case AccessibleRole.Alert:
      case AccessibleRole.Border:
      case AccessibleRole.Cell:
      case AccessibleRole.Client:
      case AccessibleRole.ColumnHeader:
      case AccessibleRole.ComboBox:
      case AccessibleRole.Cursor:
      case AccessibleRole.Diagram:
      case AccessibleRole.Dial:
      case AccessibleRole.Document:
      case AccessibleRole.ButtonDropDown:
      case AccessibleRole.DropList:
      case AccessibleRole.Equation:
      case AccessibleRole.Graphic:
      case AccessibleRole.Grip:
      case AccessibleRole.Grouping:
      case AccessibleRole.HelpBalloon:
      case AccessibleRole.HotkeyField:
      case AccessibleRole.Indicator:
      case AccessibleRole.IpAddress:
      case AccessibleRole.MenuBar:
      case AccessibleRole.MenuItem:
      case AccessibleRole.Slider:
      case AccessibleRole.SpinButton:
      case AccessibleRole.WhiteSpace:
      case AccessibleRole.CheckButton:
      case AccessibleRole.List:
      case AccessibleRole.PushButton:
      case AccessibleRole.RadioButton:
      case AccessibleRole.StaticText:
        return false;
      case AccessibleRole.Text:
        return true;
      default:
        return false;
      }
    }

    /// <summary>
    /// True only for grouping, menu item, check button, push button, radio button and static text.
    /// Text, list and combo-box roles return false, so Translate never replaces what those controls
    /// show.
    /// </summary>
    private static bool IsTranslatable(AccessibleRole role) {
      switch (role) {
      case AccessibleRole.Alert:
      case AccessibleRole.Border:
      case AccessibleRole.Cell:
      case AccessibleRole.Client:
      case AccessibleRole.ColumnHeader:
      case AccessibleRole.Cursor:
      case AccessibleRole.Diagram:
      case AccessibleRole.Dial:
      case AccessibleRole.Document:
      case AccessibleRole.ButtonDropDown:
      case AccessibleRole.Equation:
      case AccessibleRole.Graphic:
      case AccessibleRole.Grip:
      case AccessibleRole.HelpBalloon:
      case AccessibleRole.HotkeyField:
      case AccessibleRole.Indicator:
      case AccessibleRole.IpAddress:
      case AccessibleRole.MenuBar:
      case AccessibleRole.Slider:
      case AccessibleRole.SpinButton:
      case AccessibleRole.Text:
      case AccessibleRole.WhiteSpace:
      case AccessibleRole.List:
      case AccessibleRole.ComboBox:
      case AccessibleRole.DropList:
        return false;
      case AccessibleRole.Grouping:
      case AccessibleRole.MenuItem:
      case AccessibleRole.CheckButton:
      case AccessibleRole.PushButton:
      case AccessibleRole.RadioButton:
      case AccessibleRole.StaticText:
        return true;
      default:
        return false;
      }
    }

    /// <summary>
    /// A drop-down item's sub-items are visited recursively whether or not the item itself was
    /// translated.
    /// </summary>
    private static void Translate(ToolStripItemCollection elements, TranslationSupport translator, string moduleName) {
      foreach (ToolStripItem menu in elements) {
        if (IsTranslatable(menu.AccessibilityObject.Role)) { 
          if (translator.TryGetText(moduleName, menu.Name, out string translation)) {
            menu.Text = translation;
          }
        }
        if (menu is ToolStripDropDownItem subElements) {
          Translate(subElements.DropDownItems, translator, moduleName);
        }
      }
    }
  }
}
