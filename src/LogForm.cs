/*
 * Shows the text held in errlog in a read-only, scrollable, non-wrapping text box. The caller must
 * set errlog before the form loads, because the Load handler copies it into the box only once. One
 * Close button serves as both the accept and the cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LogForm : Form
{
  public string errlog;
  private TextBox LogTextBox;
  private Button CloseBtn;
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  public LogForm()
  {
    //
    // Required for Windows Form Designer support
    //
    InitializeComponent();
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
    if( disposing )
    {
      if (components != null) 
      {
	components.Dispose();
      }
    }
    base.Dispose( disposing );
  }

  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogForm));
    this.LogTextBox = new System.Windows.Forms.TextBox();
    this.CloseBtn = new System.Windows.Forms.Button();
    this.SuspendLayout();
    // 
    // LogTextBox
    // 
    this.LogTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
      | AnchorStyles.Left) 
      | AnchorStyles.Right));
    this.LogTextBox.Location = new System.Drawing.Point(13, 13);
    this.LogTextBox.Multiline = true;
    this.LogTextBox.Name = "LogTextBox";
    this.LogTextBox.ReadOnly = true;
    this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
    this.LogTextBox.Size = new System.Drawing.Size(292, 254);
    this.LogTextBox.TabIndex = 0;
    this.LogTextBox.TabStop = false;
    this.LogTextBox.WordWrap = false;
    // 
    // CloseBtn
    // 
    this.CloseBtn.Anchor = AnchorStyles.Bottom;
    this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.CloseBtn.Location = new System.Drawing.Point(121, 274);
    this.CloseBtn.Name = "CloseBtn";
    this.CloseBtn.Size = new System.Drawing.Size(75, 23);
    this.CloseBtn.TabIndex = 1;
    this.CloseBtn.Text = "Close";
    this.CloseBtn.UseVisualStyleBackColor = true;
    // 
    // LogForm
    // 
    this.AcceptButton = this.CloseBtn;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.CloseBtn;
    this.ClientSize = new System.Drawing.Size(317, 304);
    this.Controls.Add(this.CloseBtn);
    this.Controls.Add(this.LogTextBox);
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.MinimizeBox = false;
    this.Name = "LogForm";
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "Error Log";
    this.Load += new System.EventHandler(this.LogForm_Load);
    this.ResumeLayout(false);
    this.PerformLayout();

  }
  #endregion

  /// <summary>
  /// Later changes to errlog do not reach the box while the form is open.
  /// </summary>
  private void LogForm_Load(object sender, EventArgs e)
  {
    LogTextBox.Text = errlog;
  }
}
