/*
 * Styles a passed-in web Button in place as active or inactive, setting colors, a 1-point solid
 * border, caption and Enabled, then returns that same instance so the call can be assigned or
 * chained.
 */
using System.Web.UI.WebControls;
using System.Drawing;


namespace ClassComponents
{
     /// <summary>
    /// Summary description for Button Properties
    /// </summary>  
    public class ButtonProp
    {
        public static Button CreateTelvevexButtonEnabled (Button button, string text)
        {
            button.ForeColor = System.Drawing.Color.FromArgb(114, 114, 114);
            button.BackColor = System.Drawing.Color.FromArgb(255, 204, 102);
            button.BorderWidth = Unit.Point(1);
            button.BorderStyle = BorderStyle.Solid;
            button.Text = text;
            button.Enabled = true;
            return button;
        }


        /// <summary>
        /// Foreground, border and text handling match the enabled variant, so calling either method
        /// on one button toggles only its background and Enabled state.
        /// </summary>
        public static Button CreateTelvevexButtonDisabled(Button button, string text)
        {
            button.ForeColor = System.Drawing.Color.FromArgb(114, 114, 114);
            button.BackColor = Color.Gray;
            button.BorderWidth = Unit.Point(1);
            button.BorderStyle = BorderStyle.Solid;
            button.Text = text;
            button.Enabled = false;
            return button;
        }
    }
}
