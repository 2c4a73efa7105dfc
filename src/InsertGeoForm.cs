/*
 * A modal dialog that edits the settings for one geo microformat insertion: coordinates, a zoom
 * level, the wrapping tag, whether and how to show the coordinates, and whether to save them as
 * defaults. The caller fills the public fields, calls SetData to copy them into the controls, then
 * shows the form. Only the OK button's Click handler copies the controls back into the fields, so
 * after Cancel or Escape the fields keep their earlier values.
 */
using System;
using System.Windows.Forms;

namespace GeoMicroformat
{
    public class InsertGeoForm : Form
    {
        public double latitude, longitude;
        public string zoomSetting, htmlTagType, sepText, preText, postText;
        public bool displayText, makeDefaults;

        /// <summary>
        /// Setting Value outside -90 to 90 throws ArgumentOutOfRangeException, so SetData needs a
        /// latitude in range; with seven decimals, 47.5 shows as 47.5000000.
        /// </summary>
        internal NumericUpDown latitudeBox = new NumericUpDown { DecimalPlaces = 7, Minimum = -90, Maximum = 90 };
        internal NumericUpDown longitudeBox = new NumericUpDown { DecimalPlaces = 7, Minimum = -180, Maximum = 180 };
        internal NumericUpDown zoomBox = new NumericUpDown();
        /// <summary>
        /// The default drop-down style lets the user type any tag, which is why OK reads Text
        /// instead of the selected item.
        /// </summary>
        internal ComboBox tagBox = new ComboBox { Items = { "div", "span" } };
        internal CheckBox displayBox = new CheckBox { Text = "Display the coordinates", AutoSize = true };
        internal TextBox preBox = new TextBox(), sepBox = new TextBox(), postBox = new TextBox();
        internal CheckBox defaultsBox = new CheckBox { Text = "Make these the defaults", AutoSize = true };
        /// <summary>
        /// Each AddRow call adds a label and then a control, which fills one two-column row; the OK
        /// and Cancel buttons then share the last row.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };

        public InsertGeoForm()
        {
            Text = "Insert Geo Microformat";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += delegate
            {
                latitude = (double)latitudeBox.Value;
                longitude = (double)longitudeBox.Value;
                zoomSetting = ((int)zoomBox.Value).ToString();
                htmlTagType = tagBox.Text;
                displayText = displayBox.Checked;
                preText = preBox.Text;
                sepText = sepBox.Text;
                postText = postBox.Text;
                makeDefaults = defaultsBox.Checked;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            AddRow("Latitude", latitudeBox);
            AddRow("Longitude", longitudeBox);
            AddRow("Zoom", zoomBox);
            AddRow("Tag", tagBox);
            // The empty label keeps the check box in the second column.
            AddRow("", displayBox);
            AddRow("Text before", preBox);
            AddRow("Text between", sepBox);
            AddRow("Text after", postBox);
            AddRow("", defaultsBox);
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AutoSize = true;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void AddRow(string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true });
            table.Controls.Add(control);
        }

        public void SetData()
        {
            latitudeBox.Value = Convert.ToDecimal(latitude);
            longitudeBox.Value = Convert.ToDecimal(longitude);
            // Convert.ToDecimal parses zoomSetting with the current culture, gives 0 for null and
            // throws on non-numeric text; makeDefaults is not copied in, so the defaults box keeps
            // its own state.
            zoomBox.Value = Convert.ToDecimal(zoomSetting);
            tagBox.Text = htmlTagType;
            displayBox.Checked = displayText;
            preBox.Text = preText;
            sepBox.Text = sepText;
            postBox.Text = postText;
        }
    }
}
