using System;
using System.Globalization;
using System.Windows.Forms;

public partial class Config
{
	// Fills the dialog from @params, the reverse of save().
	private void Config_Load(object sender, EventArgs e)
	{
		// save() stores "CALL-ID", or "CALL" when there is no D-STAR ID.
		string tempStr = Param("IGateCall");
		int i = tempStr.IndexOf('-');
		CallsignBox.Text = i < 0 ? tempStr : tempStr.Substring(0, i);
		IDBox.Text = i < 0 ? "" : tempStr.Substring(i + 1);
		// A saved port that is not plugged in now is kept in the list, so OK does not lose it.
		tempStr = Param("SerialPortName");
		if (tempStr.Length > 0 && PortBox.FindStringExact(tempStr) < 0)
		{
			PortBox.Items.Add(tempStr);
		}
		PortBox.SelectedIndex = tempStr.Length > 0 ? PortBox.FindStringExact(tempStr) : (PortBox.Items.Count > 0 ? 0 : -1);
		// "9600,8,1,n" shows as "9600".
		SpeedBox.Text = Param("WinSerialSettings").Split(',')[0];
		xonxoffcb.Checked = Param("WinSerialFlowCtrl").Equals("xonxoff");
		LatBox.Text = ToMask(Param("IGateLat"), 3);
		LonBox.Text = ToMask(Param("IGateLon"), 4);
		CommentBox.Text = Param("IGatePositCmt");
		// Checking the box raises ClientID_CheckedChanged, which disables Lat, Lon and Comment.
		ClientID.Checked = Param("IGatePositInterval").Equals("0");
		AutoStartCB.Checked = java.lang.Boolean.valueOf(Param("AutoStart")).booleanValue();
		ServerBox.Text = Param("upstreamHubs");
		FilterBox.Text = Param("FilterString");
		// Mono's masked box gives its prompt characters in Text, which parseInt would refuse; a
		// space prompt trims away.
		ValidationBox.PromptChar = ' ';
		ValidationBox.Text = Param("Validation");
		// Run even when the text did not change, so Server and Login Command follow the code.
		ValidationBox_TextChanged(ValidationBox, EventArgs.Empty);
	}
	private string Param(string key)
	{
		string tempStr = @params.getProperty(key);
		return tempStr == null ? "" : tempStr.Trim();
	}
	// The Lat and Lon masks ("##0.099999", "###0.099999") take their integer part right-aligned in
	// intDigits places, so "40.5" must be given as " 40.5". A value that does not parse shows empty.
	private static string ToMask(string value, int intDigits)
	{
		double d;
		if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
		{
			return "";
		}
		string tempStr = d.ToString("0.######", CultureInfo.CurrentCulture);
		int i = tempStr.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		return tempStr.PadLeft(tempStr.Length + intDigits - (i < 0 ? tempStr.Length : i));
	}
}
