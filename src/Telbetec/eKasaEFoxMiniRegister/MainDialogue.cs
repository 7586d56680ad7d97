/*
 * Runs the main cash-register window, which drives a fiscal printer through the FiscalPrinter
 * library. It connects over TCP, USB or RS-232, sells and refunds items, takes payments, voids
 * receipts, books cash in and out and prints reports. Each user action wraps its printer calls
 * between StartCommunication and EndCommunication and records a readable LastCmd before every
 * call. Non-zero result codes go through ProceedCommError to a table of handlers. After each
 * action, CheckFPState re-reads the total, the amount due, device info and printer state, and
 * EnableItems turns that state into which controls are available. VAT rates, payment types and the
 * port list are reloaded from the printer or the system when connecting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Synovex.Support;
using Telbetec.FiscalPrinterComm;
using Telbetec.eKasaEFoxMiniRegister.PaymentSupport;
using Telbetec.eKasaEFoxMiniRegister.Support;

namespace Telbetec.eKasaEFoxMiniRegister
{
    ///<summary>
    /// Defines main dialogue for FiscalPrinterGUI
    ///</summary>
    internal sealed partial class MainDialogue : Form
    {
        /// <summary>
        /// Suffix added to a control's Name to build the translation key for the end-receipt
        /// wording, e.g. paymentButton becomes paymentButtonEndReceipt.
        /// </summary>
        private const string EndReceiptControlTextSuffix = "EndReceipt";

        /// <summary>
        /// Blank line placed between an error code's text and any extra explanation in message
        /// boxes.
        /// </summary>
        private const string MessageSeparator = "\n\n";

        /// <summary>
        /// Empty suffix, so the key for the normal pay wording is the control's Name itself.
        /// </summary>
        private const string PayReceiptControlTextSuffix = "";

        /// <summary>
        /// Positions in payTypeComboBox whose payment entry is of cash type. IsCashPayment compares
        /// the selected position with this list to decide whether cash rounding applies. Only
        /// TryLoadPaymentEntries adds to it.
        /// </summary>
        private readonly List<int> cashPaymentList = new List<int>(20);

        /// <summary>
        /// Computed by a field initializer, so it is ready before the constructor body creates the
        /// translator from it.
        /// </summary>
        private readonly MessageLanguage language = GetApplicationLanguage();
    
        /// <summary>
        /// Source of every translated text through GetTranslation; it is disposed together with the
        /// form.
        /// </summary>
        private readonly TranslationSupport translator;

        /// <summary>
        /// True only while MainDialogue_Load tries to connect by itself. It silences the
        /// invalid-device message, and InitializeCommComboBox turns it off when no USB port is
        /// picked automatically.
        /// </summary>
        private bool autoConnect;

        /// <summary>
        /// Items offered by the cash in/out dialogue. An entry of the form "index: name" supplies
        /// the printer payment index; an empty entry means no index.
        /// </summary>
        private List<string> cashInOutPaymentList;

        /// <summary>
        /// A mutable struct held in a field, so setting Place and Type directly on it changes the
        /// stored value. Both stay zero until TryLoadPaymentEntries reads them.
        /// </summary>
        private PaymentRounding cashRoundingSettings;

        /// <summary>
        /// Created in MainDialogue_Load and written back on closing when changed.
        /// </summary>
        private SimpleConfiguration configuration;

        /// <summary>
        /// Maps printer result codes to handlers. InitializeErrorHandlers fills it once and
        /// ProceedCommError reads it.
        /// </summary>
        private Dictionary<int, MiniRegisterErrorHandler> errorHandlers;

        /// <summary>
        /// Unrounded amount still due, kept beside the rounded text in paymentTextBox so that a
        /// change of payment type can re-round from the exact value. Its object identity also tells
        /// PaymentTextBox_TextChanged that a change came from code and not from the user.
        /// </summary>
        private PaymentValue expectedExactPayment;

        /// <summary>
        /// Null whenever no device is connected. Most methods that send commands assume it is set;
        /// EnableItems disables their controls while it is null.
        /// </summary>
        private FiscalPrinter fiscalPrinter;

        /// <summary>
        /// Last state read by CheckFPState. It decides which controls EnableItems enables and which
        /// path PaymentButton_Click takes.
        /// </summary>
        private PrinterState fiscalPrinterState;

        /// <summary>
        /// Set only after a successful USB connect, so after disconnecting SetComButtonState
        /// switches the mode back to USB.
        /// </summary>
        private bool lastConnectWasUsb;

        /// <summary>
        /// Set by GetCurrentTotal when the receipt total starts with a minus sign. It changes which
        /// amount GetCurrentPayment reads and makes PrintRecTotal send a change payment.
        /// </summary>
        private bool negativePaymentMode;

        /// <summary>
        /// Re-entrancy guard. Selecting a mode while ports are being listed raises
        /// ConnectionTypeChanged, and this flag makes the nested InitializeCommComboBox or
        /// SetComButtonState return at once.
        /// </summary>
        private bool refreshPorts;

        /// <summary>
        /// Bare port name such as COM3, taken from the selected combo item; the USB and RS-232
        /// connects use it.
        /// </summary>
        private string serialPort;

        ///<summary>
        /// customized constructor of MainDialogue
        ///</summary>
        public MainDialogue()
        {
            InitializeComponent();
            // Picks the translation set, Slovak or English, from the language decided by
            // GetApplicationLanguage.
            translator = new TranslationSupport(
                typeof (Program).Assembly, 
                language == MessageLanguage.Slovak ? "SK" : "EN");

            // Builds the window title from the translated product name and version prefix plus the
            // assembly's product version.
            Text = GetTranslation("ProductName") + " (" + GetTranslation("versionNumberPrefix") + " " +
                   Application.ProductVersion + ")";
            Icon = Properties.Resources.efoxIcon;
            // The handler table must be in place before any printer call can reach
            // ProceedCommError.
            InitializeErrorHandlers();
        }

        /// <summary>
        /// Gets a value whether actual payment type is cash
        /// </summary>
        public bool IsCashPayment
        {
            get
            {
                // False when the combo is hidden, which is the case with description-only
                // payments, so no cash rounding happens there. Otherwise the selected position is
                // looked up in cashPaymentList. With positions 0 "1: Cash" and 1 "2: Card" and
                // cash recorded at 0, selecting position 1 returns false.
                if(cashPaymentList == null || !payTypeComboBox.Visible)
                    return false;
                return cashPaymentList.Contains(payTypeComboBox.SelectedIndex);
            }
        }


        private string LastCmd { get; set; }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base form is disposed.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            
            base.Dispose(disposing);
            // The translator is released only on explicit disposal, and only after the form and
            // its controls are gone.
            if (disposing)
            {
                translator.Dispose();
            }
        }


        /// <summary>
        /// Decides the message language. A second extension in the assembly file name wins.
        /// Otherwise a current culture name containing SK or CZ, such as "cs-CZ", gives Slovak, and
        /// any other culture gives English.
        /// </summary>
        private static MessageLanguage GetApplicationLanguage()
        {
            var appLocation = typeof (Program).Assembly.Location;
            if (! string.IsNullOrEmpty(appLocation))
            {
                var withoutExtension = Path.GetFileNameWithoutExtension(appLocation);
                // GetExtension applied to the name without its last extension returns the inner
                // one, e.g. "Register.SK.exe" gives "Register.SK" and then ".SK".
                var suffix = Path.GetExtension( withoutExtension );
                if (string.Equals(suffix, ".SK", StringComparison.OrdinalIgnoreCase))
                {
                    return MessageLanguage.Slovak;
                }
                if (string.Equals(suffix, ".EN", StringComparison.OrdinalIgnoreCase))
                {
                    return MessageLanguage.English;
                }
            }

            var cultureName = CultureInfo.CurrentCulture.Name.ToUpperInvariant();
            return cultureName.Contains("SK") || cultureName.Contains("CZ")
                ? MessageLanguage.Slovak
                : MessageLanguage.English;
        }


        /// <summary>
        /// Builds the settings path in the user's local application data folder, under a fixed
        /// subfolder. The file is named after the running application with a ".cfg" extension, e.g.
        /// "Register.exe" becomes "Register.cfg".
        /// </summary>
        private static string GetConfigurationFileName()
        {
            var folderPath = Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData);
            var fileName = Path.ChangeExtension(AppDomain.CurrentDomain.FriendlyName, ".cfg");
            return Path.Combine(folderPath, Path.Combine("Telbetec", fileName));
        }

        /// <summary>
        /// Printer data uses a dot as the decimal point. This swaps the dot for the current
        /// culture's separator so the value parses and displays locally, e.g. "12.50" becomes
        /// "12,50" in a comma culture. Null, empty or dot-less text is returned unchanged.
        /// </summary>
        private static string GetCountryNumFormat(string number)
        {
            if (string.IsNullOrEmpty(number))
                return number;

            if (number.IndexOf('.') < 0)
                return number;

            var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            return number.Replace(".", numberFormat.NumberDecimalSeparator);
        }

        /// <summary>
        /// Maps the printer state to the fixed English text shown in the status bar; a value not
        /// listed gives an empty string.
        /// </summary>
        private static string GetFPStateText(PrinterState state)
        {
            var text = "";

            switch (state)
            {
                case PrinterState.Unknown:
                    text = "UNKNOWN";
                    break;
                case PrinterState.Monitor:
                    text = "MONITOR";
                    break;
                case PrinterState.FiscalReceipt:
                    text = "FISCAL RECEIPT";
                    break;
                case PrinterState.FiscalReceiptTotal:
                    text = "FISCAL RECEIPT TOTAL";
                    break;
                case PrinterState.FiscalReceiptEnding:
                    text = "FISCAL RECEIPT ENDING";
                    break;
                case PrinterState.NonFiscal:
                    text = "NONFISCAL";
                    break;
                case PrinterState.Report:
                    text = "REPORT";
                    break;
                case PrinterState.Locked:
                    text = "LOCKED";
                    break;
            }
            return text;
        }

        /// <summary>
        /// Reads the leading payment index from an item of the form "index: name", e.g. "3: Card"
        /// gives 3. NumberStyles.None rejects signs and spaces, so text without a leading number,
        /// or an empty or null string, returns -1.
        /// </summary>
        private static int GetIndexFromPaymentIndexNameDescription(string paymentIndexNameDescription)
        {
            if (string.IsNullOrEmpty(paymentIndexNameDescription))
            {
                return -1;
            }
            int index;
            if (int.TryParse(paymentIndexNameDescription.Split(':')[0],
                NumberStyles.None, CultureInfo.InvariantCulture, out index))
            {
                return index;
            }
            return -1;
        }

        /// <summary>
        /// Classifies a port by its device description. efoxPort reports whether the first keyword
        /// is present. The method returns true when that keyword or any of the listed model or
        /// brand keywords occurs, and callers treat a true result as a USB connection. Null or
        /// empty text gives false for both.
        /// </summary>
        private static bool IsPortUsb(string portDesc, out bool efoxPort)
        {
            if (string.IsNullOrEmpty(portDesc))
            {
                efoxPort = false;
                return false;
            }
            efoxPort = portDesc.Contains("EFox");
            var telbetecMiniRegType = portDesc.Contains("Euro-50") || portDesc.Contains("Euro-150")
                                   || portDesc.Contains("Euro-80") || portDesc.Contains("Euro-2100");
            return efoxPort || telbetecMiniRegType || portDesc.Contains("Telbetec");
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged, which runs ConnectionTypeChanged; a null control
        /// is ignored.
        /// </summary>
        private static void SetMode(RadioButton modeControl)
        {
            if(modeControl != null)
                modeControl.Checked = true;
        }

        /// <summary>
        /// Shows the error text with a translated question and Yes/No buttons. No is the default
        /// button, so pressing Enter does not run the offered command.
        /// </summary>
        private DialogResult AskWhetherExecuteFixCommand(int errorCode, string messageCode)
        {
            var text = CombineErrorAndInternalMessage(errorCode, messageCode);
            var caption = GetTranslation("QuestionCaption");
            return MessageBox.Show(this, text, caption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button2, 0);
        }

        /// <summary>
        /// Opens a receipt in two steps: a simple command that starts training or normal mode, then
        /// BeginFiscalReceipt with the invoice or sale type. A failure at either step is reported
        /// through ProceedCommError and returns false, so SellItem_Click sends no item.
        /// </summary>
        private bool BeginFiscalReceipt()
        {
            //	Start a new fiscal receipt (if printer is in monitor mode)
            var training = trainingModeCheckBox.Checked;

            var simpleCommand = training ? SimpleCommand.BeginTraining : SimpleCommand.BeginFiscalReceipt;
            LastCmd = simpleCommand.ToString();
            var result = fiscalPrinter.SendSimpleCommand(simpleCommand);
            if (result != 0)
            {
                ProceedCommError(result);
                return false;
            }
            // Refreshes the printer state between the two commands so the form shows the mode just
            // entered.
            CheckFPState();

            var type = invoiceModeCheckBox.Checked ? 
                FiscalReceiptType.FiscalInvoice : FiscalReceiptType.SaleAndVat;

            LastCmd = "BeginFiscalReceipt(" + type.ToString() + ")";
            result = fiscalPrinter.BeginFiscalReceipt(type, FiscalReceiptSettings.PrintedForm);
            if (result == 0)
                return true;

            ProceedCommError(result);
            return false;
        }

        private void BitmapNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            SetBitmaps();
        }

        /// <summary>
        /// Prints a complete cash-in or cash-out receipt: it opens the receipt with the given type,
        /// prints each message line as free text, books the amount and closes the receipt. A
        /// failing message line closes the receipt at once and returns that code. Otherwise the
        /// receipt is closed after the booking and the booking's result is returned; the caller
        /// shows any error.
        /// </summary>
        private int CashInOut(string[] messages, decimal amount, FiscalReceiptType type, int paymentIndex)
        {
            LastCmd = "BeginFiscalReceipt(" + type.ToString() + ")";
            int result = fiscalPrinter.BeginFiscalReceipt(type, FiscalReceiptSettings.PrintedForm);
            if(result != 0)
                return result;

            foreach (var line in messages)
            {
                LastCmd = "PrintReceiptMessage(" + line + ")";
                result = fiscalPrinter.PrintReceiptMessage(ReceiptMessageType.FreeText1, line);
                if(result != 0)
                {
                    EndFiscalReceipt();
                    return result;
                }
            }
            // A negative index means no payment type was chosen, so the amount is booked without
            // one.
            if (paymentIndex < 0)
            {
                LastCmd = "PrintRecCash(" + amount.ToString(CultureInfo.InvariantCulture) + ")";
                result = fiscalPrinter.PrintRecCash(amount);
            }
            else
            {
                LastCmd = "PrintRecCash(" + amount.ToString(CultureInfo.InvariantCulture) + string.Format(", {0})", paymentIndex);
                result = fiscalPrinter.PrintRecCash(amount, paymentIndex);
            }
            // Runs even when the booking failed, so no cash receipt is left open; EndFiscalReceipt
            // shows its own errors.
            EndFiscalReceipt();
            return result;
        }

        /// <summary>
        /// Serves both the cash-in and cash-out menu items, taking the receipt type from the
        /// sender; any other sender does nothing. The dialogue collects the amount, message lines
        /// and payment choice, and only an OK result leads to printer calls.
        /// </summary>
        private void CashInOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FiscalReceiptType receiptType;
            if (sender == cashInToolStripMenuItem)
            {
                receiptType = FiscalReceiptType.CashIn;
            }
            else if (sender == cashOutToolStripMenuItem)
            {
                receiptType = FiscalReceiptType.CashOut;
            }
            else
            {
                return;
            }
            using (var dialogue = new CashInOutDialogue(translator, receiptType, cashInOutPaymentList))
            {
                if (dialogue.ShowDialog(this) != DialogResult.OK)
                {
                    return; //  No output
                }
                decimal amount;
                if (! ValueSupport.TryGetDecimalValue(dialogue.AmountText, out amount, NumberType.Positive))
                {
                    // should not happen; we check amount before
                    return;
                }
                StartCommunication();
                // Turns the dialogue's position in cashInOutPaymentList into a printer payment
                // index, or -1.
                var paymentIndex = GetCashInOutPaymentIndex(dialogue.SelectedPayment);
                var result = CashInOut(dialogue.MessageLines, amount, receiptType, paymentIndex);
                if (result != 0)
                {
                    ProceedCommError(result);
                }
                EndCommunication();
            }
        }

        /// <summary>
        /// Looks up the translated text for messageCode and places it below the error text.
        /// </summary>
        private string CombineErrorAndInternalMessage(int operationResult, string messageCode)
        {
            return CombineErrorAndText(operationResult, GetTranslation(messageCode));
        }

        /// <summary>
        /// Joins the error text for the code and the extra text with a blank line, e.g. "error
        /// text\n\nextra". With no extra text only the error text is returned.
        /// </summary>
        private string CombineErrorAndText(int operationResult, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return GetErrorTextByCode(operationResult);
            }
            return GetErrorTextByCode(operationResult) + MessageSeparator + text;
        }

        /// <summary>
        /// Allows connecting only when the selected item contains a port name, and stores that name
        /// for ConnectFP.
        /// </summary>
        private void CommComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (commComboBox.SelectedItem == null)
            {
                connectToolStripMenuItem.Enabled = false;
                connectionButton.Enabled = false;
                return;
            }
            
            // Finds the first COM name in the item text: COM1 to COM9, two-digit names, or
            // three-digit names ending in 0 to 6. For example, "COM3 (USB Serial Device)" yields
            // "COM3".
            var regex = Regex.Match(commComboBox.SelectedItem.ToString(), @"COM[1-9](?:[0-9][0-6]?)?", RegexOptions.IgnoreCase);
            
            connectToolStripMenuItem.Enabled = regex.Success;
            connectionButton.Enabled = regex.Success;

            if (! regex.Success)
            {
                return;
            }

            connectionButton.Text = GetTranslation("Connect");
            serialPort = regex.Value;
        }

        /// <summary>
        /// Opens the connection chosen by the radio buttons and stores the new FiscalPrinter in
        /// fiscalPrinter. It then loads VAT rates and payment types, refreshes the state and sends
        /// the bitmap settings. A failed connect shows the code, message and detail; exceptions,
        /// such as one from parsing the rate, are shown as messages.
        /// </summary>
        private void ConnectFP()
        {
            try
            {
                int result;
                string errorMessage, errorDetail;
                bool success;

                // Reset first, so a failed USB attempt or another mode is not remembered as a USB
                // connection.
                lastConnectWasUsb = false;
                if (ethernetConnection.Checked)
                {
                    LastCmd = "ConnectTCP(" + ethernetHostEdit.Text + ")";
                    success = FiscalPrinter.TryConnectTcp(ethernetHostEdit.Text,
                        out fiscalPrinter, out result, out errorMessage, out errorDetail);
                }
                else if (string.IsNullOrEmpty(serialPort))
                {
                    // Serial and USB modes need a port from commComboBox; Ethernet is handled
                    // before this branch and needs none.
                    ShowErrorMessage(GetTranslation("NoPortSelected"));
                    return;
                }
                else if (usbConnection.Checked)
                {
                    LastCmd = "ConnectUSB(" + serialPort + ")";
                    success = FiscalPrinter.TryConnectUsb(serialPort, 
                        out fiscalPrinter, out result, out errorMessage, out errorDetail);
                    lastConnectWasUsb = success;
                }
                else
                {
                    // The link address control is limited to 2..250 in the designer, so the byte
                    // cast keeps the value.
                    var serialPortAddress = (byte) linkAdrNumericUpDown.Value;
                    LastCmd = string.Format(CultureInfo.InvariantCulture,
                        "ConnectRS232({0}, {1}, {2})", serialPort, rateComboBox.Text, serialPortAddress);
                    // int.Parse throws on rate text that is not a number; the catch below reports
                    // it.
                    success = FiscalPrinter.TryConnectRS232(serialPort, int.Parse(rateComboBox.Text),
                        serialPortAddress, out fiscalPrinter, out result, out errorMessage, out errorDetail);
                }

                if (!success)
                {
                    var error = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", result, errorMessage);
                    if (!string.IsNullOrEmpty(errorDetail))
                        error += MessageSeparator + errorDetail;
                    ShowErrorMessage(error);
                    return;
                }

                // VAT rates load first; the payment and state steps follow only when a printer
                // object exists.
                InitializeTaxComboBox();
                if (fiscalPrinter == null)
                {
                    return;
                }
                // Passing expectedExactPayment as the sender keeps the stored exact amount while
                // the payment button text is recomputed.
                PaymentTextBox_TextChanged(expectedExactPayment, EventArgs.Empty);
                InitializePaymentTypes();
                CheckFPState();
                SetBitmaps();
            }
            catch (Exception e)
            {
                ShowErrorMessage(e.Message);
            }
        }

        /// <summary>
        /// One button serves both actions and follows whichever menu item is currently enabled.
        /// </summary>
        private void ConnectionButton_Click(object sender, EventArgs e)
        {
            if (connectToolStripMenuItem.Enabled)
            {
                ConnectToolStripMenuItem_Click(sender, e);
                return;
            }
            if (disconnectToolStripMenuItem.Enabled)
            {
                DisconnectToolStripMenuItem_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// Shows the host field for Ethernet and the port, speed and link fields otherwise; rate
        /// and link address are editable only for RS-232. For USB or RS-232 it also refreshes the
        /// port list, but only when a control raised the call. SetConnectionModeState passes a null
        /// sender to skip that refresh.
        /// </summary>
        private void ConnectionTypeChanged(object sender, EventArgs e)
        {
            var ethernet = ethernetConnection.Checked;
            ethernetHostEdit.Visible = ethernet;
            ethernetHostLabel.Visible = ethernet;

            serialPortLabel.Visible = !ethernet;
            serialSpeedLabel.Visible = !ethernet;
            serialLinkLabel.Visible = !ethernet;
            commComboBox.Visible = !ethernet;
            rateComboBox.Visible = !ethernet;
            linkAdrNumericUpDown.Visible = !ethernet;

            bool success = ethernet && !string.IsNullOrEmpty(ethernetHostEdit.Text);
            if (success)
            {
                connectionButton.Text = GetTranslation("Connect");
            }
            connectToolStripMenuItem.Enabled = success;
            connectionButton.Enabled = success;

            var usb = usbConnection.Checked;
            var rs232 = rs232Connection.Checked;
            rateComboBox.Enabled = rs232;
            linkAdrNumericUpDown.Enabled = rs232;

            // The variable is reused from here on to mean a serial-style mode, either USB or
            // RS-232.
            ethernet = rs232 || usb;

            if (ethernet && sender != null)
            {
                var connectEnabled = commComboBox.Items.Count > 0;
                if (connectEnabled)
                {
                    connectionButton.Text = GetTranslation("Connect");
                }
                connectToolStripMenuItem.Enabled = connectEnabled;
                connectionButton.Enabled = connectEnabled;
                // BeginInvoke needs the window handle, so before the form is created the list is
                // filled directly.
                if (Created)
                {
                    // avoid cross thread calls
                    BeginInvoke(new MethodInvoker(() => InitializeCommComboBox(usb, rs232)));
                }
                else
                {
                    InitializeCommComboBox(usb, rs232);
                }
            }
        }

        /// <summary>
        /// Wraps the connect so the form is disabled during the attempt and refreshed afterwards.
        /// </summary>
        private void ConnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartCommunication();
            ConnectFP();
            EndCommunication();
        }

        private void DisablePaymentOptionControls()
        {
            SetPaymentControlEnabledState(false);
        }

        /// <summary>
        /// Closes and drops the printer object, then CheckFPState resets the form to its
        /// disconnected look. Error handlers also call this with null arguments, which is why it
        /// does not use the sender.
        /// </summary>
        private void DisconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartCommunication();
            try
            {
                LastCmd = "CloseConnection";
                if (fiscalPrinter != null)
                    fiscalPrinter.CloseConnection();
                fiscalPrinter = null;
                CheckFPState();
            }
            catch (Exception exc)
            {
                ShowErrorMessage(exc.Message);
            }
            EndCommunication();
        }

        /// <summary>
        /// Handler for code 226: offers to close the open receipt by running EndFiscalReceipt.
        /// </summary>
        private void DisplayEndReceiptErrorQuestion()
        {
            if(AskWhetherExecuteFixCommand(226,
                "EXECUTE_END_RECEIPT_QUESTION") == DialogResult.Yes)
            {
                EndFiscalReceipt();
            }
        }

        /// <summary>
        /// Shows the combined text, and when a last command is known it becomes the message box
        /// caption. LastCmd is cleared so a stale command is not shown with a later error.
        /// </summary>
        private void DisplayErrorMessage(int errorCode, string lastCommandText, string additionalText)
        {
            var fullText = CombineErrorAndText(errorCode, additionalText);
            LastCmd = null;
            if (string.IsNullOrEmpty(lastCommandText))
            {
                ShowErrorMessage(fullText);
            }
            else
            {
                ShowErrorMessage(fullText, lastCommandText);
            }
        }

        /// <summary>
        /// Handler for -621: adds the system exception text stored by the printer object. With no
        /// printer the extra text is null, so only the code's text appears.
        /// </summary>
        private void DisplayErrorWithExceptionText(int errorCode, string lastCommandText)
        {
            DisplayErrorMessage(errorCode, lastCommandText, fiscalPrinter?.LastCommandSystemException);
        }

        /// <summary>
        /// Handler for codes at or below -10000: shows an invalid-device message unless a start-up
        /// auto connect is running, then disconnects in both cases.
        /// </summary>
        private void DisplayLibraryError()
        {
            if (!autoConnect)
            {
                ShowErrorMessage(GetTranslation("InvalidDevice"));
            }
            // disconnect
            DisconnectToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Handler for 227, 228 and 231. Code 231 gets a firmware update text in place of the code
        /// text; the others get the code text plus the not-supported note. The printer is
        /// disconnected afterwards.
        /// </summary>
        private void DisplayNotSupportedMessage(int errorCode)
        {
            string text;
            if (errorCode == 231)
            {
                text = GetTranslation("UPDATE_FIRMWARE") + MessageSeparator + 
                    GetTranslation("NOT_SUPPORTED_IN_MINI_REGISTER");
            }
            else
            {
                text = CombineErrorAndInternalMessage(errorCode, "NOT_SUPPORTED_IN_MINI_REGISTER");
            }

            var caption = GetTranslation("WarningCaption");
            MessageBox.Show(this, text, caption,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button1, 0);

            // disconnect from FP
            DisconnectToolStripMenuItem_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handler for 111: asks before sending a reset command.
        /// </summary>
        private void DisplayResetPrinterErrorQuestion(int errorCode)
        {
            if (AskWhetherExecuteFixCommand(errorCode, "EXECUTE_RESET_FP_QUESTION") == DialogResult.Yes)
            {
                ExecuteResetPrinter();
            }
        }

        /// <summary>
        /// Turns fiscalPrinter and fiscalPrinterState into control availability. Without a printer
        /// only the connection controls stay usable and the LED shows off. With one, the payment
        /// group needs a state other than Monitor or Report, and the receipt-ending actions need a
        /// non-zero total or an open receipt state. Reports, cash in/out, duplicates and the mode
        /// boxes need Monitor, and the Z report is also allowed in Report state.
        /// </summary>
        private void EnableItems()
        {
            if (fiscalPrinter == null)
            {
                commComboBox.Enabled = true;
                SetConnectionModeState(true);
                SetComButtonState(lastConnectWasUsb);
                pictureBox.Image = conImageList.Images["LedOff.ico"];
                itemGroupBox.Enabled = false;
                paymentGroupBox.Enabled = false;
                connectionButton.Enabled = true;
                connectionButton.Text = GetTranslation("Connect");
                connectToolStripMenuItem.Enabled = true;
                disconnectToolStripMenuItem.Enabled = false;
                printRecVoidToolStripMenuItem.Enabled = false;
                printRecItemToolStripMenuItem.Enabled = false;
                printDuplicateToolStripMenuItem.Enabled = false;
                printRecItemRefundToolStripMenuItem.Enabled = false;
                printRecTotalToolStripMenuItem.Enabled = false;
                cashInToolStripMenuItem.Enabled = false;
                cashOutToolStripMenuItem.Enabled = false;
                printXreportToolStripMenuItem.Enabled = false;
                printZreportToolStripMenuItem.Enabled = false;
                resetPrinterToolStripMenuItem.Enabled = false;
                return;
            }

            itemGroupBox.Enabled = true;
            paymentGroupBox.Enabled = fiscalPrinterState != PrinterState.Monitor
                && fiscalPrinterState != PrinterState.Report;

            commComboBox.Enabled = false;
            rateComboBox.Enabled = false;
            linkAdrNumericUpDown.Enabled = false;
            SetConnectionModeState(false);

            pictureBox.Image = conImageList.Images["LedOn.ico"];
            connectionButton.Enabled = true;
            connectToolStripMenuItem.Enabled = false;
            disconnectToolStripMenuItem.Enabled = true;
            resetPrinterToolStripMenuItem.Enabled = true;
            connectionButton.Text = GetTranslation("Disconnect");

            // Re-evaluates item validity so the sale and refund buttons follow the new state.
            PriceOrReferenceTextBox_TextChanged(this, EventArgs.Empty);

            decimal fiscalReceiptPrice;
            // A total that parses and is not zero, negative included, means the receipt has
            // something to pay or close.
            var sellingPossible =
                ValueSupport.TryGetDecimalValue(totalTextBox.Text, out fiscalReceiptPrice, NumberType.AllowNegative)
                && fiscalReceiptPrice != 0;

            var printingInvoice = fiscalPrinterState == PrinterState.FiscalReceipt;
            var waitingForPayment = fiscalPrinterState == PrinterState.FiscalReceiptTotal
                                    || fiscalPrinterState == PrinterState.FiscalReceiptEnding;

            var enableFiscalReceiptEnding = sellingPossible || printingInvoice || waitingForPayment;

            paymentButton.Enabled = enableFiscalReceiptEnding;
            recVoidButton.Enabled = enableFiscalReceiptEnding;
            printRecVoidToolStripMenuItem.Enabled = enableFiscalReceiptEnding;
            printRecTotalToolStripMenuItem.Enabled = enableFiscalReceiptEnding;

            var printerInMonitorState = fiscalPrinterState == PrinterState.Monitor;
            trainingModeCheckBox.Enabled = printerInMonitorState;
            invoiceModeCheckBox.Enabled = printerInMonitorState;
            printXreportToolStripMenuItem.Enabled = printerInMonitorState;
            cashInToolStripMenuItem.Enabled = printerInMonitorState;
            cashOutToolStripMenuItem.Enabled = printerInMonitorState;
            printDuplicateToolStripMenuItem.Enabled = printerInMonitorState;

            var printerInReportState = fiscalPrinterState == PrinterState.Report;
            printZreportToolStripMenuItem.Enabled = printerInMonitorState || printerInReportState;
        }

        private void EnablePaymentOptionControls()
        {
            SetPaymentControlEnabledState(true);
        }

        /// <summary>
        /// Counterpart of StartCommunication: it refreshes the printer state and re-enables the
        /// form. Every handler that starts communication must reach this on each path, or the
        /// window stays disabled.
        /// </summary>
        private void EndCommunication()
        {
            // cmd sended, update state
            CheckFPState();
            // enable Main dialogue & return standard cursor
            Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Closes the current receipt and, when training mode is checked, also ends training;
        /// ending training is skipped when the close fails. Errors are shown here, so callers need
        /// not check them.
        /// </summary>
        private void EndFiscalReceipt()
        {
            LastCmd = "EndFiscalReceipt";
            var result = fiscalPrinter.EndFiscalReceipt(true);

            // If an error occured during receipt closing, display the error message: 
            if (result != 0)
                ProceedCommError(result);
                    
            else if (trainingModeCheckBox.Checked) 
            {
                LastCmd = "EndTraining";
                result = fiscalPrinter.SendSimpleCommand(SimpleCommand.EndTraining);
                if (result != 0)
                    ProceedCommError(result);
            }
        }

        /// <summary>
        /// In Ethernet mode, connecting is allowed only with a non-empty host.
        /// </summary>
        private void EthernetHostEdit_TextChanged(object sender, EventArgs e)
        {
            if (!ethernetConnection.Checked)
                return;

            var connectEnabled = !string.IsNullOrEmpty(ethernetHostEdit.Text);
            if (connectEnabled)
            {
                connectionButton.Text = GetTranslation("Connect");
            }
            connectToolStripMenuItem.Enabled = connectEnabled;
            connectionButton.Enabled = connectEnabled;
        }


        /// <summary>
        /// With no printer the result is null and is treated as 0, whose handler does nothing.
        /// </summary>
        private void ExecuteResetPrinter()
        {
            LastCmd = "ResetPrinter";
            int? result = fiscalPrinter?.SendSimpleCommand(SimpleCommand.ResetPrinter);
            ProceedCommError(result.HasValue ? result.Value : 0);
        }

        /// <summary>
        /// Maps a dialogue position to a printer payment index. Out-of-range positions and empty
        /// entries, such as the blank first entry added in names mode, give -1. Otherwise the
        /// leading number of "index: name" is used.
        /// </summary>
        private int GetCashInOutPaymentIndex(int selectedPayment)
        {
            if (selectedPayment < 0 || selectedPayment >= cashInOutPaymentList.Count
                || string.IsNullOrEmpty(cashInOutPaymentList[selectedPayment]))
            {
                return -1;
            }
            return GetIndexFromPaymentIndexNameDescription(cashInOutPaymentList[selectedPayment]);
        }

        /// <summary>
        /// Decimal place for cash rounding, read from the printer; 2 is used when the read fails.
        /// </summary>
        private int GetCashPaymentRoundingPlace()
        {
            LastCmd = "GetProperty(CashRoundPlace)";
            int property;
            var result = fiscalPrinter.GetProperty(EFoxProperty.CashRoundPlace, out property);
            return result != 0 ? 2 : property;
        }

        /// <summary>
        /// Maps the printer's rounding code 0..4 to RoundingType; a failed read or an unknown code
        /// gives AwayFromZero.
        /// </summary>
        private RoundingType GetCashPaymentRoundingType()
        {
            LastCmd = "GetProperty(CashRoundType)";
            int roundingType;
            var result = fiscalPrinter.GetProperty(EFoxProperty.CashRoundType, out roundingType);
            if (result != 0)
                return RoundingType.AwayFromZero;

            switch (roundingType)
            {
                case 0:
                    return RoundingType.AlwaysUp;
                case 1:
                    return RoundingType.AlwaysDown;
                case 2:
                    return RoundingType.AwayFromZero;
                case 3:
                    return RoundingType.ToNearestHalf;
                case 4:
                    return RoundingType.ToNearestQuarter;
                default:
                    return RoundingType.AwayFromZero;
            }
        }

        /// <summary>
        /// Computes the amount still due as the total minus the amount paid, or in negative mode
        /// the total minus the change amount, and makes it positive. For example, total 10.00 and
        /// paid 4.00 give 6.00; in negative mode a change amount of 0 gives 0. A failed read or
        /// parse returns PaymentValue.Empty.
        /// </summary>
        private PaymentValue GetCurrentPayment()
        {
            var dataIndex = negativePaymentMode ? EFoxData.CurrentChangeAmount : EFoxData.CurrentTotalPaid;

            LastCmd = "GetData(" + dataIndex + ")";
            var result = fiscalPrinter.GetData(dataIndex, 0, out var data);
            if (result != 0)
            {
                ProceedCommError(result);
                return PaymentValue.Empty;
            }
            // totalTextBox must already hold the current total, which is why CheckFPState sets it
            // before calling this.
            bool validTotal = ValueSupport.TryGetDecimalValue(totalTextBox.Text, out var receiptTotal, NumberType.AllowNegative);
            var validPaid = ValueSupport.TryGetDecimalValue(GetCountryNumFormat(data), 
                out var receiptPaid, NumberType.AllowNegative);
            if (!validTotal || !validPaid)
            {
                return PaymentValue.Empty;
            }
            decimal expectedPayment = negativePaymentMode && receiptPaid == 0 ? 0 : receiptTotal - receiptPaid;
            if(expectedPayment < 0) expectedPayment = -expectedPayment;
            return new PaymentValue(expectedPayment);
        }

        private string GetCurrentTotal()
        {
            LastCmd = "GetData(CurrentTotal)";
            var result = fiscalPrinter.GetData(EFoxData.CurrentTotal, 0, out var data);
            if (result == 0)
            {
                // Side effect: a leading minus on the total switches negativePaymentMode, which
                // GetCurrentPayment reads next, so the two calls must run in this order.
                negativePaymentMode = data.Length > 0 && data[0] == '-';
                return GetCountryNumFormat(data);
            }
            ProceedCommError(result);
            return "";
        }

        /// <summary>
        /// Without a connection, the static lookup uses the application language; otherwise the
        /// connected printer formats the text.
        /// </summary>
        private string GetErrorTextByCode(int operationResult)
        {
            if (fiscalPrinter == null)
            {
                string text;
                FiscalPrinter.GetErrorMessage(language, operationResult, out text);
                return text;
            }

            string commErrorText;
            fiscalPrinter.GetErrorMessage(operationResult, out commErrorText);
            return commErrorText;
        }

        /// <summary>
        /// Number of VAT rates reported by the printer. Any failure or non-numeric text gives 0,
        /// which leaves the tax list empty.
        /// </summary>
        private int GetNumVatRates()
        {
            LastCmd = "GetProperty(NumVatRates)";
            var result = fiscalPrinter.GetProperty(EFoxProperty.NumVatRates, out var data);
            if ((result != 0) || string.IsNullOrEmpty(data))
            {
                if (result != 0)
                    ProceedCommError(result);
                return 0;
            }
            int count;
            return int.TryParse(data, NumberStyles.None, CultureInfo.InvariantCulture, out count) ? count : 0;
        }

        /// <summary>
        /// Returns the VAT index stored in the selected TaxEntry, which can differ from its combo
        /// position because unused rates are skipped. The special regulation is sent only for
        /// tax-free entries and is cast from the combo position, so the order filled in
        /// MainDialogue_Load must match SpecialRegulationType. A tax must be selected.
        /// </summary>
        private void GetTaxSettings(out int taxIndex, out SpecialRegulationType specialRegulation)
        {
            var selectedTax = (TaxEntry) taxComboBox.SelectedItem;
            taxIndex = selectedTax.Index;
            if (!selectedTax.IsTaxFree)
            {
                specialRegulation = SpecialRegulationType.NotUsed;
            }
            else
            {
                specialRegulation = (SpecialRegulationType)specialRegulationComboBox.SelectedIndex;
            }
        }

        private string GetTranslation(string textCode)
        {
            return translator.GetText("MainDialogue", textCode);
        }

        /// <summary>
        /// Refreshes everything shown about the printer. It clears the total and payment, then
        /// reads the total, amount due, model, serial number and state in that order. Any failed
        /// read is reported and the method stops through EnableItems, so the controls match what is
        /// known. With no printer the state becomes Unknown.
        /// </summary>
        private void CheckFPState()
        {
            // The old LED image is disposed here; EnableItems assigns the new one.
            if (pictureBox.Image != null)
            {
                pictureBox.Image.Dispose();
                pictureBox.Image = null;
            }
            toolStripStatusLabelFPState.Text = GetFPStateText(PrinterState.Unknown);
            totalTextBox.Text = "";
            paymentTextBox.Text = "";
            if (fiscalPrinter == null)
            {
                fiscalPrinterState = PrinterState.Unknown;
                EnableItems();
                return;
            }
            totalTextBox.Text = GetCurrentTotal();
            UpdatePaymentValue(GetCurrentPayment());

            toolStripStatusLabelSerNum.Text = GetTranslation("UNKNOWN_SN");
            toolStripStatusLabelProductDesc.Text = GetTranslation("UNKNOWN_DEVICE");
            LastCmd = "GetProperty(ProductModelDescription)";
            var result = fiscalPrinter.GetProperty(EFoxProperty.ProductModelDescription, out var data);
            if (result != 0)
            {
                ProceedCommError(result);
                EnableItems();
                return; //  No Device available
            }
            if (!string.IsNullOrEmpty(data))
                toolStripStatusLabelProductDesc.Text = data;

            LastCmd = "GetProperty(SerialNumber)";
            result = fiscalPrinter.GetProperty(EFoxProperty.SerialNumber, out data);
            if (result != 0)
            {
                ProceedCommError(result);
                EnableItems();
                return; //  No Device-Information available
            }
            if (!string.IsNullOrEmpty(data))
                toolStripStatusLabelSerNum.Text = "(" + data + "): ";


            // Get actual fiscal printer state
            LastCmd = "GetProperty(PrinterState)";
            result = fiscalPrinter.GetProperty(EFoxProperty.PrinterState, out data);
            if (result != 0)
            {
                ProceedCommError(result);
                EnableItems();
                return; //  No FP state available
            }

            int value;
            // Only plain digits are accepted; other text leaves fiscalPrinterState at its previous
            // value.
            if (!int.TryParse(data, NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                // mayby received incorrect value
                EnableItems();
                return;
            }
            fiscalPrinterState = (PrinterState) value;

            toolStripStatusLabelFPState.Text = GetFPStateText(fiscalPrinterState);

            // Recomputes the payment button text for the new state while keeping the exact amount.
            PaymentTextBox_TextChanged(expectedExactPayment, EventArgs.Empty);
            EnableItems();
        }

        /// <summary>
        /// Shows the amount due, rounded with the printer's cash rounding only when a cash type is
        /// selected. The format "0.00##" shows 1.2 as 1.20 and keeps 1.2345 with four decimals. A
        /// null value leaves everything unchanged.
        /// </summary>
        private void UpdatePaymentValue(PaymentValue expectedPayment)
        {
            if (expectedPayment == null)
                return;

            PaymentValue roundedPayment;
            if (IsCashPayment)
            {
                var cashPlace = cashRoundingSettings.Place;
                var cashType = cashRoundingSettings.Type;
                roundedPayment = expectedPayment.Round(cashPlace, cashType);
            }
            else
            {
                roundedPayment = expectedPayment;
            }
            // Setting the text raises PaymentTextBox_TextChanged, which clears
            // expectedExactPayment, so the exact value is stored only after this line.
            paymentTextBox.Text = roundedPayment.ToString("0.00##", CultureInfo.CurrentCulture);
            Application.DoEvents();
            expectedExactPayment = expectedPayment;
        }

        /// <summary>
        /// Rebuilds the port list: first ports from WMI with their descriptions, then bare names
        /// from SerialPort.GetPortNames that are not listed yet. It keeps a previously selected
        /// item. During a start-up auto connect it picks a port and mode in this order: the earlier
        /// selection, an RS-232 candidate if RS-232 was asked for, the first port with the USB
        /// keyword, then the last used or first port.
        /// </summary>
        private void InitializeCommComboBox(bool usbSelected, bool rs232selected)
        {
            if (refreshPorts)
            {
                return; // called from SetComButton
            }
            try
            {
                refreshPorts = true;
                var autoselectUsb = true;
                var autoselectRs232 = true;
                // The previous text is kept only when refreshing for USB or RS-232; start-up
                // passes false for both.
                var selectedPortText = usbSelected || rs232selected ? commComboBox.Text : null;
                int selectUsbIndex = -1;
                int selectRs232Index = -1;
                int selectedPortIndex = -1;

                commComboBox.Items.Clear();
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort"))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        var desc = obj["Description"].ToString();
                        var item = obj["DeviceID"].ToString() + " (" + desc + ")";
                        if (selectedPortText == item)
                        {
                            selectedPortIndex = commComboBox.Items.Count;
                        }
                        commComboBox.Items.Add(item);
                        bool isEfox;
                        // Only a description with the first keyword makes a USB candidate. Any
                        // other port, including one matched only by the other keywords, can become
                        // the first RS-232 candidate.
                        if (IsPortUsb(desc, out isEfox) && isEfox)
                        {
                            // select the first e-fox port
                            if(autoselectUsb)
                            {
                                autoselectUsb = false;
                                selectUsbIndex = commComboBox.Items.Count - 1;
                            }
                        }
                        else if (autoselectRs232 && !isEfox)
                        {
                            // select the first COM port
                            autoselectRs232 = false;
                            selectRs232Index = commComboBox.Items.Count - 1;
                        }
                    }
                }

                var describedPortCount = commComboBox.Items.Count;
                foreach (var port in SerialPort.GetPortNames())
                {
                    var newItem = port;
                    for (var i = 0; i < describedPortCount; i++)
                    {
                        // A port already listed with its description is not added again as a bare
                        // name.
                        if (commComboBox.Items[i].ToString().Contains(port))
                        {
                            // port contains device description - has already been added to combobox
                            newItem = string.Empty;
                            break;
                        }
                    }
                    if (! string.IsNullOrEmpty(newItem))
                    {
                        if (autoselectRs232)
                        {
                            // select the first COM port
                            autoselectRs232 = false;
                            selectRs232Index = commComboBox.Items.Count;
                        }
                        commComboBox.Items.Add(newItem);
                    }
                }
                // Outside auto connect, or in Ethernet mode, only the earlier selection is
                // restored and auto connect is turned off.
                if (ethernetConnection.Checked || !autoConnect)
                {
                    autoConnect = false; // first connect to TCP/IP
                    if (selectedPortIndex >= 0)
                    {
                        commComboBox.SelectedIndex = selectedPortIndex;
                    }
                    return;
                }

                // autoconnect
                if (selectedPortIndex >= 0)
                {
                    commComboBox.SelectedIndex = selectedPortIndex;
                }
                else if (rs232selected && selectRs232Index >= 0)
                {
                    autoConnect = false;
                    commComboBox.SelectedIndex = selectRs232Index;
                    SetMode(rs232Connection);
                }
                else if (selectUsbIndex >= 0)
                {
                    // Auto connect stays on only when RS-232 was not requested; MainDialogue_Load
                    // then connects over USB.
                    autoConnect &= !rs232selected;
                    commComboBox.SelectedIndex = selectUsbIndex;
                    SetMode(usbConnection);
                }
                else if (commComboBox.Items.Count > 0)
                {
                    // Falling back to a plain port never connects automatically.
                    autoConnect = false;
                    // last connected port
                    if (!string.IsNullOrEmpty(serialPort))
                    {
                        foreach (var item in commComboBox.Items)
                        {
                            if (item != null && item.ToString().Contains(serialPort))
                            {
                                commComboBox.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    if (commComboBox.SelectedIndex < 0)
                    {
                        commComboBox.SelectedIndex = 0;
                    }
                    SetMode(rs232Connection);
                }
                // The list is selectable only when it holds more than one port.
                commComboBox.Enabled = commComboBox.Items.Count > 1;
            }
            finally
            {
                // Lets queued events from the selection changes run while the guard is still set,
                // so their nested refreshes return at once.
                Application.DoEvents();
                refreshPorts = false;
            }
        }

        /// <summary>
        /// Builds the code-to-handler table used by ProceedCommError. Code 0 does nothing and
        /// -10000 stands for every lower code. 111, 226 and 227/228/231 offer recovery commands or
        /// notices. -621 adds the exception text, and -301, -307 and -625 disconnect before
        /// reporting. Codes not listed go to ReportUnknownError.
        /// </summary>
        private void InitializeErrorHandlers()
        {
            errorHandlers = new Dictionary<int, MiniRegisterErrorHandler>( 35 )
            {
                { 0, (o, s) => { } },

                { -10000, (o, s) => DisplayLibraryError() },

                { 111, 
                    (code, s) => DisplayResetPrinterErrorQuestion(code) },

                { 226, 
                    (o, s) => DisplayEndReceiptErrorQuestion() },

                { 227,
                    (code, s) => DisplayNotSupportedMessage(code) },

                { 228, 
                    (code, s) => DisplayNotSupportedMessage(code) },

                { 231, 
                    (code, s) => DisplayNotSupportedMessage(code) },


                { -621, DisplayErrorWithExceptionText },

                { -301,
                    ProcessConnectionAbortedError },

                { -307,
                    ProcessConnectionAbortedError },

                { -625,
                    ProcessConnectionAbortedError },
            };
        }

        /// <summary>
        /// Loads payment types from three sources, in order of preference: numbered entries with
        /// types, then named tenders, then a free description box. The result fills payTypeComboBox
        /// and cashInOutPaymentList. cashPaymentList is cleared first, so cash rounding is possible
        /// only with the first source.
        /// </summary>
        private void InitializePaymentTypes()
        {
            cashPaymentList.Clear();
            List<string> paymentEntries;

            if (TryLoadPaymentEntries(out paymentEntries))
            {
                InitializePaymentList(paymentEntries);
                cashInOutPaymentList = paymentEntries;
                return;
            }

            List<string> paymentNames;
            if (TryLoadPaymentNames(out paymentNames))
            {
                InitializePaymentList(paymentNames);
                cashInOutPaymentList = paymentNames;
                // The blank first item means no payment index in the cash in/out dialogue. It is
                // added after the combo was filled, so payTypeComboBox does not get it.
                cashInOutPaymentList.Insert(0, "");
                return;
            }

            // old firmware, only cash payment
            InitializeNamedPayments();
            // An empty list makes GetCashInOutPaymentIndex return -1 for any choice.
            cashInOutPaymentList = new List<string>();
        }


        /// <summary>
        /// Reads typed payment entries. Entry 0 is a probe, and the method goes on only if it
        /// returns 229. It then loads the count and the cash rounding, and lists entries 1..count
        /// that read without error, have a name and a set type, as "index: name". Cash entries
        /// record their list position in cashPaymentList. Returns true when at least one entry was
        /// found.
        /// </summary>
        private bool TryLoadPaymentEntries(out List<string> paymentList)
        {
            if (fiscalPrinter == null)
            {
                paymentList = null;
                return false;
            }

            LastCmd = "GetPaymentEntry(PaymentsRegistration(0))";
            int result = fiscalPrinter.GetPaymentEntry(0, out var paymentType, out var data);
            if (result != 229)
            {
                // this is not new firmware
                paymentList = null;
                return false;
            }
            var paymentCount = GetPaymentCount();
            cashPaymentList.Clear();
            // Rounding is read only on this path, which is also the only one that marks cash
            // types, so rounding never uses unread settings.
            cashRoundingSettings.Place = GetCashPaymentRoundingPlace();
            cashRoundingSettings.Type = GetCashPaymentRoundingType();

            paymentList = null;
            if (paymentCount > 0)
            {
                paymentList = new List<string>(paymentCount);
                for (var index = 1; index <= paymentCount; index++)
                {
                    LastCmd = "GetPaymentEntry(PaymentsRegistration(" + index.ToString(CultureInfo.InvariantCulture) + "))";
                    result = fiscalPrinter.GetPaymentEntry(index, out paymentType, out data);
                    if (result == 0 && !string.IsNullOrEmpty(data) && paymentType != default(PaymentType))
                    {
                        if (paymentType == PaymentType.Cash)
                        {
                            // The position recorded is the one the entry takes in the list and in
                            // payTypeComboBox, not the printer index; skipped entries make the two
                            // differ.
                            cashPaymentList.Add(paymentList.Count);
                        }
                        paymentList.Add(string.Format("{0}: {1}", index, data));
                    }
                }
            }
            // A null list and an empty list both give false.
            return paymentList?.Count > 0;
        }

        /// <summary>
        /// Reads tender names only when the printer reports the registration property as "1". Names
        /// 1..count that read without error become "index: name"; failed reads are skipped without
        /// a message.
        /// </summary>
        private bool TryLoadPaymentNames(out List<string> paymentList)
        {
            if (fiscalPrinter == null)
            {
                paymentList = null;
                return false;
            }

            LastCmd = "GetProperty(PaymentsRegistration)";
            int result = fiscalPrinter.GetProperty(EFoxProperty.PaymentsRegistration, out var data);
            if (result != 0 || data != "1")
            {
                paymentList = null;
                return false;
            }

            var paymentCount = GetPaymentCount();
            paymentList = null;
            if (paymentCount > 0)
            {
                paymentList = new List<string>(paymentCount);
                // The count is raised by one so that the strict less-than loop covers 1..count.
                paymentCount++;
                for (var index = 1; index < paymentCount; index++)
                {
                    LastCmd = "GetData(TenderName, " + index.ToString(CultureInfo.InvariantCulture) + ")";
                    result = fiscalPrinter.GetData(EFoxData.TenderName, index, out data);
                    if (result == 0)
                    {
                        paymentList.Add(string.Format("{0}: {1}", index, data));
                    }
                }
            }
            return paymentList?.Count > 0;
        }

        /// <summary>
        /// Payment count from the printer; a failure or non-numeric text gives 0.
        /// </summary>
        private int GetPaymentCount()
        {
            LastCmd = "GetProperty(NumPayments)";
            var result = fiscalPrinter.GetProperty(EFoxProperty.NumPayments, out var data);
            int count;
            return result == 0 && int.TryParse(data, 
                NumberStyles.None, CultureInfo.InvariantCulture, out count) ? count : 0;
        }

        /// <summary>
        /// Refills payTypeComboBox while keeping the user's choice. It first matches the old text,
        /// falling back to the description box text, then the old position, then the first item. It
        /// also swaps the free-text description box for the combo.
        /// </summary>
        private void InitializePaymentList(List<string> payments)
        {
            // retrieve current selected index
            var selectedIndex = payTypeComboBox.SelectedIndex;
            if (selectedIndex < 0)
            {
                selectedIndex = 0;
            }

            // retrieve current selected payment type
            var selectedItem = payTypeComboBox.Text;
            if (string.IsNullOrEmpty(selectedItem))
            {
                selectedItem = payDescTextBox.Text;
            }

            // reinitialize items
            payTypeComboBox.Items.Clear();
            foreach(var payment in payments) 
            {
                payTypeComboBox.Items.Add(payment);
            }

            // old payment types become invisible
            payDescTextBox.Visible = false;
            payTypeComboBox.Visible = true;

            // reselect old item
            if (!string.IsNullOrEmpty(selectedItem))
            {
                payTypeComboBox.SelectedItem = selectedItem;
            }
            if (payTypeComboBox.SelectedIndex < 0)
            {
                // previous was not found, select old index
                if(payTypeComboBox.Items.Count > selectedIndex)
                {
                    payTypeComboBox.SelectedIndex = selectedIndex;
                }
                else if(payTypeComboBox.Items.Count > 0)
                {
                    payTypeComboBox.SelectedIndex = 0;
                }
            }
            payDescriptionTypeLabel.Text = GetTranslation("PaymentType");
        }

        private void InitializeNamedPayments()
        {
            payDescriptionTypeLabel.Text = GetTranslation("PaymentDescription");
            payDescTextBox.Visible = true;
            payTypeComboBox.Visible = false;
        }

        /// <summary>
        /// Loads VAT entries 1..count into taxComboBox, skipping unused rates and stopping at the
        /// first failed read. The combo is locked when it holds one entry or none, and the first
        /// entry is selected when there is one.
        /// </summary>
        private void InitializeTaxComboBox()
        {
            taxComboBox.Items.Clear();
            var taxCount = GetNumVatRates();
            for (var k = 1; k <= taxCount; k++)
            {
                LastCmd = "GetVatEntry(" + k.ToString(CultureInfo.InvariantCulture) + ")";
                var result = fiscalPrinter.GetVatEntry(k, out var taxType, out var taxName);
                if (result != 0)
                {
                    ProceedCommError(result);
                    break;
                }
                if (taxType == TaxType.NotUsed)
                {
                    continue;
                }
                // The printer's VAT index k is stored in the entry, since it can differ from the
                // combo position.
                taxComboBox.Items.Add(new TaxEntry(k, taxName, taxType, translator));
            }
            specialRegulationComboBox.SelectedIndex = 0;

            taxComboBox.Enabled = taxComboBox.Items.Count > 1;
            if (taxComboBox.Items.Count > 0)
                taxComboBox.SelectedIndex = 0;
        }

        private void ItemNameTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(itemNameTextBox);
        }

        /// <summary>
        /// Loads saved settings when the file exists; without the file the defaults stay.
        /// </summary>
        private void LoadConfiguration()
        {
            var configFile = GetConfigurationFileName();
            if (File.Exists(configFile))
            {
                using (var stream = new StreamReader(configFile))
                {
                    configuration.Load(stream);
                }
            }
        }

        /// <summary>
        /// Stores the Ethernet mode and host, writing the file only when something changed.
        /// IOException while writing is ignored so that closing goes on. Then any open printer
        /// connection is closed.
        /// </summary>
        private void MainDialogue_FormClosing(object sender, FormClosingEventArgs e)
        {
            configuration.Set("EthernetMode", ethernetConnection.Checked);
            configuration.Set("HostAddress", ethernetHostEdit.Text);

            if(configuration.IsChanged)
            {
                try
                {
                    string fileName = GetConfigurationFileName();
                    var folder = Path.GetDirectoryName(fileName);
                    if (! Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    using (var stream = new StreamWriter(fileName))
                    {
                        configuration.Save(stream);
                    }
                }
                // ReSharper disable EmptyGeneralCatchClause
                catch(IOException)
                {
                }
                // ReSharper restore EmptyGeneralCatchClause
            }

            if (fiscalPrinter == null)
                return;
                
            try 
            {
                LastCmd = "CloseConnection";
                fiscalPrinter.CloseConnection();
                fiscalPrinter = null;
            }
            catch (Exception exc)
            {
                ShowErrorMessage(exc.Message);
            }
        }

        /// <summary>
        /// Translates the form, fills the adjustment and special-regulation combos and restores the
        /// settings. Without a stored host address it stops there, so no port scan and no automatic
        /// connection happen. Otherwise it scans ports with auto connect on, selects the last rate,
        /// and connects at once only if USB mode survived the scan. Auto connect is off afterwards
        /// in every case.
        /// </summary>
        private void MainDialogue_Load(object sender, EventArgs e)
        {
            TranslateWindowsForm.Translate(this, translator, "MainDialogue");
            TranslateWindowsForm.FillForm(itemGroupBox, translator, "MainDialogue");
            TranslateWindowsForm.FillForm(paymentGroupBox, translator, "MainDialogue");
            // The order of these texts sets the combo positions that are cast to
            // ApplicationPriceAdjustType and tested as odd for percentages, so it must stay in
            // step with that enum.
            TranslateWindowsForm.FillComboBox(priceAdjustType, translator, "MainDialogue", "PriceAdjustmentNone",
                "PriceAdjustDiscountInPercent", "PriceAdjustValueDiscount", "PriceAdjustSurchargeInPercent", 
                "PriceAdjustValueSurcharge");
            // The positions here are cast to SpecialRegulationType in GetTaxSettings.
            TranslateWindowsForm.FillComboBox(specialRegulationComboBox, translator,"MainDialogue", "SpecRegulationReasonNotGiven",
                "SpecRegulationReasonDelegated","SpecRegulationReasonTaxFree","SpecRegulationReasonTravelAgency",
                "SpecRegulationReasonPreOwned","SpecRegulationReasonArtistic","SpecRegulationReasonAntiqueCollectible");

            priceAdjustType.SelectedIndex = 0;
            ethernetHostEdit.Visible = false;
            ethernetHostLabel.Visible = false;

            connectToolStripMenuItem.Enabled = false;
            connectionButton.Enabled = false;

            PriceOrReferenceTextBox_TextChanged(sender, e);

            configuration = new SimpleConfiguration();
            LoadConfiguration();
            bool ethernetParam;
            if (configuration.TryGet("EthernetMode", out ethernetParam))
            {
                ethernetConnection.Checked = ethernetParam;
            }
            string hostParam;
            if (!configuration.TryGet("HostAddress", out hostParam))
            {
                return;
            }
            ethernetHostEdit.Text = hostParam;
            autoConnect = true;
            InitializeCommComboBox(false, false);
            EnableItems();
            // Selects the last rate in the list, 115200 with the designer items.
            rateComboBox.SelectedIndex = rateComboBox.Items.Count - 1;
            if (usbConnection.Checked && autoConnect)
            {
                ConnectFP();
            }
            autoConnect = false;
        }

        /// <summary>
        /// Keeps training and invoice modes exclusive by disabling the other box, disables cash
        /// in/out during training, and hides the original document reference in invoice mode. Price
        /// adjustment is possible only for a sale without a reference outside invoice mode.
        /// </summary>
        private void ModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var training = trainingModeCheckBox.Checked;
            var invoice = invoiceModeCheckBox.Checked;
            var noReferenceForSale = !invoice && string.IsNullOrEmpty(originalDocumentReferenceTextBox.Text);

            priceAdjustType.Enabled = noReferenceForSale;
            priceAdjustPercent.Enabled = noReferenceForSale;

            // in monitor mode we can select training, invoice mode, buy cash in/out
            trainingModeCheckBox.Enabled = !invoice;
            invoiceModeCheckBox.Enabled = !training;
            cashInToolStripMenuItem.Enabled = !training;
            cashOutToolStripMenuItem.Enabled = !training;

            // invoice mode - no reference for price adjustment, no Sale via menu
            originalDocumentReferenceTextBox.Visible = !invoice;
            originalDocumentReferenceTextBox.Enabled = !invoice;
            originalDocumentReferenceLabel.Visible = !invoice;

            PriceAdjustType_SelectedIndexChanged(sender, e);
            PriceOrReferenceTextBox_TextChanged(sender, e);
        }

        private void PayDescTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(payDescTextBox);
        }

        /// <summary>
        /// When the receipt is not yet in its ending state, the payment is sent first. The state
        /// refresh after the payment can move the receipt to ending, and then it is closed in the
        /// same click.
        /// </summary>
        private void PaymentButton_Click(object sender, EventArgs e)
        {
            StartCommunication();

            // start payment first
            if (fiscalPrinterState != PrinterState.FiscalReceiptEnding && !PrintRecTotal())
            {
                EndCommunication();
                return;
            }
            
            // if recipt ending, close receipt
            if (fiscalPrinterState == PrinterState.FiscalReceiptEnding)
            {
                EndFiscalReceipt();
            }

            EndCommunication();
        }

        /// <summary>
        /// Reacts to every change of the payment amount. A call from code passes
        /// expectedExactPayment as the sender and keeps it; a user edit clears it so the typed
        /// value counts. The button and label texts are then chosen: end receipt for zero in the
        /// ending state, return text for zero in negative mode, exchange text for a positive amount
        /// in negative mode, and pay text otherwise. Unparsable text disables the payment button.
        /// </summary>
        private void PaymentTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!ReferenceEquals(expectedExactPayment, sender))
            {
                // if old value, reset it to ensure, that value is computed from control value
                expectedExactPayment = null;
            }
            
            ValueSupport.FixText(paymentTextBox);

            decimal paymentValue;
            var validPayment = ValueSupport.TryGetDecimalValue(paymentTextBox.Text, out paymentValue, NumberType.AllowZero);
            paymentButton.Enabled = validPayment;
            if (! validPayment)
            {
                return;
            }

            var noPayment = paymentValue == 0;
            var printReceiptEnding = fiscalPrinterState == PrinterState.FiscalReceiptEnding;
            if (printReceiptEnding && noPayment)
            {
                SetPrintPaidReceiptPaymentText();
                DisablePaymentOptionControls();
                return;
            }

            var printReturnReceipt = negativePaymentMode;
            if (noPayment && printReturnReceipt)
            {
                SetReturnReceiptPaymentText();
                return;
            }

            EnablePaymentOptionControls();
            if (negativePaymentMode && paymentValue > 0)
            {
                SetExchangePaymentText();
            }
            else
            {
                SetPayValuePaymentText();
            }
        }

        /// <summary>
        /// Re-rounds the stored exact amount for the newly chosen type, since cash may round
        /// differently.
        /// </summary>
        private void PayTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePaymentValue(expectedExactPayment);
        }

        /// <summary>
        /// Odd positions, 1 and 3, are the percentage kinds, so the % label shows only for them.
        /// The value box is usable only for a real adjustment while adjusting is allowed.
        /// </summary>
        private void PriceAdjustType_SelectedIndexChanged(object sender, EventArgs e)
        {
            priceAdjustPercent.Visible = (priceAdjustType.SelectedIndex & 1) == 1;
            priceAdjustValue.Enabled = priceAdjustType.SelectedIndex 
                > 0
                && priceAdjustType.Enabled && priceAdjustPercent.Enabled;
        }

        private void PriceAdjustValue_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(priceAdjustValue);
        }

        /// <summary>
        /// Enables sale and refund when price, quantity and unit price are positive and the
        /// selected VAT entry matches the invoice mode. Only when the reference box raised the
        /// change does it also limit price adjustment to sales without a reference.
        /// </summary>
        private void PriceOrReferenceTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(priceTextBox);
            // if the parsing fails, assigned values are set to default
            // default values represent invalid state

            decimal itemResult;
            var priceValid = ValueSupport.TryGetDecimalValue(priceTextBox.Text, out itemResult, NumberType.Positive);
            var quantityValid = ValueSupport.TryGetDecimalValue(quantityTextBox.Text, out itemResult, NumberType.Positive);
            var unitValid = ValueSupport.TryGetDecimalValue(unitPriceTextBox.Text, out itemResult, NumberType.Positive);
            bool taxIsValid;
            if (taxComboBox.SelectedIndex >= 0)
            {
                var selectedTax = (TaxEntry)taxComboBox.SelectedItem;
                taxIsValid = invoiceModeCheckBox.Checked == selectedTax.IsInvoice;
            }
            else
            {
                taxIsValid = false;
            }
            SetItemValuesValidState(priceValid && quantityValid && unitValid && taxIsValid );

            if (!ReferenceEquals(originalDocumentReferenceTextBox, sender))
            {
                return;
            }
            // if sale belongs to previous sales, turn off price adjustment
            priceAdjustType.Enabled = string.IsNullOrEmpty(originalDocumentReferenceTextBox.Text);
            PriceAdjustType_SelectedIndexChanged(sender, e);
        }

        private void PrintDuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartCommunication();
            LastCmd = "Print Duplicate";
            var result = fiscalPrinter.SendSimpleCommand(SimpleCommand.PrintDuplicateReceipt);
            if (result != 0)
            {
                ProceedCommError(result);
            }
            EndCommunication();
        }

        /// <summary>
        /// Sends a discount or surcharge for the item just sold or refunded; nothing happens in
        /// invoice mode or without an adjustment. The kind comes from the combo position, and a
        /// percentage becomes an amount based on the item price: price 20.00 with 10 % gives 20.00
        /// * 10 / 100 = 2.00, printed as "10 %". The result is then handled and the state
        /// refreshed.
        /// </summary>
        private void PrintRecItemAdjust(ReceiptItemType saleType, ApplicationPriceAdjustType adjustType)
        {
            bool isInvoice = invoiceModeCheckBox.Checked;
            if (isInvoice)
            {
                // invoice mode
                return;
            }
            PriceAdjustmentTypes adjustmentType;
            bool usePercentValue;
            string displayValue;

            switch (adjustType)
            {
                case ApplicationPriceAdjustType.NoAdjust:
                    return; //  No output
                case ApplicationPriceAdjustType.PercDiscount:
                    adjustmentType = PriceAdjustmentTypes.Discount;
                    // The receipt text keeps the entered value and unit, while the amount actually
                    // sent is computed below.
                    displayValue = priceAdjustValue.Text + " %";
                    usePercentValue = true;
                    break;
                case ApplicationPriceAdjustType.PercSurcharge:
                    adjustmentType = PriceAdjustmentTypes.Surcharge;
                    displayValue = priceAdjustValue.Text + " %";
                    usePercentValue = true;
                    break;
                case ApplicationPriceAdjustType.ValueDiscount:
                    adjustmentType = PriceAdjustmentTypes.Discount;
                    displayValue = priceAdjustValue.Text + " EUR";
                    usePercentValue = false;
                    break;
                case ApplicationPriceAdjustType.ValueSurcharge:
                    adjustmentType = PriceAdjustmentTypes.Surcharge;
                    displayValue = priceAdjustValue.Text + " EUR";
                    usePercentValue = false;
                    break;
                default:
                    return;
            }

            PriceAdjustmentType itemAdjustType;
            switch (saleType)
            {
                case ReceiptItemType.Sale:
                    itemAdjustType = adjustmentType.Sale;
                    break;
                case ReceiptItemType.Refund:
                    itemAdjustType = adjustmentType.Refund;
                    break;
                default:
                    return;
            }

            decimal decimalValue;
            if (!ValueSupport.TryGetDecimalValue(priceAdjustValue.Text, out decimalValue, NumberType.Positive))
            {
                return;
            }
            if (usePercentValue)
            {
                decimal price;
                if (!ValueSupport.TryGetDecimalValue(priceTextBox.Text, out price, NumberType.Positive))
                {
                    return;
                }
                decimalValue = price * decimalValue / 100;
            }

            int taxIndex;
            SpecialRegulationType specialRegulation;
            GetTaxSettings(out taxIndex, out specialRegulation);

            LastCmd = string.Format("ItemAdjustNum({0}, {1}, {2}, {3}/{4}", 
                itemAdjustType, displayValue, decimalValue, taxIndex, specialRegulation);
            var result = fiscalPrinter.ItemAdjustment(itemAdjustType, displayValue,
                decimalValue, taxIndex, specialRegulation);
            ProcessErrorAndUpdateState(result);
        }

        /// <summary>
        /// Sends the payment for the current receipt with the total and the entered amount; an
        /// unreadable amount counts as 0. In negative mode a positive amount is negated and sent as
        /// change with the selected type, e.g. total -5.00 with 5.00 entered gives
        /// PaymentChange(-5.00, -5.00, index). Otherwise the payment goes with the description
        /// text, the selected type index, or no description. Returns true when the printer accepted
        /// it.
        /// </summary>
        private bool PrintRecTotal()
        {
            decimal total;
            if (!ValueSupport.TryGetDecimalValue(totalTextBox.Text, out total, NumberType.AllowNegative))
            {
                return false;
            }
            decimal payment;
            if (!ValueSupport.TryGetDecimalValue(paymentTextBox.Text, out payment, NumberType.AllowZero))
            {
                payment = 0;
            }

            int result;
            if (negativePaymentMode && payment > 0)
            {
                payment = -payment;
                LastCmd = string.Format(CultureInfo.InvariantCulture, "printRecTotalChange({0}, {1}, ", total, payment);
                if (payTypeComboBox.Visible)
                {
                    var selectedIndex = GetIndexFromPaymentIndexNameDescription(payTypeComboBox.Text);
                    LastCmd += string.Format("{0})", selectedIndex);
                    result = fiscalPrinter.PaymentChange(total, payment, selectedIndex);
                    ProcessErrorAndUpdateState(result);
                    return result == 0;
                }
            }

            LastCmd = string.Format(CultureInfo.InvariantCulture, "PaymentNum({0}, {1}, ", total, payment);
            if (payDescTextBox.Visible)
            {
                LastCmd += payDescTextBox.Text + ")";
                result = fiscalPrinter.Payment(total, payment, payDescTextBox.Text);
                ProcessErrorAndUpdateState(result);
                return result == 0;
            }
            if (payTypeComboBox.Visible)
            {
                var selectedIndex = GetIndexFromPaymentIndexNameDescription(payTypeComboBox.Text);
                LastCmd += string.Format("{0})", selectedIndex);
                result = fiscalPrinter.Payment(total, payment, selectedIndex);
                ProcessErrorAndUpdateState(result);
                return result == 0;
            }
            LastCmd += "???";
            result = fiscalPrinter.Payment(total, payment, (string)null);
            ProcessErrorAndUpdateState(result);
            return result == 0;
        }

        /// <summary>
        /// Prints an X or Z report, chosen by the sender. Training mode is ended first, and a
        /// failure there stops before the report.
        /// </summary>
        private void PrintReport_Click(object sender, EventArgs e)
        {
            SimpleCommand reportCmd;
            if (sender == printZreportToolStripMenuItem)
            {
                reportCmd = SimpleCommand.PrintZReport;
            }
            else if (sender == printXreportToolStripMenuItem)
            {
                reportCmd = SimpleCommand.PrintXReport;
            }
            else
            {
                return; 
            }

            StartCommunication();

            LastCmd = "EndTraining";
            var result = fiscalPrinter.SendSimpleCommand(SimpleCommand.EndTraining);
            if (result != 0)
            {
                ProceedCommError(result);
                EndCommunication();
                return;
            }

            LastCmd = reportCmd.ToString();
            result = fiscalPrinter.SendSimpleCommand(reportCmd);
            if (result != 0)
            {
                ProceedCommError(result);
            }
            EndCommunication();
        }

        /// <summary>
        /// Passes a printer result code and the last command text to the matching handler. Codes
        /// below -10000 are folded onto -10000, e.g. -10042 runs the library error handler, but the
        /// handler still receives the original code. Unlisted codes go to ReportUnknownError.
        /// </summary>
        private void ProceedCommError(int operationResult)
        {
            var error = Math.Max(operationResult, -10000);
            MiniRegisterErrorHandler handler;
            if(! errorHandlers.TryGetValue(error, out handler))
            {
                handler = ReportUnknownError;
            }
            handler(operationResult, LastCmd);
        }

        /// <summary>
        /// Disconnects before showing the message, so the error text comes from the static lookup
        /// and not from the dropped connection.
        /// </summary>
        private void ProcessConnectionAbortedError(int errorCode, string lastCommandText)
        {
            DisconnectToolStripMenuItem_Click(null, null);
            DisplayErrorMessage(errorCode, lastCommandText, "");
        }

        /// <summary>
        /// Reports a failed result and always refreshes the state, so the controls follow the
        /// printer after each item or payment.
        /// </summary>
        private void ProcessErrorAndUpdateState(int result)
        {
            if (result != 0)
            {
                ProceedCommError(result);
            }
            CheckFPState();
        }

        private void QuantityTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(quantityTextBox);
            UpdatePriceTextBox(sender, e);
        }

        private void RcpVoidDescTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(rcpVoidDescTextBox);
        }

        private void ReportUnknownError(int errorCode, string lastCommandText)
        {
            DisplayErrorMessage(errorCode, lastCommandText, "");
        }

        private void ResetPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartCommunication();
            ExecuteResetPrinter();
            EndCommunication();
        }

        /// <summary>
        /// Sells or refunds one item, depending on which button or menu item raised the event. The
        /// item values are parsed and the item built first; an ArgumentException while building it
        /// is shown as an overflow message. A receipt is opened when the printer is in Monitor
        /// state, then the item is sent, and on success the selected price adjustment follows. The
        /// finally block runs EndCommunication after any return.
        /// </summary>
        private void SellItem_Click(object sender, EventArgs e)
        {
            EFoxItemValues item;
            var original = originalDocumentReferenceTextBox.Visible
                ? originalDocumentReferenceTextBox.Text : "";
            var priceAdjust = priceAdjustType.Enabled;
            try
            {

                decimal itemPrice;
                var priceValid = ValueSupport.TryGetDecimalValue(priceTextBox.Text, out itemPrice, NumberType.Positive);
                decimal itemQuantity;
                // Quantity may be zero here, unlike the positive check that enables the buttons.
                var quantityValid = ValueSupport.TryGetDecimalValue(quantityTextBox.Text, out itemQuantity, NumberType.AllowZero);
                decimal unitPrice;
                if (!(ValueSupport.TryGetDecimalValue(unitPriceTextBox.Text, out unitPrice, NumberType.AllowZero) && quantityValid && priceValid))
                {
                    return;
                }

                int vatId;
                SpecialRegulationType specRegulation;
                GetTaxSettings(out vatId, out specRegulation);

                item = new EFoxItemValues(itemNameTextBox.Text, itemPrice, vatId)
                {
                    Quantity = itemQuantity,
                    SpecialRegulation = specRegulation,
                    UnitPrice = unitPrice,
                    UnitName = unitNameTextBox.Text,
                    OriginalDocumentReference = original
                };
            }
            catch (ArgumentException)
            {
                ShowErrorMessage(GetTranslation("ItemValueOverflowError"));
                return;
            }

            StartCommunication();
            try
            {
                if (fiscalPrinterState == PrinterState.Monitor)
                {
                    if (!BeginFiscalReceipt())
                    {
                        return;
                    }
                }

                ReceiptItemType type;
                // ReSharper disable PossibleNullReferenceException
                // Possible NullReferenceException on sender argument
                if (sender == saleItemButton || sender == printRecItemToolStripMenuItem)
                {
                    type = ReceiptItemType.Sale;
                }
                else if (sender == refundItemButton || sender == printRecItemRefundToolStripMenuItem)
                {
                    type = ReceiptItemType.Refund;
                }
                // ReSharper restore PossibleNullReferenceException
                else
                {
                    return;
                }

                LastCmd = string.Format("SaleItemNum({0}, {1}, {2}, {3}, {4}, {5} {6}, {7})",
                        type, itemNameTextBox.Text, item.Price, item.Quantity, item.VatId,
                        item.UnitPrice, unitNameTextBox.Text, original);
                var result = fiscalPrinter.SaleItem(type, item);
                ProcessErrorAndUpdateState(result);
                if (result != 0)
                {
                    return;
                }

                // The combo position is cast to ApplicationPriceAdjustType; position 0 means no
                // adjustment.
                if (priceAdjust && priceAdjustType.SelectedIndex > 0)
                {
                    PrintRecItemAdjust(type, (ApplicationPriceAdjustType)priceAdjustType.SelectedIndex);
                }
            }
            finally
            {
                EndCommunication();
            }
        }

        /// <summary>
        /// Sends the header and trailer bitmap numbers to the printer; the trailer is sent only
        /// after the header was accepted. Does nothing without a connection.
        /// </summary>
        private void SetBitmaps()
        {
            if (fiscalPrinter == null)
            {
                return;
            }
            var data = headerBitmapNumericUpDown.Value.ToString(CultureInfo.InvariantCulture);

            LastCmd = "SetProperty(HeaderBitmap, " + data + ")";
            var result = fiscalPrinter.SetProperty(EFoxProperty.HeaderBitmap, data);

            if (result != 0)
            {
                ProceedCommError(result);
                return;
            }

            data = trailerBitmapNumericUpDown.Value.ToString(CultureInfo.InvariantCulture);

            LastCmd = "SetProperty(TrailerBitmap, " + data + ")";
            result = fiscalPrinter.SetProperty(EFoxProperty.TrailerBitmap, data);
            if (result != 0)
            {
                ProceedCommError(result);
            }
        }

        /// <summary>
        /// Picks the mode radio for the selected port after a disconnect. It chooses USB if the
        /// last connection was USB or the description matches a USB keyword, otherwise RS-232
        /// unless Ethernet is chosen. The guard skips the work during a port refresh or when
        /// nothing is selected.
        /// </summary>
        private void SetComButtonState(bool selectUsb)
        {
            if (refreshPorts || commComboBox.SelectedItem == null)
            {
                return; // between disconnect and update mode
            }
            try
            {
                refreshPorts = true;
                if (selectUsb)
                {
                    SetMode(usbConnection);
                    return;
                }

                bool isEfoxPort;
                if (IsPortUsb(commComboBox.SelectedItem.ToString(), out isEfoxPort))
                {
                    SetMode(usbConnection);
                    return;
                }
                if (! ethernetConnection.Checked)
                {
                    SetMode(rs232Connection);
                }
            }
            finally
            {
                refreshPorts = false;
            }
        }

        /// <summary>
        /// Enables or disables all connection settings together. The null sender passed to
        /// ConnectionTypeChanged updates visibility without rescanning ports.
        /// </summary>
        private void SetConnectionModeState(bool state)
        {
            if (state)
            {
                connectionButton.Text = GetTranslation("Connect");
            }
            connectionButton.Enabled = state;
            connectToolStripMenuItem.Enabled = state;
            ethernetConnection.Enabled = state;
            ethernetHostEdit.Enabled = state;
            ethernetHostLabel.Enabled = state;
            serialPortLabel.Enabled = state;
            serialSpeedLabel.Enabled = state;
            serialLinkLabel.Enabled = state;

            rs232Connection.Enabled = state;
            usbConnection.Enabled = state;
            ConnectionTypeChanged(null, EventArgs.Empty);
        }

        private void SetExchangePaymentText()
        {
            UpdatePaymentControlDisplayedText("Negative");
        }

        /// <summary>
        /// Enables sale for valid data in Monitor or FiscalReceipt state when no reference is used.
        /// Refund also needs a well-formed reference when the reference box is shown and the tax is
        /// not a container type.
        /// </summary>
        private void SetItemValuesValidState(bool state)
        {
            // only in initial monitor state or FiscalReceipt
            var printerInMonitorState = fiscalPrinterState == PrinterState.Monitor;
            var printableState = printerInMonitorState || fiscalPrinterState == PrinterState.FiscalReceipt;
            var dataValid = printableState && state;

            // sales with reference
            bool enableSale = dataValid 
                && (string.IsNullOrEmpty(originalDocumentReferenceTextBox.Text)
                    || !originalDocumentReferenceTextBox.Visible);

            bool enableRefund;
            var selectedTax = (TaxEntry) taxComboBox.SelectedItem;
            // && binds tighter than ||, so either a container tax or a hidden reference box makes
            // refund follow the sale rule.
            if (selectedTax != null && selectedTax.IsContainer || !originalDocumentReferenceTextBox.Visible)
            {
                enableRefund = enableSale;
            }
            else
            {
                // check input reference format
                const string pattern = "^(?:" +
                                       @"(?:[1-9][0-9]{0,8})|" + // Reference to receipt
                                       @"(?:[OV]\-(?:[0-9a-fA-F]{32}|[0-9a-fA-F]{27}\-TEST))|" +
                                       @"(?:(?:[0-9a-fA-F]{8}\-){4}[0-9a-fA-F]{8})" +
                                       ")$";

                // Accepted forms are: a receipt number of 1 to 9 digits not starting with 0, such
                // as 123; O- or V- followed by 32 hex digits, or by 27 hex digits and "-TEST"; or
                // five groups of 8 hex digits joined by hyphens, 44 characters in all.
                var isValidReference = Regex.IsMatch(originalDocumentReferenceTextBox.Text, pattern);

                enableRefund = dataValid && isValidReference;
            }

            saleItemButton.Enabled = enableSale;
            refundItemButton.Enabled = enableRefund;
            printRecItemToolStripMenuItem.Enabled = enableSale;
            printRecItemRefundToolStripMenuItem.Enabled = enableRefund;
        }

        /// <summary>
        /// Locks or unlocks the payment description and amount together.
        /// </summary>
        private void SetPaymentControlEnabledState(bool enabled)
        {
            payDescTextBox.Enabled = enabled;
            paymentTextBox.Enabled = enabled;
        }

        private void SetPayValuePaymentText()
        {
            UpdatePaymentControlDisplayedText(PayReceiptControlTextSuffix);
        }

        private void SetPrintPaidReceiptPaymentText()
        {
            UpdatePaymentControlDisplayedText(EndReceiptControlTextSuffix);
        }

        /// <summary>
        /// The button takes the end-receipt key while the label keeps its plain key.
        /// </summary>
        private void SetReturnReceiptPaymentText()
        {
            paymentButton.Text = GetTranslation(paymentButton.Name + EndReceiptControlTextSuffix);

            paymentValueLabel.Text = GetTranslation(paymentValueLabel.Name + PayReceiptControlTextSuffix);
        }

        /// <summary>
        /// Error box with the translated standard caption.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            ShowErrorMessage(message, GetTranslation("ErrorCaption"));
        }

        private void ShowErrorMessage(string message, string caption)
        {
            MessageBox.Show(this, message, caption, 
                MessageBoxButtons.OK, MessageBoxIcon.Error, 
                MessageBoxDefaultButton.Button1, 0);
        }

        /// <summary>
        /// Disables the whole window and shows the wait cursor while printer commands run;
        /// EndCommunication undoes both.
        /// </summary>
        private void StartCommunication()
        {
            Enabled = false;
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Wired to both selection and enabled changes. The special-regulation choice is shown only
        /// for a tax-free entry, and item validity is then rechecked.
        /// </summary>
        private void TaxComboBox_Changed(object sender, EventArgs e)
        {
            var taxFree = taxComboBox.SelectedIndex >= 0
                               && ((TaxEntry)taxComboBox.SelectedItem).IsTaxFree;
            // speciality is available only for a tax-free entry
            specialRegulationComboBox.Enabled = taxFree;
            specialRegulationComboBox.Visible = taxFree;
            specialRegulationLabel.Enabled = taxFree;
            specialRegulationLabel.Visible = taxFree;
            PriceOrReferenceTextBox_TextChanged(sender, e);
        }

        private void TotalTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(totalTextBox);
        }

        /// <summary>
        /// Multiplies quantity by unit price, both required to be positive, e.g. 3 * 0.49 = 1.47;
        /// returns false when either does not parse.
        /// </summary>
        private bool TryCalculateTotalPrice(out decimal totalPrice)
        {
            decimal quantity;
            if (!ValueSupport.TryGetDecimalValue(quantityTextBox.Text, out quantity, NumberType.Positive))
            {
                totalPrice = default(decimal);
                return false;
            }
            decimal unitPrice;
            if (!ValueSupport.TryGetDecimalValue(unitPriceTextBox.Text, out unitPrice, NumberType.Positive))
            {
                totalPrice = default(decimal);
                return false;
            }
            totalPrice = quantity * unitPrice;
            return true;
        }

        private void UnitNameTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(unitNameTextBox);
        }

        private void UnitPriceTextBox_TextChanged(object sender, EventArgs e)
        {
            ValueSupport.FixText(unitPriceTextBox);
            UpdatePriceTextBox(sender, e);
        }

        /// <summary>
        /// Builds the translation keys from the control names plus the suffix, e.g. "paymentButton"
        /// + "Negative".
        /// </summary>
        private void UpdatePaymentControlDisplayedText(string translationSuffix)
        {
            paymentButton.Text = GetTranslation(paymentButton.Name + translationSuffix);
            paymentValueLabel.Text = GetTranslation(paymentValueLabel.Name + translationSuffix);
        }

        /// <summary>
        /// Writes the computed total into priceTextBox as "0.00" in the current culture, which
        /// raises the price box's own change handler. When the text is already equal no event
        /// fires, so the validity check runs directly unless the price box itself is the sender.
        /// </summary>
        private void UpdatePriceTextBox(object sender, EventArgs e)
        {
            decimal totalPrice;
            if (!TryCalculateTotalPrice(out totalPrice))
            {
                // if default values, then control is not valid
                SetItemValuesValidState(false);
                return;
            }
            var resultText = string.Format(CultureInfo.CurrentCulture, "{0:0.00}", totalPrice);
            if (!string.Equals(priceTextBox.Text, resultText, StringComparison.Ordinal))
            {
                // set value and call price TextBox_TextChanged
                priceTextBox.Text = resultText;
            }
            else
            {
                if (ReferenceEquals(sender, priceTextBox))
                {
                    return;
                }
                PriceOrReferenceTextBox_TextChanged(sender, e);
            }
        }

        /// <summary>
        /// Voids the open receipt with the entered reason. After a successful void the state is
        /// re-read, and a receipt left in its ending state is closed.
        /// </summary>
        private void VoidReceipt_Click(object sender, EventArgs e)
        {
            StartCommunication();

            LastCmd = "VoidReceipt(" + rcpVoidDescTextBox.Text + ")";
            var result = fiscalPrinter.VoidReceipt(rcpVoidDescTextBox.Text);
            if (result != 0)
            {
                ProceedCommError(result);
                EndCommunication();
                return;
            }
            CheckFPState();
            if (fiscalPrinterState == PrinterState.FiscalReceiptEnding)
            {
                EndFiscalReceipt();
            }
            EndCommunication();
        }

        /// <summary>
        /// Cash rounding settings read from the printer; UpdatePaymentValue applies them to cash
        /// types.
        /// </summary>
        private struct PaymentRounding
        {
            public int Place { get; set; }

            public RoundingType Type { get; set; }
        }

        /// <summary>
        /// Signature of the entries in the error table: the result code and the last command text.
        /// </summary>
        public delegate void MiniRegisterErrorHandler(int operationResult, string lastCommandText);
    }
}
