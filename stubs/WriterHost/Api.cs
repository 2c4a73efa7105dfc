// Stand-in for the blog editor's plug-in API: only what the plug-in uses.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsLive.Writer.Api
{
    public class WriterPluginAttribute : Attribute
    {
        /// <summary>
        /// The id and name are discarded here, whereas the editor's attribute keeps them as
        /// properties.
        /// </summary>
        public WriterPluginAttribute(string id, string name)
        {
        }

        public string ImagePath { get; set; }
        public string PublisherUrl { get; set; }
        public string Description { get; set; }
    }

    public class InsertableContentSourceAttribute : Attribute
    {
        public InsertableContentSourceAttribute(string menuText)
        {
            MenuText = menuText;
        }

        public string MenuText { get; }
    }

    public abstract class ContentSource
    {
        public OptionsStore Options { get; } = new OptionsStore();

        public abstract DialogResult CreateContent(IWin32Window dialogOwner, ref string newContent);
    }

    public class OptionsStore
    {
        /// <summary>
        /// Options live only in memory for the life of this object, unlike the editor, which
        /// persists plug-in options between sessions.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private T Get<T>(string name, T defaultValue)
        {
            object value;
            return values.TryGetValue(name, out value) ? (T)value : defaultValue;
        }

        public string GetString(string name, string defaultValue) { return Get(name, defaultValue); }
        public int GetInt(string name, int defaultValue) { return Get(name, defaultValue); }
        public float GetFloat(string name, float defaultValue) { return Get(name, defaultValue); }
        public bool GetBoolean(string name, bool defaultValue) { return Get(name, defaultValue); }
        public void SetString(string name, string value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetBoolean(string name, bool value) { values[name] = value; }
    }
}
