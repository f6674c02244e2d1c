/*
 * Two designer attributes take a resource key and turn it into display text through SR.GetString.
 * The category is resolved through CategoryAttribute's localization hook, and the description is
 * resolved on the first read of Description.
 */
namespace Infragistics.WebUI.WebCombo
{
	using System;
	using System.ComponentModel;

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		public override string Description
		{
			get
			{
				// The key is looked up once and the text replaces it.
				if (!loaded)
				{
					// The flag is set before the lookup, so a lookup that throws is not tried
					// again; later reads return the key.
					loaded = true;
					DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
