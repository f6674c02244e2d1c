namespace Infragistics.WebUI.WebDataInput
{
    using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
    using System.Text;
	using Microsoft.Win32;
	using System.Xml;
	using System.Collections;
	using System.ComponentModel.Design;
	using System.Web.UI.Design;

	/// <summary>
	/// Drop-down editor for choosing a date format.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DateFormatUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Display names are matched to formatValues by index. Both arrays must keep the same
		/// length and order.
		/// </summary>
		private static string[] formatNames = {
												 "Short Date"
												 , "Long Date"
												 , "Long Date and Short Time"
												 , "Long Date and Long Time"
                                                 , "General Short Date and Short Time"
                                                 , "General Short Date and Long Time"
                                                 , "Short Time"
                                                 , "Long Time"
                                                 , "RFC 1123"
                                                 , "Sortable ISO 8601" 
                                                 , "Universal Sortable"
												 , "Full Date and Time" 
                                                 , "Month Day"
                                                 , "Year Month"
												 , "MM/dd/yyyy"
												 , "MM/dd/yyyy h:mm:ss tt"
												 , "MMM-dd-yyyy ddd"
                                                 , "H:mm:ss fff"

											 };

		/// <summary>
		/// The first fourteen entries are standard .NET date format specifiers. The rest are custom
		/// patterns stored verbatim.
		/// </summary>
		private static string[] formatValues = {
												 "d"
												 , "D"
												 , "f"
												 , "F"
												 , "g"
                                                 , "G"
                                                 , "t"
                                                 , "T"
                                                 , "r"
                                                 , "s"
                                                 , "u"
                                                 , "U"
                                                 , "m"
                                                 , "y"
                                                 , "MM/dd/yyyy"
												 , "MM/dd/yyyy h:mm:ss tt"
												 , "MMM-dd-yyyy ddd"
												 , "H:mm:ss fff"
											 };

		/// <summary>
		/// Set only by the list's click handler. This separates a real pick from the drop-down
		/// being closed some other way, such as Escape or clicking away.
		/// </summary>
		private bool clicked = false;
		private IWindowsFormsEditorService service;

		/// <(overloaded) />
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && 
				provider != null )
			{
				service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (service != null)
				{
					ListBox lb = new ListBox();

					lb.BorderStyle = System.Windows.Forms.BorderStyle.None;

					// Add the known items to the list box
					for ( int i = 0; i < formatNames.Length; i++ )
						lb.Items.Add( GetLocalizedName( i ) );

					// Standard specifiers "R", "M" and "Y" are equivalent to their lower-case
					// forms. Normalizing them lets an existing value still select its list entry.
					if ( "R".Equals(value) ) value = "r";
					if ( "M".Equals(value) ) value = "m";
					if ( "Y".Equals(value) ) value = "y";

					// Select the correct value, if possible
					for ( int i = formatNames.Length; i-- > 0; )
						if ( formatValues[i].Equals(value) ) 
						{
							// When no entry matches, nothing is selected and an unmatched custom
							// format is left unchanged.
							lb.SelectedIndex = i;
							break;
						}


					// Subscribe our event to the listbox
					lb.Click += new EventHandler(OnListClick);
						
					// May need to set size
					if ( lb.Height >= lb.PreferredHeight )
						lb.Height = lb.PreferredHeight + 1;

					service.DropDownControl(lb);
					// Check if user clicked
					if (lb.SelectedItem != null && this.clicked)
					{
						// Reset so the next open of the drop-down does not inherit this pick.
						clicked = false;
						int idx = lb.SelectedIndex;
						if ( idx >= 0 )
							return formatValues[idx];
					}
				}
			}
			// A cancelled or unclicked drop-down returns the incoming value unchanged.
			return value;
		}

		private string GetLocalizedName( int id )
		{
			// Map the English string resource ID and see if there is a corresponding localized string
			string s = formatNames[ id ];
			// Only the standard-format names have resource entries. The pattern entries are shown
			// as written.
			if ( id < 14 ) // Don't bother with style strings
			{
				// Remove all spaces and special characters
				StringBuilder sb = new StringBuilder( s );
				for ( int i = sb.Length - 2; i-- > 2 ;) if ( sb[i] == ' ' ) sb.Remove( i, 1 );
				// Prepend context
				sb.Insert(0, "LD_DateFormatEditor_");
				// Make sure it exists
				try
				{
					// A missing or empty resource falls back to the English name.
					string localized = SR.GetString( sb.ToString() );
					if (localized != null && localized.Length > 0)
						return localized;
				}
				catch ( System.Resources.MissingManifestResourceException ) {}
			}
			return s;
		}

		/// <(overloaded) />
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}


		/// <(overloaded) />
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{
			// Don't show the mask
			return false;
		}

		/// <summary>
		/// Closing here ends the modal DropDownControl call in EditValue, which then reads the
		/// selection.
		/// </summary>
		private void OnListClick(object sender, EventArgs e)
		{
			clicked = true;
			if ( service != null )
				service.CloseDropDown();
		}
	}

	/// <summary>
	/// Drop-down editor for choosing an input mask.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MaskUITypeEditor : UITypeEditor
	{
		private static string[] maskNames = {
												 "Telephone Number1"
												 , "Telephone Number2"
												 , "Social Security"
												 , "Zip Code"
												 , "State"
											 };

		private static string[] maskValues = {
												 "(###) ###-####"
												 , "(###) ###-#### Ext. 99999"
												 , "###-##-####"
												 , "#####"
												 , ">LL"
											 };

		/// <summary>
		/// Filled by FillValues, either from the XML file or from the built-in defaults. It always
		/// lines up by index with the list items.
		/// </summary>
		private object[] values;
		private bool clicked = false;
		private IWindowsFormsEditorService service;

		/// <(overloaded) />
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && 
				provider != null )
			{
				service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (service != null)
				{
					ListBox lb = new ListBox();

					lb.BorderStyle = System.Windows.Forms.BorderStyle.None;

					// Must run before the selection loop, because that loop reads values.
					FillValues( lb );

					// Select the correct value, if possible
					for ( int i = values.Length; i-- > 0; )
						if ( values[i].Equals(value) ) 
						{
							lb.SelectedIndex = i;
							break;
						}


					// Subscribe our event to the listbox
					lb.Click += new EventHandler(OnListClick);
						
					// May need to set size
					if ( lb.Height >= lb.PreferredHeight )
						lb.Height = lb.PreferredHeight + 1;

					service.DropDownControl(lb);
					// Check if user clicked
					if (lb.SelectedItem != null && this.clicked)
					{
						clicked = false;
						int idx = lb.SelectedIndex;
						if ( idx >= 0 )
							return values[idx];
					}
				}
			}
			return value;
		}

		private void FillValues( ListBox listBox )
		{
			// First try to load the possible values from the xml file
			Microsoft.Win32.RegistryKey key = Registry.ClassesRoot.OpenSubKey("Infragistics.UltraWebDataInput.NET\\Version1\\InstallDir");
			// Counts only elements that have both a non-empty Name and a non-empty Value. Other
			// elements are skipped.
			int count = 0;
			XmlTextReader rd = null;
			if ( key != null ) 
			{
				string xmlFile = (string)key.GetValue(null) + "FormatMasks.xml";
				try
				{
					rd = new XmlTextReader(xmlFile);
					// With no resolver, the reader does not fetch external entities or DTDs
					// referenced by the file.
					rd.XmlResolver = null;
				}
				catch ( System.IO.FileNotFoundException ) {}//can just fall back on default
			}
			if ( rd != null )
			{
				ArrayList list = null;
				while (true) 
				{
					try
					{
						if (!rd.Read()) break;
					}
					catch( System.IO.FileNotFoundException ) {break;}//can just fall back on default
					if ( rd.NodeType == XmlNodeType.Element )
					{
						if ( list == null )
							list = new ArrayList();

						string name = rd.GetAttribute("Name");
						string val = rd.GetAttribute("Value");
						if ( name != null && name.Length > 0 && val != null && val.Length > 0 )
						{
							listBox.Items.Add( name );
							list.Add( val );
							count++;
						}
					}
				}
				rd.Close();
				// A file that yields no usable entry falls through to the built-in masks. Any
				// names already added would stay in the list in that case.
				if ( count > 0 )
				{
					values = list.ToArray();
					return;
				}
			}
			// ok - we didn't have any things loaded from the file (we fail gracefully and fall back to using defaults craftily built if we need to
			int len = maskNames.Length;
			// Starts at -1 so the pre-increment visits indices 0 to len-1.
			count = -1;
			values = new string[len];
			while ( ++count < len )
			{
				listBox.Items.Add( GetLocalizedName( count, true ) );		
				// The localized value can replace the built-in mask, so masks can differ per
				// culture.
				values[count] = GetLocalizedName( count, false );
			}
		}

		private string GetLocalizedName( int id, bool name )
		{
			// Map the English string resource ID and see if there is a corresponding localized string
			string s = maskNames[ id ];
			// Remove all spaces and special characters
			StringBuilder sb = new StringBuilder( s );
			for ( int i = sb.Length - 2; i-- > 2 ;) 
				if ( sb[i] == ' ' ) 
					sb.Remove( i, 1 );
			sb.Append( name? "_Name" : "_Value" );
			// Prepend context
			sb.Insert(0, "LD_MaskPropertyEditor_");
			// Make sure it exists
			try
			{
				string localized = SR.GetString( sb.ToString() );
				if (localized != null && localized.Length > 0)
					return localized;
			}
			catch ( System.Resources.MissingManifestResourceException ) {}
			// With no resource, the value falls back to the built-in mask and the name to the
			// English text.
			if ( !name ) return maskValues[id];
			return s;
		}

		/// <(overloaded) />
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}


		/// <(overloaded) />
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{
			// Don't show the mask
			return false;
		}

		private void OnListClick(object sender, EventArgs e)
		{
			clicked = true;
			if ( service != null )
				service.CloseDropDown();
		}

	}
}
