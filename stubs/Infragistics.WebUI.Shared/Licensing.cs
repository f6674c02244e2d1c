// Stand-in for the licensing types of the never-shipped Infragistics.WebUI.Shared assembly.
// UltraLicenseProvider is a licence check's stand-in: it always refuses, whatever the settings,
// so every component validated through it throws LicenseException when constructed.
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>Names the product a component is licensed under.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName) { ProductName = productName; }
		public string ProductName { get; private set; }
	}

	/// <summary>A granted licence. The stand-in provider never grants one.</summary>
	public class UltraLicense : License
	{
		private readonly string key;
		public UltraLicense(string key) { this.key = key; }
		public override string LicenseKey { get { return key; } }
		public override void Dispose() { }
	}

	/// <summary>The licence server's stand-in: always refuses.</summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			string product = type.Name;
			object[] attrs = type.GetCustomAttributes(typeof(UltraLicenseAttribute), true);
			if (attrs.Length > 0)
				product = ((UltraLicenseAttribute)attrs[0]).ProductName;
			if (allowExceptions)
				throw new LicenseException(type, instance, "No licence is available for " + product + ".");
			return null;
		}
	}

	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}
}
