// Stand-in for the Jot state-tracking library (not served by NuGet): applies stored property
// values to an object and stores them again when a named event of the object fires. Values are
// kept per identity in an XML file of the tracker's folder, written with their type converters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;

namespace Jot
{
    public enum NamingScheme { TypeNameAndKey, KeyOnly }

    public class StateTracker
    {
        public StateTracker(string folder) { Folder = folder; }

        /// <summary>Where the stored values are kept.</summary>
        public string Folder { get; }

        public TrackingConfiguration Configure(object target) { return new TrackingConfiguration(this, target); }
    }

    public class TrackingConfiguration
    {
        private readonly StateTracker tracker;
        private readonly object target;
        private readonly List<PropertyInfo> properties = new List<PropertyInfo>();
        private string key;

        internal TrackingConfiguration(StateTracker tracker, object target)
        {
            this.tracker = tracker;
            this.target = target;
            key = target.GetType().Name;
        }

        private string FilePath { get { return Path.Combine(tracker.Folder, key + ".xml"); } }

        public TrackingConfiguration IdentifyAs(string identity, NamingScheme scheme)
        {
            key = scheme == NamingScheme.KeyOnly ? identity : target.GetType().Name + "_" + identity;
            return this;
        }

        /// <summary>Tracks the properties the expressions name.</summary>
        public TrackingConfiguration AddProperties<T>(params Expression<Func<T, object>>[] selectors)
        {
            foreach (Expression<Func<T, object>> selector in selectors)
            {
                Expression body = selector.Body is UnaryExpression ? ((UnaryExpression)selector.Body).Operand : selector.Body;
                properties.Add((PropertyInfo)((MemberExpression)body).Member);
            }
            return this;
        }

        /// <summary>Stores the values whenever the named event fires; an event the object lacks adds no trigger.</summary>
        public TrackingConfiguration RegisterPersistTrigger(string eventName)
        {
            EventInfo ev = target.GetType().GetEvent(eventName);
            if (ev != null)
                ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, this, typeof(TrackingConfiguration).GetMethod(nameof(OnTrigger), BindingFlags.NonPublic | BindingFlags.Instance)));
            return this;
        }

        private void OnTrigger(object sender, EventArgs e) { Persist(); }

        /// <summary>Writes the tracked values of the object to its file.</summary>
        public void Persist()
        {
            XElement root = File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("State");
            foreach (PropertyInfo p in properties)
            {
                root.Elements("Value").Where(v => (string)v.Attribute("name") == p.Name).Remove();
                root.Add(new XElement("Value", new XAttribute("name", p.Name),
                    TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(target))));
            }
            Directory.CreateDirectory(tracker.Folder);
            root.Save(FilePath);
        }

        /// <summary>Sets the tracked properties from the stored values; a value that doesn't convert is left out.</summary>
        public TrackingConfiguration Apply()
        {
            if (!File.Exists(FilePath)) return this;
            XElement root = XElement.Load(FilePath);
            foreach (PropertyInfo p in properties)
            {
                XElement stored = root.Elements("Value").FirstOrDefault(v => (string)v.Attribute("name") == p.Name);
                if (stored == null) continue;
                try
                {
                    p.SetValue(target, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(stored.Value));
                }
                catch (Exception)
                {
                }
            }
            return this;
        }
    }
}
