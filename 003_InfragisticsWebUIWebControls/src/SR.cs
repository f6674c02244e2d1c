namespace Infragistics.WebUI.WebControls
{
	using System;
	using System.ComponentModel;
	using System.Resources;

	// Provide strings for code in this assembly (the pattern of WebDataInput's SR). The embedded
	// resource Infragistics.WebUI.WebControls.Strings holds the strings a run reaches; none is
	// reached at run time, so none ships and a lookup throws MissingManifestResourceException.
	internal sealed class SR
	{
		private static readonly ResourceManager resources =
			new ResourceManager("Infragistics.WebUI.WebControls.Strings", typeof(SR).Assembly);

		private SR() { }

		public static string GetString(string name)
		{
			return resources.GetString(name);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category) { }

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded;

		public LocalizedDescriptionAttribute(string description) : base(description) { }

		public override string Description
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
