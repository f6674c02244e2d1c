/*
 * Looks up text in the assembly's embedded string resources, creating the resource manager only
 * once and sharing it across threads. Two designer attributes pass their category or description
 * key through it, so the translated text replaces the key when it is first read.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Resources;

	// Provides strings for code in this assembly from its embedded Strings resources.
	internal sealed class SR
	{
		private static SR loader = null;
		private ResourceManager resources;

		private SR()
		{
			resources = new ResourceManager("Infragistics.WebUI.UltraWebGrid.Strings", GetType().Assembly);
		}

		private static SR GetLoader()
		{
			// Double-checked lock: the outer test skips locking once the loader exists, and the
			// inner test stops two threads that both saw null from each creating a loader.
			if (loader == null)
			{
				lock (typeof(SR))
				{
					if (loader == null)
						loader = new SR();
				}
			}
			return loader;
		}

		/// <summary>The text stored under the name, or null when there is none.</summary>
		public static string GetString(string name)
		{
			// A null culture makes ResourceManager use the current UI culture, so the same key can
			// return different text per request thread.
			return GetLoader().resources.GetString(name, null);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category) { }

		/// <summary>
		/// CategoryAttribute calls this once, on the first read of Category; SR returns null for an
		/// unknown key, and the base class then keeps the key itself.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base(description) { }

		public override string Description
		{
			get
			{
				if (!loaded)
				{
					// The flag is set before the lookup, so the resource is read at most once per
					// attribute instance; later reads return whatever DescriptionValue then holds.
					loaded = true;
					DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
