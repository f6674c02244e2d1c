// Stand-in for the interfaces, attributes and small helper types of the never-shipped
// Infragistics.WebUI.Shared assembly that controls of 003-008 implement or use.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>A calendar control.</summary>
	public interface ICalendar { }

	/// <summary>A control whose navigation bar can be edited at design time.</summary>
	public interface ICanEditNavBar { }

	/// <summary>A control that accepts plug-ins.</summary>
	public interface IPlugInConsumer { }

	/// <summary>A control that provides its own design-time HTML.</summary>
	public interface IProvideDesignTimeHtml { }

	/// <summary>A control whose client-side event handlers can be listed.</summary>
	public interface IGetClientSideEvents
	{
		object GetClientSideEvents();
		string GetClientSideControlName();
	}

	/// <summary>A control that resolves image URLs against its image directory.</summary>
	public interface IProvideImageDirectoryResolution
	{
		string ImageDirectory { get; }
		string ImageDirectoryResolved { get; }
		string ResolveImageUrl(string url);
	}

	/// <summary>An editor control that another control (e.g. a grid column) can embed.</summary>
	public interface IProvidesEmbeddableEditor
	{
		string EditorID { get; }
		string EditorClientID { get; }
		bool CanEditType(Type type);
		bool CanRenderType(Type type);
		string RenderValue(object value);
	}

	/// <summary>Marks a property whose editing switches the designer to design view.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public class SwitchToDesignViewAttribute : Attribute
	{
		public SwitchToDesignViewAttribute(bool switchToDesignView) { SwitchToDesignView = switchToDesignView; }
		public bool SwitchToDesignView { get; private set; }
	}

	/// <summary>An image with a name (its URL).</summary>
	public class NamedImage
	{
		public string Name { get; set; }
		public string Url { get; set; }
	}

	/// <summary>Raised to let a handler approve or change a proposed name.</summary>
	public class NameValidatingEventArgs : EventArgs
	{
		public NameValidatingEventArgs(string kind, string currentName, string proposedName, string approvedName)
		{
			Kind = kind;
			CurrentName = currentName;
			ProposedName = proposedName;
			ApprovedName = approvedName;
		}
		public string Kind { get; private set; }
		public string CurrentName { get; private set; }
		public string ProposedName { get; private set; }
		public string ApprovedName { get; set; }
		public bool Cancel { get; set; }
	}

	public delegate void NameValidatingEventHandler(object sender, NameValidatingEventArgs e);

	/// <summary>Converts a primitive value (bool, number, date or text) to and from its text.</summary>
	public class PrimitiveTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s == null)
				return base.ConvertFrom(context, culture, value);
			bool b; long l; double d;
			if (bool.TryParse(s, out b)) return b;
			if (long.TryParse(s, NumberStyles.Integer, culture, out l)) return l;
			if (double.TryParse(s, NumberStyles.Float, culture, out d)) return d;
			return s;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return value == null ? string.Empty : Convert.ToString(value, culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>An object with a key, held by a KeyedObjectCollectionBase.</summary>
	public class KeyedObjectBase
	{
		public KeyedObjectBase() { }

		public virtual string Key { get; set; }

		/// <summary>The collection that owns this object (the first it was added to).</summary>
		public KeyedObjectCollectionBase PrimaryCollection { get; protected set; }

		protected virtual void OnAddedToCollection(KeyedObjectCollectionBase primaryCollection) { }

		internal void AddedTo(KeyedObjectCollectionBase collection)
		{
			if (PrimaryCollection == null)
				PrimaryCollection = collection;
			OnAddedToCollection(collection);
		}
	}

	/// <summary>An ordered collection of keyed objects, searchable by key (case-insensitive).</summary>
	public class KeyedObjectCollectionBase : IEnumerable
	{
		private readonly ArrayList list = new ArrayList();

		public int Count { get { return list.Count; } }

		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

		protected KeyedObjectBase GetItem(int index) { return (KeyedObjectBase)list[index]; }

		protected KeyedObjectBase GetItem(string key)
		{
			int i = IndexOf(key);
			return i < 0 ? null : GetItem(i);
		}

		public int IndexOf(KeyedObjectBase item) { return list.IndexOf(item); }

		public int IndexOf(string key)
		{
			for (int i = 0; i < list.Count; i++)
				if (string.Equals(((KeyedObjectBase)list[i]).Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		protected int InternalAdd(KeyedObjectBase item)
		{
			InternalInsert(list.Count, item);
			return list.Count - 1;
		}

		protected void InternalInsert(int index, KeyedObjectBase item)
		{
			list.Insert(index, item);
			item.AddedTo(this);
		}

		protected void InternalRemoveAt(int index) { list.RemoveAt(index); }

		protected void InternalClear() { list.Clear(); }
	}

	/// <summary>The ids of the validator controls attached to a grid column, kept in view state.</summary>
	public class ValidatorItemsCollection : CollectionBase, IStateManager
	{
		private bool tracking, dirty;

		/// <summary>The owning column.</summary>
		public object column;

		public ValidatorItemsCollection(bool trackViewState) { tracking = trackViewState; }

		public string this[int index] { get { return (string)List[index]; } }

		public int Add(string validatorId) { return List.Add(validatorId); }

		public void SetDirty() { dirty = true; }

		protected override void OnInsertComplete(int index, object value) { dirty = true; }
		protected override void OnRemoveComplete(int index, object value) { dirty = true; }
		protected override void OnClearComplete() { dirty = true; }

		bool IStateManager.IsTrackingViewState { get { return tracking; } }
		void IStateManager.TrackViewState() { tracking = true; }

		object IStateManager.SaveViewState()
		{
			if (!dirty)
				return null;
			string[] ids = new string[Count];
			InnerList.CopyTo(ids);
			return ids;
		}

		void IStateManager.LoadViewState(object state)
		{
			string[] ids = state as string[];
			if (ids == null)
				return;
			InnerList.Clear();
			InnerList.AddRange(ids);
		}
	}

	/// <summary>A button control drawn from images; holds its settings in view state.</summary>
	public class WebImageButton : WebControl
	{
		/// <summary>The view state that parts of the button (e.g. its rounded corners) store their settings in.</summary>
		public StateBag GetBag() { return ViewState; }

		/// <summary>Tells a design host that a property changed.</summary>
		public void UpdateDesigner(string propertyName) { Infragistics.WebUI.Shared.Style.UpdateDesigner(this, propertyName); }
	}
}
