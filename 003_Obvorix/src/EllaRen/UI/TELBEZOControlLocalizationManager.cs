using System;
using Obvorix.Common;
using Obvorix.Common.Windows;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Obvorix.Data;
using System.Linq;
using Obvorix.BusinessLogic;
using Obvorix.UI.Controls;
using System.Text;


namespace EllaRen.UI
{
    /// <summary>
    /// Localization manager that fills control text from comma-separated keys stored in each
    /// control's Tag, and swaps default fonts for a font loaded from embedded resource bytes.
    /// </summary>
    public class TELBEZOControlLocalizationManager : LocalizationManager
    {
        private List<Font> MyFonts { get; set; }
        /// <summary>
        /// Static, so the embedded font is shared by every instance; the first constructor call adds
        /// the font data to it.
        /// </summary>
        private static PrivateFontCollection MyInternalFonts { get; set; }

        public TELBEZOControlLocalizationManager()
            : base()
        {
            MyFonts = new List<Font>();
            if (MyInternalFonts != null)
                return;

            byte[] fontData = Obvorix.UI.Controls.Properties.Resources.segoeuisl;
            // The font bytes stay pinned: GDI+ reads the font from this address for as long as the
            // collection lives, so the handle is never freed.
            System.Runtime.InteropServices.GCHandle fontPointer = System.Runtime.InteropServices.GCHandle.Alloc(fontData,
                System.Runtime.InteropServices.GCHandleType.Pinned);
            AddMemoryFonts(fontPointer.AddrOfPinnedObject(), fontData.Length);
        }

        private static void AddMemoryFonts(IntPtr Memory, int Length)
        {
            if (MyInternalFonts == null)
                MyInternalFonts = new PrivateFontCollection();
            MyInternalFonts.AddMemoryFont(Memory, Length);
        }

        /// <summary>
        /// Returns a cached Font when style, name and size match, otherwise creates and caches one.
        /// Because GetFontNameOverride here always returns a non-empty name, the fontName argument
        /// is replaced every time.
        /// </summary>
        public override Font GetFont(string fontName, FontStyle style, float size)
        {
            string overridenFontName = GetFontNameOverride(fontName);

            if (!String.IsNullOrEmpty(overridenFontName))
                fontName = overridenFontName;

            //If no fonts were specified we go with the default
            if (string.IsNullOrEmpty(fontName))
                fontName = WindowsControlUtilities.GetLocalizationFriendFontFamily().Name;

            // A size of 0 means "use the default size", which is in pixels; any explicit size is
            // in points.
            GraphicsUnit units = GraphicsUnit.Point;
            //If no font size was specified we go with the default size
            if (size == 0)
            {
                size = WindowsControlUtilities.GetLocalizationFriendlyFontSize();
                units = GraphicsUnit.Pixel;
            }

            //Check to see if we already have such a font... if it already exists we dont create a new one every time
            //just return the one that exists
            foreach (Font existingFont in MyFonts)
            {
                // Units are not compared, so a cached pixel font and a point font with the same
                // numeric size are treated as equal.
                if (existingFont.Style == style && existingFont.Name == fontName && existingFont.Size == size)
                    return existingFont;
            }

            Font currentFont = null;
            FontFamily currentFontFamily = null;
            //We need to check and see if the requesed Font Family is within the pre-loaded set of custom fonts
            if (MyInternalFonts != null)
                currentFontFamily = MyInternalFonts.Families.Where(o => o.Name == (fontName)).FirstOrDefault();
            //See what we were able to find, if the custom font was found then create the font with that family, if not then
            //use the "custom font family" or default font
            if (currentFontFamily != null)
                currentFont = new Font(currentFontFamily, size, style, units);
            else
                currentFont = new Font(new FontFamily(fontName), size, style, units);

            // keep this font in our list so that next time it is used we just return 
            // this one rather then creating a new one everytime
            MyFonts.Add(currentFont);

            return currentFont;
        }

        /// <summary>
        /// True when a cached font has this name (case-insensitive) or the embedded collection
        /// holds the family (exact match).
        /// </summary>
        public override Boolean IsFontCreated(string fontName)
        {
            if (MyFonts != null)
            {
                foreach (Font currentFont in MyFonts)
                {
                    if (currentFont.Name.EqualsIgnoreCase(fontName))
                        return true;
                }
            }

            if (MyInternalFonts != null)
            {
                if (MyInternalFonts.Families.Where(o => o.Name == fontName).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        public override string GetDefaultFontName()
        {
            string defaultFont = WindowsControlUtilities.GetLocalizationFriendFontFamily().Name;
            string overridenFontName = GetFontNameOverride(defaultFont);
            return String.IsNullOrEmpty(overridenFontName) ? defaultFont : overridenFontName;
        }


        /// <summary>
        /// Static method that can be called to localize all  controls
        /// on a form or only the particular control add it to a paret control
        /// </summary>
        public static OperationResult ControlLocalize(Control ControlToLocalize)
        {
            // A fresh manager is created on every call, so each call starts with an empty font
            // cache.
            TELBEZOControlLocalizationManager localizer = null;
            if (localizer == null)
                localizer = new TELBEZOControlLocalizationManager();
            return localizer.LocalizeControl(ControlToLocalize);
        }

        /// <summary>
        /// Static method that can be called to localize
        /// on a form or on the particular control
        /// </summary>
        public static void ControlsLocalize(Control ControlToLocalize, bool Recursive)
        {
            TELBEZOControlLocalizationManager localizer = null;
            if (localizer == null)
                localizer = new TELBEZOControlLocalizationManager();
            localizer.LocalizeControl(ControlToLocalize);
        }

        /// <summary>
        /// Method localizes the control 
        /// </summary>
        public OperationResult LocalizeControl(Control controlToLocalize)
        {
            LocalizeControls(controlToLocalize, true);

            //So if the LocalizeControls didnt fail, and we are done, we want to check to see if the control we are localizing,
            //has a callback method for post localization, if so invoke it. 
            OperationResult localizeResult = OperationResult.CreateSuccessResult(true);
            if (OperationResult.IsResultNullOrFailed(localizeResult))
                return localizeResult;

            // Any public parameterless method named OnLocalizationsApplied on the control's type
            // is invoked by reflection after the whole tree is done.
            System.Reflection.MethodInfo Method = controlToLocalize.GetType().GetMethod("OnLocalizationsApplied");
            if (Method != null)
                Method.Invoke(controlToLocalize, new object[] { });

            return localizeResult;
        }

        protected override string GetFontNameOverride(string requestedName)
        {
            // Always returns a name regardless of the request, which makes every font-override
            // check below true.
            return "Segoe UI Semilight";
        }

        /// <summary>
        /// traverses the tree of controls for the particular control
        /// </summary>
        protected void LocalizeControls(Control controlToLocalize, bool recursive)
        {
            if (controlToLocalize.Tag != null)
            {
                // A Tag starting with "@dnt_loc" opts the control out: the marker is stripped and
                // the text is left alone. A second pass would then treat the remaining Tag as
                // keys.
                if (controlToLocalize.Tag.ToString().StartsWith("@dnt_loc"))
                {
                    controlToLocalize.Tag = controlToLocalize.Tag.ToString().Replace("@dnt_loc", "");
                }
                else if (!string.IsNullOrEmpty(controlToLocalize.Tag.ToString()))
                {
                    // Each key's value is concatenated with no separator, e.g. Tag "a,b" gives
                    // value(a)+value(b). Spaces around commas stay part of the key.
                    string[] lscKeys = controlToLocalize.Tag.ToString().Split(',');
                    StringBuilder text = new StringBuilder();
                    foreach (string lscKey in lscKeys)
                    {
                        // Settings are initialized lazily on the first key that needs them.
                        if (!TELBEZOApplicationSettings.Instance.IsInitialized)
                            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(ReflectionUtilities.GetCurrentExecutingDirectory(), true);

                        if (TELBEZOApplicationSettings.Instance.IsInitialized && TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager != null)
                        {
                            string localizedValue = LocalizationManager.localStrings[lscKey];
                            
                            // An empty value is kept only if the key exists; an unknown key falls
                            // back to the key text itself.
                            text.Append(!String.IsNullOrEmpty(localizedValue) ? localizedValue : LocalizationManager.localStrings.KeyExists(lscKey) ? localizedValue : lscKey);
                        }
                        else
                        {
                            text.Append(lscKey);
                        }
                    }

                    // DefaultValueTextBox must be tested before TextBox because it derives from
                    // it; bridator text becomes the placeholder, not Text.
                    if (controlToLocalize is DefaultValueTextBox)
                    {
                        DefaultValueTextBox textBox = controlToLocalize as DefaultValueTextBox;
                        if (textBox != null)
                        {
                            textBox.DefaultValue = text.ToString();
                            textBox.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is TextBox)
                    {
                        TextBox textBox = controlToLocalize as TextBox;
                        if (textBox != null)
                        {
                            // ClearTypeTextBox keeps bridator own Text and only gets the accessible
                            // name.
                            if (!(textBox is ClearTypeTextBox))
                            {
                                textBox.Text = text.ToString();
                            }
                            textBox.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is RichTextBox)
                    {
                        RichTextBox textBox = controlToLocalize as RichTextBox;
                        if (textBox != null)
                        {
                            textBox.Text = text.ToString();
                            textBox.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is Label)
                    {
                        Label label = controlToLocalize as Label;
                        if (label != null)
                        {
                            label.Text = text.ToString();
                            label.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is LinkLabel)
                    {
                        LinkLabel linkLabel = controlToLocalize as LinkLabel;
                        if (linkLabel != null)
                        {
                            linkLabel.Text = text.ToString();
                            linkLabel.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is Button)
                    {
                        Button button = controlToLocalize as Button;
                        if (button != null)
                        {
                            button.Text = text.ToString();
                            button.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is TabPage)
                    {
                        TabPage tabPage = (controlToLocalize as TabPage);
                        if (tabPage != null)
                        {
                            tabPage.Text = text.ToString();
                            tabPage.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is CheckBox)
                    {
                        CheckBox checkBox = (controlToLocalize as CheckBox);
                        if (checkBox != null)
                        {
                            checkBox.Text = text.ToString();
                            checkBox.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is GroupBox)
                    {
                        GroupBox groupbox = (controlToLocalize as GroupBox);
                        if (groupbox != null)
                        {
                            groupbox.Text = text.ToString();
                            groupbox.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is RadioButton)
                    {
                        RadioButton radiobutton = (controlToLocalize as RadioButton);
                        if (radiobutton != null)
                        {
                            radiobutton.Text = text.ToString();
                            radiobutton.AccessibleName = text.ToString();
                        }
                    }
                    else if (controlToLocalize is Form)
                    {
                        Form form = (controlToLocalize as Form);
                        if (form != null)
                        {
                            form.Text = text.ToString();
                            form.AccessibleName = text.ToString();
                        }
                    }
                }
            }


            if (controlToLocalize is TextBox || controlToLocalize is Label || controlToLocalize is LinkLabel || controlToLocalize is Button
                || controlToLocalize is TabPage || controlToLocalize is CheckBox || controlToLocalize is GroupBox || controlToLocalize is RadioButton
                || controlToLocalize is DropDownLabel || controlToLocalize is RichTextBox)
            {
                // Given the override above, this condition is always true, so every listed control
                // gets the shared font.
                if (!string.IsNullOrEmpty(GetFontNameOverride(controlToLocalize.Font.Name)) || (controlToLocalize.Font.Name == "Microsoft Sans Serif" && controlToLocalize.Font.Size == 8.25))
                {
                    FontStyle fontStyle = (controlToLocalize.Font.Bold ? FontStyle.Bold : 0);
                    if (controlToLocalize.Font.Italic)
                        fontStyle |= FontStyle.Italic;
                    if (controlToLocalize.Font.Underline)
                        fontStyle |= FontStyle.Underline;

                    // A size of 8.25 (the WinForms default) maps to 0, so the default pixel size
                    // is used; other sizes are kept in points.
                    controlToLocalize.Font = GetFont(null, fontStyle, (controlToLocalize.Font.Size == 8.25 ? 0 : controlToLocalize.Font.Size));

                    System.Reflection.PropertyInfo useCompatibleTextRenderingProperty = controlToLocalize.GetType().GetProperty("UseCompatibleTextRendering");
                    // Set by reflection because not every listed control type exposes
                    // UseCompatibleTextRendering.
                    if (useCompatibleTextRenderingProperty != null)
                        useCompatibleTextRenderingProperty.SetValue(controlToLocalize, true, null);
                }
            }

            if (recursive && controlToLocalize.Controls != null)
            {
                foreach (Control child in controlToLocalize.Controls)
                {
                    LocalizeControls(child, recursive);
                    // Tab pages are visited again through TabPages, so they may be localized
                    // twice; the "@dnt_loc" marker is already stripped by then.
                    if (child is TabControl)
                    {
                        foreach (TabPage tp in (child as TabControl).TabPages)
                        {
                            LocalizeControls(tp, recursive);
                        }
                    }
                }
            }
        }
    }
}
