/*
 * Form where the user enters a description, a positive amount and, when a payment list is
 * supplied, a payment type for a cash movement. The caller reads AmountText, MessageLines and
 * SelectedPayment after the confirm button closes the form with DialogResult.OK. On load, captions
 * come from a module named after the receipt type, and text-box contents come from the shared
 * CashInOutDialogue module.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Synovex.Support;
using Telbetec.eKasaEFoxMiniRegister.Support;
using Telbetec.FiscalPrinterComm;


namespace Telbetec.eKasaEFoxMiniRegister {
  internal sealed class CashInOutDialogue : Form {
    private readonly List<string> cashInOutPaymentList;
    private readonly string dialogueType;
    private readonly TranslationSupport translator;
    private System.ComponentModel.IContainer components = null;
    private Label descriptionLabel;
    private TextBox messageTextBox;
    private TextBox amountTextBox;
    private Label valueLabel;
    private Button confirmCashInOutOperationButton;
    private TableLayoutPanel cashTableLayoutPanel;
    private ComboBox payTypeComboBox;

    public CashInOutDialogue(TranslationSupport translator, FiscalReceiptType type, List<string> cashInOutPaymentList) {
      InitializeComponent();
      Icon = Telbetec.eKasaEFoxMiniRegister.Properties.Resources.efoxIcon;
      this.translator = translator;
      dialogueType = type.ToString();
      this.cashInOutPaymentList = cashInOutPaymentList;
    }

    public string AmountText {
      get { return amountTextBox.Text; }
    }

    public string[] MessageLines {
      get { return messageTextBox.Lines; }
    }

    /// <summary>
    /// Returns -1 when no payment list was given. Otherwise it returns the index into
    /// cashInOutPaymentList, since items are added in list order.
    /// </summary>
    public int SelectedPayment {
      get {
        if (!payTypeComboBox.Enabled) {
          return -1;
        }
        return payTypeComboBox.SelectedIndex;
      }
    }

    /// <summary>
    /// Confirm is enabled only when the amount parses as a positive decimal and, while the payment
    /// box is active, a payment is selected. The initial "0,00" is set before this handler is
    /// attached, so the button starts disabled until the amount is edited.
    /// </summary>
    private void AmountTextBox_TextChanged(object sender, EventArgs e) {
      var validAmount = ValueSupport.TryGetDecimalValue(amountTextBox.Text, out decimal amount, NumberType.Positive);
      var paymentState = !payTypeComboBox.Enabled || payTypeComboBox.SelectedIndex >= 0;
      confirmCashInOutOperationButton.Enabled = validAmount & paymentState;
    }

    private void CashInOutDialogue_Load(object sender, EventArgs e) {
      TranslateWindowsForm.Translate(this, translator, "CashInOutDialogue." + dialogueType, "DialogueCaption");
      TranslateWindowsForm.FillForm(this, translator, "CashInOutDialogue");

      // A non-empty list replaces the designer items and preselects the first one. Otherwise the
      // box is disabled and SelectedPayment reports -1.
      if (cashInOutPaymentList?.Count > 0) {
        payTypeComboBox.Items.Clear();
        payTypeComboBox.Enabled = true;
        foreach (var payType in cashInOutPaymentList) {
          payTypeComboBox.Items.Add(payType);
        }
        payTypeComboBox.SelectedIndex = 0;
      }
      else {
        payTypeComboBox.Enabled = false;
      }
    }

    private void MessageTextBox_TextChanged(object sender, EventArgs e) {
      ValueSupport.FixText(messageTextBox);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      descriptionLabel = new System.Windows.Forms.Label();
      messageTextBox = new System.Windows.Forms.TextBox();
      amountTextBox = new System.Windows.Forms.TextBox();
      valueLabel = new System.Windows.Forms.Label();
      confirmCashInOutOperationButton = new System.Windows.Forms.Button();
      cashTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      payTypeComboBox = new System.Windows.Forms.ComboBox();
      cashTableLayoutPanel.SuspendLayout();
      SuspendLayout();
      // 
      // descriptionLabel
      // 
      descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      descriptionLabel.AutoSize = true;
      descriptionLabel.Location = new System.Drawing.Point(3, 6);
      descriptionLabel.Name = "descriptionLabel";
      descriptionLabel.Size = new System.Drawing.Size(70, 13);
      descriptionLabel.TabIndex = 0;
      descriptionLabel.Text = "popis vkladu:";
      // 
      // messageTextBox
      // 
      cashTableLayoutPanel.SetColumnSpan(messageTextBox, 3);
      messageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      messageTextBox.Location = new System.Drawing.Point(3, 22);
      messageTextBox.Multiline = true;
      messageTextBox.Name = "messageTextBox";
      messageTextBox.Size = new System.Drawing.Size(396, 113);
      messageTextBox.TabIndex = 1;
      messageTextBox.TextChanged += new System.EventHandler(MessageTextBox_TextChanged);
      // 
      // amountTextBox
      // 
      amountTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      amountTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      amountTextBox.Location = new System.Drawing.Point(3, 162);
      amountTextBox.Name = "amountTextBox";
      amountTextBox.Size = new System.Drawing.Size(185, 29);
      amountTextBox.TabIndex = 3;
      amountTextBox.Text = "0,00";
      amountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      amountTextBox.TextChanged += new System.EventHandler(AmountTextBox_TextChanged);
      // 
      // valueLabel
      // 
      valueLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      valueLabel.AutoSize = true;
      valueLabel.Location = new System.Drawing.Point(3, 144);
      valueLabel.Name = "valueLabel";
      valueLabel.Size = new System.Drawing.Size(35, 13);
      valueLabel.TabIndex = 2;
      valueLabel.Text = "suma:";
      // 
      // confirmCashInOutOperationButton
      // 
      confirmCashInOutOperationButton.Anchor = System.Windows.Forms.AnchorStyles.None;
      confirmCashInOutOperationButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      confirmCashInOutOperationButton.Enabled = false;
      confirmCashInOutOperationButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
      confirmCashInOutOperationButton.Location = new System.Drawing.Point(234, 169);
      confirmCashInOutOperationButton.Name = "confirmCashInOutOperationButton";
      cashTableLayoutPanel.SetRowSpan(confirmCashInOutOperationButton, 2);
      confirmCashInOutOperationButton.Size = new System.Drawing.Size(145, 58);
      confirmCashInOutOperationButton.TabIndex = 5;
      confirmCashInOutOperationButton.Text = "Vklad";
      confirmCashInOutOperationButton.UseVisualStyleBackColor = true;
      // 
      // cashTableLayoutPanel
      // 
      cashTableLayoutPanel.ColumnCount = 3;
      cashTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      cashTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      cashTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      cashTableLayoutPanel.Controls.Add(confirmCashInOutOperationButton, 2, 3);
      cashTableLayoutPanel.Controls.Add(messageTextBox, 0, 1);
      cashTableLayoutPanel.Controls.Add(descriptionLabel, 0, 0);
      cashTableLayoutPanel.Controls.Add(payTypeComboBox, 0, 4);
      cashTableLayoutPanel.Controls.Add(amountTextBox, 0, 3);
      cashTableLayoutPanel.Controls.Add(valueLabel, 0, 2);
      cashTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      cashTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      cashTableLayoutPanel.Name = "cashTableLayoutPanel";
      cashTableLayoutPanel.RowCount = 5;
      cashTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
      cashTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      cashTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
      cashTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
      cashTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
      cashTableLayoutPanel.Size = new System.Drawing.Size(402, 239);
      cashTableLayoutPanel.TabIndex = 0;
      // 
      // payTypeComboBox
      // 
      payTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      payTypeComboBox.BackColor = System.Drawing.SystemColors.Window;
      payTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      payTypeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
      payTypeComboBox.FormattingEnabled = true;
      payTypeComboBox.Items.AddRange(new object[] { "no change in price", "perc. discount", "value discount", "perc. surcharge", "value surcharge" });
      payTypeComboBox.Location = new System.Drawing.Point(3, 200);
      payTypeComboBox.Name = "payTypeComboBox";
      payTypeComboBox.Size = new System.Drawing.Size(185, 32);
      payTypeComboBox.TabIndex = 4;
      // 
      // CashInOutDialogue
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(402, 239);
      Controls.Add(cashTableLayoutPanel);
      Name = "CashInOutDialogue";
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "CashInOutDialogue";
      Load += new System.EventHandler(CashInOutDialogue_Load);
      cashTableLayoutPanel.ResumeLayout(false);
      cashTableLayoutPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
