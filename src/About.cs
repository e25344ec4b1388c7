/// <summary>
/// A fixed-size About dialog with an icon, read-only centred text and an OK button; the
/// application's product version is appended to the text when it loads.
/// </summary>
public class About : System.Windows.Forms.Form {
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.TextBox AboutBox;
    private System.Windows.Forms.Button button1;
    private System.ComponentModel.IContainer components;
    public About() {
        InitializeComponent();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// button1 is both AcceptButton and CancelButton with DialogResult.Cancel, so Enter, Escape and
    /// the button all close the dialog with Cancel.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
        pictureBox1 = new System.Windows.Forms.PictureBox();
        AboutBox = new System.Windows.Forms.TextBox();
        button1 = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        this.SuspendLayout();
        pictureBox1.Image = DPRSInterface.Properties.Resources.favicon1;
        pictureBox1.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox1.InitialImage");
        pictureBox1.Location = new System.Drawing.Point(13, 13);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new System.Drawing.Size(32, 32);
        pictureBox1.TabIndex = 0;
        pictureBox1.TabStop = false;
        AboutBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        AboutBox.Location = new System.Drawing.Point(13, 13);
        AboutBox.Multiline = true;
        AboutBox.Name = "AboutBox";
        AboutBox.ReadOnly = true;
        AboutBox.Size = new System.Drawing.Size(267, 163);
        AboutBox.TabIndex = 1;
        AboutBox.TabStop = false;
        AboutBox.Text = "D-PRS Interface\r\n\r\nPowered by javAPRSSrvr\r\n\r\nJane Roe N0CALL\r\njane@mail.example\r\n\r\nCopyright 2008";
        AboutBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        button1.Location = new System.Drawing.Point(109, 182);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(75, 23);
        button1.TabIndex = 2;
        button1.Text = "OK";
        button1.UseVisualStyleBackColor = true;
        this.AcceptButton = button1;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = button1;
        this.ClientSize = new System.Drawing.Size(292, 212);
        this.Controls.Add(button1);
        this.Controls.Add(pictureBox1);
        this.Controls.Add(AboutBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "About";
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "About";
        Load += new System.EventHandler(About_Load);
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    private void About_Load(object sender, System.EventArgs e) {
        AboutBox.AppendText("\r\nVersion: ");
        AboutBox.AppendText(System.Windows.Forms.Application.ProductVersion);
    }
}
