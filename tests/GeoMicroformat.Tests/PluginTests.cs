/*
 * xUnit tests that drive the plug-in's modal dialog: each test starts a WinForms timer and then
 * calls CreateContent, and the tick, raised by the dialog's message loop, finds the open
 * InsertGeoForm and edits or closes it. Options go through the stub's in-memory store on the
 * test's plug-in instance, so values set or saved earlier in a test are the ones the dialog loads.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GeoMicroformat;
using WindowsLive.Writer.Api;
using Xunit;

public class PluginTests
{
    private readonly GeoMicroformatPlugin plugin = new GeoMicroformatPlugin();

    private DialogResult Insert(ref string content, Action<InsertGeoForm> drive)
    {
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            // Stopping first makes the drive run only once, even if it takes longer than the
            // interval.
            timer.Stop();
            // Single throws unless exactly one such dialog is open.
            drive(Application.OpenForms.OfType<InsertGeoForm>().Single());
        };
        timer.Start();
        return plugin.CreateContent(null, ref content);
    }

    /// <summary>
    /// Under de-DE the visible numbers use a decimal comma (47,5) while the value attributes stay
    /// 47.5; without display text the abbr elements are empty and the before, between and after
    /// texts are dropped.
    /// </summary>
    [Theory]
    [InlineData("de-DE", true, "<span class=\"geo\">(<abbr class=\"latitude\" value=\"47.5\">47,5</abbr>,<abbr class=\"longitude\" value=\"-122.25\">-122,25</abbr>)</span>")]
    [InlineData("en-US", false, "<span class=\"geo\"><abbr class=\"latitude\" value=\"47.5\"/><abbr class=\"longitude\" value=\"-122.25\"/></span>")]
    public void OkInsertsMarkupFromSavedOptions(string culture, bool displayText, string expected)
    {
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        plugin.Options.SetFloat("lat", 47.5f);
        plugin.Options.SetFloat("lon", -122.25f);
        plugin.Options.SetString("htmlTagType", "span");
        plugin.Options.SetBoolean("displayText", displayText);
        plugin.Options.SetString("preText", "(");
        plugin.Options.SetString("sepText", ",");
        plugin.Options.SetString("postText", ")");
        string content = null;
        Assert.Equal(DialogResult.OK, Insert(ref content, dialog => dialog.AcceptButton.PerformClick()));
        Assert.Equal(expected, content);
    }

    [Fact]
    public void CancelLeavesContent()
    {
        string content = "before";
        Assert.Equal(DialogResult.Cancel, Insert(ref content, dialog => dialog.CancelButton.PerformClick()));
        Assert.Equal("before", content);
    }

    [Fact]
    public void DefaultsAreSavedAndShownNextTime()
    {
        string content = null;
        Insert(ref content, dialog =>
        {
            dialog.latitudeBox.Value = 10.25m;
            dialog.zoomBox.Value = 7;
            dialog.defaultsBox.Checked = true;
            dialog.AcceptButton.PerformClick();
        });
        // The stub's GetInt casts the stored object, so this passes only if zoom was saved as an
        // int.
        Assert.Equal(7, plugin.Options.GetInt("zoom", 0));
        decimal latitude = 0;
        // The same plug-in instance is reused, so this dialog should start from the latitude saved
        // as a default.
        Insert(ref content, dialog =>
        {
            latitude = dialog.latitudeBox.Value;
            dialog.CancelButton.PerformClick();
        });
        Assert.Equal(10.25m, latitude);
    }

    [Fact]
    public void ImagePathFindsEmbeddedImage()
    {
        Type type = typeof(GeoMicroformatPlugin);
        // The resource name is the type's namespace plus ImagePath, and the call gives null when
        // no such resource is embedded.
        Assert.NotNull(type.Assembly.GetManifestResourceStream(type, type.GetCustomAttribute<WriterPluginAttribute>().ImagePath));
    }
}
