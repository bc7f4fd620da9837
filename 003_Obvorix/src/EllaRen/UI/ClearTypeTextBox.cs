using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// The TextBox of the ClearType controls. With NoOverrides it keeps the font it has when the flag
    /// is set: later font changes, such as the localizer's shared font, are ignored.
    /// </summary>
    public class ClearTypeTextBox : TextBox
    {
        public bool NoOverrides { get; set; }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                if (!NoOverrides)
                {
                    base.Font = value;
                }
            }
        }
    }
}
