// Stand-in for the PowerBuilder .NET runtime: the controls that part 007's proxies are named after
// (proxy name without "Proxy"; CheckBoxPB for CheckBox). They are plain Windows Forms controls: 007
// casts them to Control, Form, MainMenu or MenuItem, or reads by reflection ThreeState, Checked and
// CheckState (check box) and Checked (radio button), which the Windows Forms bases hold.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	/// <summary>Check box (proxy CheckBoxPB).</summary>
	public class CheckBox : System.Windows.Forms.CheckBox { }

	/// <summary>Radio button (proxy RadioButtonProxy).</summary>
	public class RadioButton : System.Windows.Forms.RadioButton { }

	/// <summary>Rich-text edit (proxy RichEditControlProxy).</summary>
	public class RichEditControl : RichTextBox { }

	/// <summary>Horizontal progress bar (proxy HProgressBarProxy).</summary>
	public class HProgressBar : ProgressBar { }

	/// <summary>Vertical progress bar (proxy VProgressBarProxy).</summary>
	public class VProgressBar : ProgressBar { }

	/// <summary>Picture (proxy PictureBoxProxy of part 007).</summary>
	public class PictureBox : System.Windows.Forms.PictureBox { }

	/// <summary>Window (proxy PbFormProxy).</summary>
	public class PbForm : Form { }

	/// <summary>Owner-drawn menu bar (proxy WinOwnerdrawMainMenuProxy; PbFormProxy compares this type name).</summary>
	public class WinOwnerdrawMainMenu : MainMenu { }

	/// <summary>Item of an owner-drawn menu (proxy WinOwnerdrawMenuItemProxy).</summary>
	public class WinOwnerdrawMenuItem : MenuItem
	{
		public WinOwnerdrawMenuItem(string text) : base(text) { }
	}
}
