/*
 * Adds a Writer content source that inserts a geo microformat. CreateContent fills an
 * InsertGeoForm dialog from saved plugin options and shows it. If the user confirms, it can save
 * the dialog values back as new defaults. It then wraps the latitude and longitude in a
 * GeoLocation and, only when both are present, builds the HTML fragment returned through
 * newContent.
 */
using System;
using System.Globalization;
using System.Text;
using WindowsLive.Writer.Api;
using System.Windows.Forms;

namespace GeoMicroformat
{
    [WriterPlugin("50423120-7B33-45c7-ACA6-4EB3722602C4", "Geo Microformat",
        ImagePath = "Images.earth_location.png",
        PublisherUrl = "http://www.plugin-publisher.example",
        Description = "Embed a Geo Microformat in your blog posts.")]
    [InsertableContentSource("Geo Microformat")]
    public class GeoMicroformatPlugin : ContentSource
    {
        public GeoMicroformatPlugin()
        {
        }

        /// <summary>
        /// Returns the dialog's result in every case. newContent is assigned only when the result
        /// is OK and the location is valid; otherwise the caller's string is left as it was.
        /// </summary>
        public override System.Windows.Forms.DialogResult CreateContent(System.Windows.Forms.IWin32Window dialogOwner, ref string newContent)
        {
            using (InsertGeoForm dialog = new InsertGeoForm())
            {
                // Populate the dialog with the inital values
                dialog.latitude = Convert.ToDouble(this.Options.GetFloat("lat", 0));
                dialog.longitude = Convert.ToDouble(this.Options.GetFloat("lon", 0));
                // Zoom is stored as an int but the dialog takes it as text, for example 1 becomes
                // "1".
                dialog.zoomSetting = this.Options.GetInt("zoom", 1).ToString();
                dialog.htmlTagType = this.Options.GetString("htmlTagType", "div");
                dialog.sepText = this.Options.GetString("sepText",string.Empty);
                dialog.preText = this.Options.GetString("preText",string.Empty);
                dialog.postText = this.Options.GetString("postText",string.Empty);
                dialog.displayText = this.Options.GetBoolean("displayText", false);

                // Called once all eight dialog values are assigned and before the dialog is shown.
                dialog.SetData();

                DialogResult dialogResult = dialog.ShowDialog(dialogOwner);
                if (dialogResult == DialogResult.OK)
                {
                    // Defaults are saved before the validity check, so they are kept even when no
                    // markup is produced.
                    if (dialog.makeDefaults == true)
                    {
                        this.Options.SetString("htmlTagType", dialog.htmlTagType);
                        this.Options.SetBoolean("displayText", dialog.displayText);
                        this.Options.SetString("preText", dialog.preText);
                        this.Options.SetString("sepText", dialog.sepText);
                        this.Options.SetString("postText", dialog.postText);
                        // Narrowing to float keeps about seven significant digits, so 12.3456789
                        // is stored as roughly 12.34568.
                        this.Options.SetFloat("lat", Convert.ToSingle(dialog.latitude));
                        this.Options.SetFloat("lon", Convert.ToSingle(dialog.longitude));
                        // Convert.ToInt32 throws FormatException if the zoom text is not a whole
                        // number.
                        this.Options.SetInt("zoom", Convert.ToInt32(dialog.zoomSetting));
                    }

                    GeoLocation loc = new GeoLocation(dialog.latitude, dialog.longitude);
                    // IsValid is false when either coordinate is null, and then nothing is
                    // inserted.
                    if (loc.IsValid)
                    {
                        StringBuilder sb = new StringBuilder();
                        // htmlTagType is inserted unescaped as the element name.
                        sb.Append("<" + dialog.htmlTagType + " class=\"geo\">");
                        // With displayText off, the pre, separator and post texts are left out and
                        // each abbr is self-closed, giving for example <div class="geo"><abbr
                        // class="latitude" value="10.5"/><abbr class="longitude"
                        // value="-3"/></div>.
                        if (dialog.displayText)
                            sb.Append(dialog.preText);
                        sb.Append("<abbr class=\"latitude\" value=\"");
                        // The invariant culture makes the value attribute always use a dot, for
                        // example 48.85 rather than 48,85 under a comma-decimal culture.
                        sb.Append(loc.Latitude.Value.ToString(CultureInfo.InvariantCulture));
                        sb.Append("\"");
                        if (dialog.displayText)
                        {
                            sb.Append(">");
                            // The visible text uses the current culture, so it can differ from the
                            // value attribute.
                            sb.Append(loc.Latitude.ToString());
                            sb.Append("</abbr>");
                            sb.Append(dialog.sepText);
                        }
                        else
                            sb.Append("/>");
                        sb.Append("<abbr class=\"longitude\" value=\"");
                        sb.Append(loc.Longitude.Value.ToString(CultureInfo.InvariantCulture));
                        sb.Append("\"");
                        if (dialog.displayText)
                        {
                            sb.Append(">");
                            sb.Append(loc.Longitude.ToString());
                            sb.Append("</abbr>");
                            sb.Append(dialog.postText);
                        }
                        else
                            sb.Append("/>");
                        sb.Append("</" + dialog.htmlTagType + ">");
                        newContent = sb.ToString();
                    }
                }
                return dialogResult;
            }
        }
    }

    /// <summary>
    /// Holds a latitude and longitude pair in which either value may be null.
    /// </summary>
    public class GeoLocation
    {
        public GeoLocation(double? latitude, double? longitude)
        {
            lat = latitude;
            lon = longitude;
        }

        private double? lat = null;
        public double? Latitude
        {
            get { return lat; }
            set { lat = value; }
        }

        private double? lon = null;
        public double? Longitude
        {
            get { return lon; }
            set { lon = value; }
        }

        /// <summary>
        /// True only when both coordinates are set. Ranges are not checked, so 200 and -999 still
        /// count as valid.
        /// </summary>
        public bool IsValid
        {
            get { return (this.lat != null) && (this.lon != null); }
        }
    }


}
