// Stand-in for Infragistics.WebUI.Util.Serialization (Serializer, ISupportPresetSerialization)
// and XmlRead/XmlWrite of the never-shipped Infragistics.WebUI.Shared assembly. One generic,
// reflection-based mapping between objects and XML serves every caller:
//
// Loading (LoadFromXml, LoadPreset, XmlRead.LoadLayout):
//  - Names are compared without their prefix ("igtbl:StateChange" is "StateChange"); prefixes need
//    no xmlns declaration. The root element stands for the target object itself.
//  - An attribute sets the target's member of that name (case-insensitive): a property with any
//    setter, public or not; for a property without a setter, the field of the same name, "_name"
//    or its auto-property backing field. The text is converted with the member type's
//    TypeConverter in the invariant culture (enums by name); object-typed members get the text.
//  - A child element named after a member: a simple member (string, primitive, enum, or a value
//    type convertible from text) takes the element's text; any other member is loaded from the
//    element recursively (created with its parameterless constructor, public or not, if null).
//  - Any other child element N is an item: an object of the type that an `Add(T)` method takes,
//    where T's name is N or ends with N (e.g. <Column> for Add(UltraGridColumn)), is created,
//    loaded from the element and added, in document order. The Add method is searched breadth
//    first: on the target, on the values of its properties/fields whose type has such an Add
//    (the property getter runs, a null field gets a new instance), then the same below each field
//    (public or not) whose type is declared in the target's own assembly, three levels deep.
//    E.g. a grid posting `<igtbl:UltraWebGrid><igtbl:StateChange Type=".." Level=".." Value=".."/>`
//    fills grid.lo.StateChanges when `lo` is a field of the grid and its layout has a property
//    StateChanges whose type has Add(StateChange) and StateChange a parameterless constructor.
//  - Elements and attributes that match nothing are ignored. reset=true first calls the target's
//    parameterless Reset() when it has one.
// Saving (SavePreset, XmlWrite.SaveLayout) writes what a page designer would persist: the element
// is named after the object's type; simple writable properties whose value should be serialized
// (not default, ShouldSerializeX) become attributes; Style-typed, Content-visibility or
// inner-property objects become child elements named after the property; a collection becomes an
// element holding one element per item, named after the item's type. Hidden properties are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.UI;
using System.Xml;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>An object whose presets can be saved and loaded; FilterDocument (or null) names the members a preset holds.</summary>
	public interface ISupportPresetSerialization
	{
		XmlDocument FilterDocument { get; }
	}

	public sealed class Serializer
	{
		private Serializer() { }

		public static void LoadFromXml(object target, string xml, bool reset)
		{
			using (XmlTextReader reader = Reader(new StringReader(xml)))
				Load(target, reader, reset, null);
		}

		public static void LoadPreset(ISupportPresetSerialization target, string filePath, bool reset)
		{
			using (StreamReader text = new StreamReader(filePath))
				LoadPreset(target, text, reset);
		}

		public static void LoadPreset(ISupportPresetSerialization target, Stream stream, bool reset)
		{
			LoadPreset(target, new StreamReader(stream), reset);
		}

		public static void LoadPreset(ISupportPresetSerialization target, TextReader reader, bool reset)
		{
			Node root = Parse(Reader(reader));
			if (root.Name == "Preset" && root.Children.Count > 0)
				root = root.Children[0];
			if (reset)
				CallReset(target);
			Apply(root, target, new Filter(target.FilterDocument), target.GetType().Assembly);
		}

		public static void SavePreset(ISupportPresetSerialization target, string filePath, string name, string desc, PresetType presetType)
		{
			using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
				SavePreset(target, writer, name, desc, presetType);
		}

		public static void SavePreset(ISupportPresetSerialization target, Stream stream, string name, string desc, PresetType presetType)
		{
			StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
			SavePreset(target, writer, name, desc, presetType);
			writer.Flush();
		}

		public static void SavePreset(ISupportPresetSerialization target, TextWriter textWriter, string name, string desc, PresetType presetType)
		{
			XmlTextWriter w = new XmlTextWriter(textWriter);
			w.Formatting = Formatting.Indented;
			w.WriteStartElement("Preset");
			w.WriteAttributeString("Name", name ?? string.Empty);
			w.WriteAttributeString("Description", desc ?? string.Empty);
			w.WriteAttributeString("Type", presetType.ToString());
			Filter f = new Filter(target.FilterDocument);
			f.Preset = presetType;
			Write(w, target.GetType().Name, target, f, 0, new ArrayList());
			w.WriteEndElement();
			w.Flush();
		}

		internal static void Load(object target, XmlReader reader, bool reset, Filter filter)
		{
			Node root = Parse(reader);
			if (root == null)
				return;
			if (reset)
				CallReset(target);
			Apply(root, target, filter ?? new Filter(null), target.GetType().Assembly);
		}

		private static XmlTextReader Reader(TextReader text)
		{
			XmlTextReader r = new XmlTextReader(text);
			r.Namespaces = false;
			r.XmlResolver = null;
			r.DtdProcessing = DtdProcessing.Ignore;
			return r;
		}

		private static void CallReset(object target)
		{
			MethodInfo m = target.GetType().GetMethod("Reset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(target, null);
		}

		#region Reading

		internal sealed class Node
		{
			public string Name;
			public string Text = string.Empty;
			public List<KeyValuePair<string, string>> Attributes = new List<KeyValuePair<string, string>>();
			public List<Node> Children = new List<Node>();
		}

		private static string Local(string name)
		{
			int i = name.LastIndexOf(':');
			return i < 0 ? name : name.Substring(i + 1);
		}

		private static Node Parse(XmlReader r)
		{
			Node root = null;
			Stack<Node> open = new Stack<Node>();
			while (r.Read())
			{
				switch (r.NodeType)
				{
					case XmlNodeType.Element:
						Node n = new Node();
						n.Name = Local(r.Name);
						bool empty = r.IsEmptyElement;
						if (r.MoveToFirstAttribute())
						{
							do
							{
								if (r.Name != "xmlns" && !r.Name.StartsWith("xmlns:"))
									n.Attributes.Add(new KeyValuePair<string, string>(Local(r.Name), r.Value));
							} while (r.MoveToNextAttribute());
							r.MoveToElement();
						}
						if (open.Count > 0)
							open.Peek().Children.Add(n);
						else if (root == null)
							root = n;
						if (!empty)
							open.Push(n);
						break;
					case XmlNodeType.EndElement:
						open.Pop();
						if (open.Count == 0)
							return root;
						break;
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
					case XmlNodeType.SignificantWhitespace:
						if (open.Count > 0)
							open.Peek().Text += r.Value;
						break;
				}
			}
			return root;
		}

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static void Apply(Node node, object obj, Filter filter, Assembly home)
		{
			foreach (KeyValuePair<string, string> a in node.Attributes)
			{
				if (!filter.Loads(a.Key))
					continue;
				MemberInfo m = FindMember(obj.GetType(), a.Key);
				if (m != null && IsSimple(MemberType(m)))
					SetValue(obj, m, FromText(MemberType(m), a.Value));
			}
			foreach (Node child in node.Children)
			{
				if (!filter.Loads(child.Name))
					continue;
				MemberInfo m = FindMember(obj.GetType(), child.Name);
				if (m != null)
				{
					Type t = MemberType(m);
					if (IsSimple(t))
					{
						SetValue(obj, m, FromText(t, child.Text));
						continue;
					}
					object value = GetValue(obj, m);
					if (value == null)
					{
						value = Create(t);
						if (value == null)
							continue;
						SetValue(obj, m, value);
					}
					Apply(child, value, filter.Inner, home);
					continue;
				}
				object owner;
				MethodInfo add = FindAdder(obj, child.Name, home, out owner);
				if (add == null)
					continue;
				object item = Create(add.GetParameters()[0].ParameterType);
				if (item == null)
					continue;
				Apply(child, item, filter.Inner, home);
				add.Invoke(owner, new object[] { item });
			}
		}

		private static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (PropertyInfo p in t.GetProperties(Members))
					if (p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
						return p;
				foreach (FieldInfo f in t.GetFields(Members))
					if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
						return f;
			}
			return null;
		}

		private static Type MemberType(MemberInfo m)
		{
			PropertyInfo p = m as PropertyInfo;
			return p != null ? p.PropertyType : ((FieldInfo)m).FieldType;
		}

		private static object GetValue(object obj, MemberInfo m)
		{
			PropertyInfo p = m as PropertyInfo;
			if (p != null)
				return p.GetGetMethod(true) != null ? p.GetValue(obj, null) : null;
			return ((FieldInfo)m).GetValue(obj);
		}

		private static void SetValue(object obj, MemberInfo m, object value)
		{
			PropertyInfo p = m as PropertyInfo;
			if (p == null)
			{
				((FieldInfo)m).SetValue(obj, value);
				return;
			}
			if (p.GetSetMethod(true) != null)
			{
				p.SetValue(obj, value, null);
				return;
			}
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					if ((string.Equals(f.Name, p.Name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(f.Name, "_" + p.Name, StringComparison.OrdinalIgnoreCase)
						|| f.Name == "<" + p.Name + ">k__BackingField")
						&& f.FieldType.IsAssignableFrom(p.PropertyType))
					{
						f.SetValue(obj, value);
						return;
					}
		}

		private static bool IsSimple(Type t)
		{
			if (t == typeof(string) || t == typeof(object) || t.IsPrimitive || t.IsEnum || t == typeof(decimal) || t == typeof(DateTime))
				return true;
			return t.IsValueType && TypeDescriptor.GetConverter(t).CanConvertFrom(typeof(string));
		}

		private static object FromText(Type t, string text)
		{
			if (t == typeof(string) || t == typeof(object))
				return text;
			if (t.IsEnum)
				return Enum.Parse(t, text, true);
			return TypeDescriptor.GetConverter(t).ConvertFromString(null, CultureInfo.InvariantCulture, text);
		}

		private static object Create(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				return null;
			}
		}

		private static MethodInfo AddMethod(Type t, string itemName)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (m.Name != "Add")
					continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && ps[0].ParameterType != typeof(object) && ps[0].ParameterType.Name.EndsWith(itemName, StringComparison.Ordinal))
					return m;
			}
			return null;
		}

		private static MethodInfo FindAdder(object root, string itemName, Assembly home, out object owner)
		{
			Queue<KeyValuePair<object, int>> queue = new Queue<KeyValuePair<object, int>>();
			ArrayList seen = new ArrayList();
			queue.Enqueue(new KeyValuePair<object, int>(root, 0));
			while (queue.Count > 0)
			{
				KeyValuePair<object, int> next = queue.Dequeue();
				object o = next.Key;
				if (seen.Contains(o))
					continue;
				seen.Add(o);
				MethodInfo add = AddMethod(o.GetType(), itemName);
				if (add != null)
				{
					owner = o;
					return add;
				}
				for (Type t = o.GetType(); t != null; t = t.BaseType)
				{
					foreach (PropertyInfo p in t.GetProperties(Members))
					{
						if (p.GetIndexParameters().Length > 0 || p.GetGetMethod(true) == null || (add = AddMethod(p.PropertyType, itemName)) == null)
							continue;
						owner = p.GetValue(o, null);
						if (owner != null)
							return add;
					}
					foreach (FieldInfo f in t.GetFields(Members))
					{
						if ((add = AddMethod(f.FieldType, itemName)) == null)
							continue;
						owner = f.GetValue(o);
						if (owner == null && (owner = Create(f.FieldType)) != null)
							f.SetValue(o, owner);
						if (owner != null)
							return add;
					}
				}
				if (next.Value >= 3)
					continue;
				for (Type t = o.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Members))
					{
						if (f.FieldType.Assembly != home || f.FieldType.IsValueType)
							continue;
						object v = f.GetValue(o);
						if (v != null)
							queue.Enqueue(new KeyValuePair<object, int>(v, next.Value + 1));
					}
			}
			owner = null;
			return null;
		}

		#endregion

		#region Writing

		internal static void Write(XmlWriter w, string element, object obj, Filter filter, int depth, ArrayList path)
		{
			w.WriteStartElement(element);
			if (depth < 8 && !path.Contains(obj))
			{
				path.Add(obj);
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
				List<PropertyDescriptor> inner = new List<PropertyDescriptor>();
				foreach (PropertyDescriptor pd in props)
				{
					if (pd.SerializationVisibility == DesignerSerializationVisibility.Hidden || !filter.Saves(pd))
						continue;
					if (IsSimple(pd.PropertyType))
					{
						if (pd.IsReadOnly || pd.PropertyType == typeof(object) || !ShouldWrite(pd, obj))
							continue;
						object v = pd.GetValue(obj);
						if (v != null)
							w.WriteAttributeString(pd.Name, pd.Converter.ConvertToInvariantString(v));
					}
					else if (pd.SerializationVisibility == DesignerSerializationVisibility.Content
						|| typeof(System.Web.UI.WebControls.Style).IsAssignableFrom(pd.PropertyType)
						|| IsInner(pd))
						inner.Add(pd);
				}
				foreach (PropertyDescriptor pd in inner)
				{
					if (!ShouldWrite(pd, obj))
						continue;
					object v;
					try { v = pd.GetValue(obj); }
					catch (TargetInvocationException) { continue; }
					if (v == null)
						continue;
					IEnumerable items = v as IEnumerable;
					if (items != null)
					{
						w.WriteStartElement(pd.Name);
						foreach (object item in items)
							if (item != null)
								Write(w, item.GetType().Name, item, filter.Inner, depth + 2, path);
						w.WriteEndElement();
					}
					else
						Write(w, pd.Name, v, filter.Inner, depth + 1, path);
				}
				path.Remove(obj);
			}
			w.WriteEndElement();
		}

		private static bool IsInner(PropertyDescriptor pd)
		{
			PersistenceModeAttribute mode = (PersistenceModeAttribute)pd.Attributes[typeof(PersistenceModeAttribute)];
			return mode != null && mode.Mode == PersistenceMode.InnerProperty;
		}

		private static bool ShouldWrite(PropertyDescriptor pd, object obj)
		{
			try { return pd.ShouldSerializeValue(obj); }
			catch (TargetInvocationException) { return false; }
		}

		#endregion

		/// <summary>
		/// Which members are read or written: those the filter document names (any element or
		/// attribute of that name; no document: all), of the preset type's category at the top level
		/// (Appearance: properties whose category says Appearance; Behavior: the others), and of the
		/// layout parts chosen by XmlRead/XmlWrite at the top level.
		/// </summary>
		internal sealed class Filter
		{
			private readonly Hashtable names;
			public PresetType Preset = PresetType.All;
			public bool Styles = true, Behaviors = true, Columns = true, Data = true;
			private bool top = true;

			public Filter(XmlDocument doc)
			{
				if (doc == null)
					return;
				names = new Hashtable(StringComparer.OrdinalIgnoreCase);
				foreach (XmlNode n in doc.SelectNodes("//* | //@*"))
					names[n.LocalName] = n;
			}

			public Filter Inner
			{
				get
				{
					Filter f = (Filter)MemberwiseClone();
					f.top = false;
					return f;
				}
			}

			public bool Loads(string name)
			{
				if (names != null && !names.ContainsKey(name))
					return false;
				return Data || name != "Rows";
			}

			public bool Saves(PropertyDescriptor pd)
			{
				if (!Loads(pd.Name))
					return false;
				if (!top)
					return true;
				if (Preset != PresetType.All)
				{
					string category;
					// A localized category whose strings don't ship throws once, then reads as its key (e.g. "LC_Appearance").
					try { category = pd.Category; }
					catch (System.Resources.MissingManifestResourceException) { category = pd.Category; }
					bool appearance = (category ?? string.Empty).IndexOf("Appearance", StringComparison.OrdinalIgnoreCase) >= 0;
					if (Preset == PresetType.Appearance && !appearance || Preset == PresetType.Behavior && appearance)
						return false;
				}
				Type t = pd.PropertyType;
				if (typeof(System.Web.UI.WebControls.Style).IsAssignableFrom(t))
					return Styles;
				if (t != typeof(string) && typeof(IEnumerable).IsAssignableFrom(t))
					return Columns;
				return Behaviors;
			}
		}
	}
}

namespace Infragistics.WebUI.Shared
{
	using Infragistics.WebUI.Util.Serialization;

	/// <summary>Loads a layout object from XML by the Serializer's mapping.</summary>
	public class XmlRead
	{
		public void LoadLayout(object layout, XmlTextReader reader, bool readStyles, bool readBehaviors, bool readColumns, bool readData)
		{
			Serializer.Filter f = new Serializer.Filter(null);
			f.Styles = readStyles; f.Behaviors = readBehaviors; f.Columns = readColumns; f.Data = readData;
			Serializer.Load(layout, reader, false, f);
		}
	}

	/// <summary>Saves a layout object as XML by the Serializer's mapping.</summary>
	public class XmlWrite
	{
		public void SaveLayout(object layout, XmlTextWriter writer, bool writeStyles, bool writeBehaviors, bool writeColumns, bool writeData)
		{
			Serializer.Filter f = new Serializer.Filter(null);
			f.Styles = writeStyles; f.Behaviors = writeBehaviors; f.Columns = writeColumns; f.Data = writeData;
			Serializer.Write(writer, layout.GetType().Name, layout, f, 0, new ArrayList());
			writer.Flush();
		}
	}
}
