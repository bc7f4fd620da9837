/*
 * Shows DefaultValue as a grey placeholder whenever the box is empty and unfocused, and hides it
 * while the user edits. OnCreateControl records the starting back colour, text colour and
 * PasswordChar, then shows the placeholder. SetText switches to the placeholder look, and focus
 * changes swap the text and background. OnTextChanged brings the saved look back once real text
 * appears.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EllaRen.UI
{
    public class DefaultValueTextBox : TextBox
    {
        private string _DefaultValue;
        public string DefaultValue
        {
            get { return (_DefaultValue); }
            set
            {
                string oldDefaultValue = _DefaultValue;
                
                _DefaultValue = value;
                // Only empty text or the old placeholder is replaced, so user text survives; e.g.
                // old "Name" still showing, new value "Nom" shows "Nom".
                if (String.IsNullOrEmpty(this.Text) || this.Text == oldDefaultValue)
                {
                    SetText(_DefaultValue);
                }
            }
        }

        public Color FocusColor { get; set; }


        private Color _BackgroundColor { get; set; }
        private Color _TextColor { get; set; }
        private char _PasswordChar { get; set; }
        private bool _PlaceholderShown;

        public DefaultValueTextBox()
            : base()
        {
            FocusColor = Color.LightGray;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Any text equal to the placeholder is cleared on focus, including the same string
            // typed by the user.
            if (this.Text.Equals(DefaultValue))
            {
                SetText("");
            }
            this.BackColor = FocusColor;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (String.IsNullOrEmpty(this.Text))
            {
                SetText(DefaultValue);
            }
            this.BackColor = _BackgroundColor;

            base.OnLostFocus(e);
        }

        protected override void OnCreateControl()
        {
            // The colour at creation is what OnLostFocus restores after FocusColor.
            _BackgroundColor = this.BackColor;
            // While the placeholder shows, ForeColor and PasswordChar hold placeholder values, so
            // they are not captured again.
            if (!_PlaceholderShown)
            {
                _PasswordChar = PasswordChar;
                _TextColor = this.ForeColor;
            }

            SetText(DefaultValue);

            base.OnCreateControl();
        }

        private void SetText(string TextToSet)
        {
            this.Text = TextToSet;
            if (!string.IsNullOrEmpty(this.Text) && this.Text == DefaultValue)
            {
                if (!_PlaceholderShown)
                {
                    _PasswordChar = PasswordChar;
                    _TextColor = this.ForeColor;
                    _PlaceholderShown = true;
                }
                // new char() is '\0', which turns masking off so the placeholder is readable.
                this.PasswordChar = new char();
                this.ForeColor = Color.FromArgb(168, 168, 168);
            }
            // An empty text restores the original mask and colour; other text is handled in
            // OnTextChanged.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.PasswordChar = _PasswordChar;
                this.ForeColor = _TextColor;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Any text other than the placeholder brings back the original mask and colour.
            if (_PlaceholderShown && this.Text != DefaultValue)
            {
                _PlaceholderShown = false;
                this.PasswordChar = _PasswordChar;
                this.ForeColor = _TextColor;
            }
            base.OnTextChanged(e);
        }
    }
}
