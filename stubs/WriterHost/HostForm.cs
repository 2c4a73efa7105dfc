// Stand-in for the blog editor: loads the plug-ins named on its command line, shows an insert
// button for each content source and appends what it inserts to the post's HTML.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WindowsLive.Writer.Api;

namespace WindowsLive.Writer.Host
{
    /// <summary>
    /// Inserted content is appended at the end of the post here, while the editor inserts it at the
    /// cursor.
    /// </summary>
    public class HostForm : Form
    {
        private readonly TextBox post = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public HostForm(string[] pluginPaths)
        {
            Text = "Writer host";
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (string path in pluginPaths)
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    WriterPluginAttribute plugin = type.GetCustomAttribute<WriterPluginAttribute>();
                    InsertableContentSourceAttribute insertable = type.GetCustomAttribute<InsertableContentSourceAttribute>();
                    if (plugin == null || insertable == null)
                        continue;
                    ContentSource source = (ContentSource)Activator.CreateInstance(type);
                    Button button = new Button { Text = insertable.MenuText, AutoSize = true, TextImageRelation = TextImageRelation.ImageBeforeText };
                    button.Image = Image.FromStream(type.Assembly.GetManifestResourceStream(type, plugin.ImagePath));
                    button.Click += delegate
                    {
                        string content = string.Empty;
                        if (source.CreateContent(this, ref content) == DialogResult.OK)
                            post.AppendText(content);
                    };
                    buttons.Controls.Add(button);
                }
            Controls.Add(post);
            Controls.Add(buttons);
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new HostForm(args));
        }
    }
}
