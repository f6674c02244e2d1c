using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Shared.Util;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.WebControls
{
	/// <summary>
	/// WebControlBase is the base class for the web controls
	/// </summary>
	public abstract class WebControlBase : 
		System.Web.UI.WebControls.WebControl,	// must be
		IProvideImageDirectoryResolution,		// allows applyng filter for setting image dir resolution
		ISupportPresetSerialization				// allows applying filter for preset serialization
	{
		#region Private variables

		#region Attributes (Appear in HTML)
		
		private const string ImageDirectoryDefault = "/ig_common/images/";

		#endregion

		// Returns information about client's machine
		private ClientMachine clientMachine;	

		// flags that contains whether the contrl in DesignTime
		private int designMode = -1;	

		// XMLDoccument filter for preset setting; it is loaded from resource file only once
		private XmlDocument filterDoc = null;	

		#endregion			
				
		#region Constructors, Factory Methods

		/// <summary>
		/// Protected default constructor
		/// </summary>
		protected WebControlBase()
		{
		}

		/// <summary>
		/// Protected constructor
		/// </summary>
		/// <param name="tag"></param>
		protected WebControlBase( HtmlTextWriterTag tag ) : base( tag )
		{			
		}

		#endregion

		#region Public Properties

		#region Behavior

		#region ImageDirectory
		/// <summary>
		/// Image directory used to locate image files.
		/// Begins and ends with '/'
		/// </summary>
		[DefaultValue(ImageDirectoryDefault)]
		[LocalizedCategory("LC_Images"),LocalizedDescription("LD_WebControlBase_ImageDirectory")]
		public virtual string ImageDirectory
		{
			get
			{
				object o = ViewState["ImageDirectory"] ;
				return o != null ? (string)o : ImageDirectoryDefault;
			}
			set
			{
				string id = value ;
				// Null or blank input is stored as given, skipping the slash cleanup, so the
				// directory can be set back to blank on purpose.
				if ( id == null || id.Trim().Length == 0 )
				{
					// A user might want to set this back to blank.
					ViewState["ImageDirectory"] = value ;
					return ;
				}
				// Make sure is uses forward slashes.
				id = id.Replace('\\','/');
				if ( id != null && id.Length > 0 && ! id.EndsWith("/") )
				{
					id += '/';
				}
				ViewState["ImageDirectory"] = id ;
			}
		}
		#endregion //ImageDirectory

		#region BrowserTarget
		/// <summary>
		/// Specifies the browser type that the control should render for.
		/// Note:
		/// The display of Browser-specific features varies in IE and Netscape.
		/// By default these controls will display browser - specific features based on the browser type returned in the Request object.
		/// There may be instances where you would want to control the behavior of the control depending on the browser. For such situations,
		/// the BrowserTarget property may be used to ensure that the browser specific features are rendered for that browser.
		/// </summary>
		[DefaultValue(BrowserTarget.Auto)]
		[LocalizedCategory("LC_Behavior"),LocalizedDescription("LD_WebControlBase_BrowserTarget")]
		public virtual BrowserTarget BrowserTarget
		{
			// With no value set, this falls back to Auto, which follows the browser reported by
			// the Request.
			get { object o = ViewState["BrowserTarget"] ; return o != null ? (BrowserTarget)o : BrowserTarget.Auto ;  }
			set { ViewState["BrowserTarget"] = value ; }
		}
		#endregion //BrowserTarget

		#endregion //Behavior

		#region RunTime / Behavior

		#region InDesignMode
		/// <summary>
		/// Returns whether the control is currently in design mode/designtime, i.e. sited on a form in studio
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsDesignMode
		{
			get
			{
				// designMode is -1 until it is known, then cached as 1 or 0. With no designer site
				// and no Page yet, it stays -1 and is checked again on the next call, so a control
				// not yet added to a page is not fixed at "not design mode" too early.
				if ( designMode < 0 )
				{
					System.Web.UI.Page page = this.Page ;
					// Either the control's own site or its page's site being in design mode counts
					// as design time.
					if ( ( base.Site != null && base.Site.DesignMode )
						|| ( page != null && page.Site != null && page.Site.DesignMode ) )
					{
						designMode = 1 ;
					}
					else if ( page != null )
						designMode = 0 ;
				}
				return designMode > 0 ;
			}
		}
		#endregion //InDesignMode

		
		#region Client

		/// <summary>
		/// Returns client properties for the current Request
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClientMachine Client
		{
			get
			{
				if (clientMachine==null)
				{
					clientMachine=new ClientMachine();
					// At design time there is no real request, so the ClientMachine is left
					// unfilled. Because it is created once, a Client read before the page is
					// attached keeps that unfilled state.
					if (!IsDesignMode)
						clientMachine.FillValues(this);
				}
				return clientMachine;
			}
		}

		#endregion //Client

		#region Non-Browsable
		// Public members that should not be shown in the property grid at designtime
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void UpdateDesigner(string propName)
		{
			// This only has an effect at design time. At run time the call does nothing.
			if ( IsDesignMode ) Infragistics.WebUI.Shared.Style.UpdateDesigner(this,propName) ;
		}
		#endregion //Non-Browsable

		#endregion //RunTime / Behavior


		#endregion //Public Properties		

		#region Public Methods
	
		/// <summary>
		/// Returns empty string to prevent Visual Studio from designTime displaying the full name of the control instead
		/// of showing a custom designTime UI, if specified otherwise
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An empty name lets the designer show the control's own design-time UI instead of its
			// type name.
			return "";
		}

		/// <summary>
		/// Discards all ViewState'd customizations to the control, causing the control to simply use the defaults at run-time.
		/// </summary>
		public virtual void Reset()
		{
			// This clears every ViewState value, including ImageDirectory and BrowserTarget, so
			// the getters fall back to their defaults.
			ViewState.Clear();
		}
		#endregion // Public Methods
		
		#region IProvideImageDirectoryResolution Members
		string IProvideImageDirectoryResolution.ImageDirectory
		{
			get
			{
				return this.ImageDirectory;
			}
		}

		string IProvideImageDirectoryResolution.ImageDirectoryResolved
		{
			get
			{
				// Resolved on every read and not cached, so it follows later changes to
				// ImageDirectory.
				return ClientScript.ResolveImageDirectory( this.ImageDirectory, this );
			}
		}

		string IProvideImageDirectoryResolution.ResolveImageUrl( string url )
		{
			// Null or empty urls are returned unchanged. This check also makes the urlResolved[0]
			// read below safe.
			if ( url == null || url.Length == 0 )
				return url ;

			string urlResolved = url ;

			// Our control's ImageDirectory property can override the resolution, which will be done
			// in client-script.
			string thisImageDir = this.ImageDirectory ;
			char firstChar = urlResolved[0] ;
			// A url starting with '~' or '.' is relative to the app or page, so it skips
			// ImageDirectory and goes to ResolveUrl. Any other url, such as "btn.gif" with the
			// default directory, becomes the resolved "/ig_common/images/" plus "btn.gif".
			if ( thisImageDir != null && thisImageDir.Length > 0 && firstChar != '~' && firstChar != '.' )
			{
				// We must resolve this image dir now so we can determine if the image exists.
				thisImageDir = ClientScript.ResolveImageDirectory( thisImageDir, this ) ;

				// The cleaned up url is computed but the original url is appended.
				urlResolved = url.Replace("\\","/");
				if ( urlResolved[0] == '/' )
					urlResolved = urlResolved.Substring(1);
				return thisImageDir + url ;
			}
			else
				return ClientScript.ResolveUrl(url,this);
		}
		#endregion

		#region Preset's related members

		/// <summary>
		/// Resource xml file for preset filtering
		/// </summary>
		protected virtual string PresetMaskResourcePath
		{
			get
			{
				// Built from the runtime type, so each subclass needs its own embedded resource.
				// Example: type Grid in namespace A.B looks for "A.B.GridPresetMask.xml".
				return this.GetType().Namespace + "." + 
					this.GetType().Name + "PresetMask.xml" ;
			}
		}

		
		/// <summary>
		/// Reads preset prototype document (for exculde-include serialization 
		/// logic) from embedded resource 
		/// <seealso cref="PresetMaskResourcePath"/>
		/// </summary>
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				// Only a loaded document is cached. A missing resource or a failed load leaves
				// filterDoc null, so the lookup is tried again on every access.
				if ( filterDoc != null )
					return filterDoc ;
				XmlDocument xmlDoc = null;

				Stream stream = null ;
				XmlTextReader xtr = null;

				// Any load error is swallowed. The caller then gets null or the earlier cached
				// document, never an exception.
				try
				{
					stream = this.GetType().Assembly.GetManifestResourceStream(
						this.PresetMaskResourcePath );
					// No embedded mask for this type means no filter document, and null is
					// returned.
					if ( stream == null )
						return null ;					

					xtr = new XmlTextReader( stream );
					if ( xtr != null ) 
					{
						// With no resolver, external DTDs and entities named in the resource are
						// not fetched while loading.
						xtr.XmlResolver = null;
						xmlDoc = new XmlDocument();					
						xmlDoc.Load( xtr );
					}

					// save it for latter usage
					filterDoc = xmlDoc ;
				}
				catch 
				{ 
				}
				finally
				{
					// The reader is closed before the stream it wraps.
					if ( xtr != null )
						xtr.Close();
					xtr = null;

					if ( stream != null )
						stream.Close();
					stream = null;
				}

				return filterDoc ;

			}
		}
		#endregion

		#region Serialization/presets

		#region SavePreset

		/// <summary>
		/// Saves preset to the disk
		/// 
		/// </summary>
		/// <param name="filePath">output filename (fully qualified)</param>
		/// <param name="name">Optional name associated with the preset file</param>
		/// <param name="desc">Optional description associated with the preset file</param>
		/// <param name="presetType"></param>
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_SavePreset_1")]
		public void SavePreset( string filePath , string name, string desc , 
			PresetType presetType )
		{
			// Serialization works through ISupportPresetSerialization, so the FilterDocument mask
			// decides which properties are written.
			Serializer.SavePreset( (ISupportPresetSerialization)this, filePath, name, desc, presetType );

		}

		/// <summary>
		/// Saves preset to XML writer
		/// </summary>
		/// <param name="xtw">Ouput XML writer</param>
		/// <param name="name">Optional name associated with the preset file</param>
		/// <param name="desc">Optional description associated with the preset file</param>
		/// <param name="presetType"></param> 
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_SavePreset_2")]
		public void SavePreset( TextWriter xtw , string name , string desc , PresetType presetType )
		{
			Serializer.SavePreset( (ISupportPresetSerialization)this, xtw, name, desc, presetType );
		}

		/// <summary>
		/// Saves preset to stream
		/// </summary>
		/// <param name="stream">Ouput stream</param>
		/// <param name="name">Optional name associated with the preset file</param>
		/// <param name="desc">Optional description associated with the preset file</param>
		/// <param name="presetType"></param>
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_SavePreset_3")]
		public void SavePreset( Stream stream ,string name, string desc, PresetType presetType )
		{
			Serializer.SavePreset( (ISupportPresetSerialization)this, stream, name, desc, presetType );
		}

		#endregion

		#region LoadPreset

		/// <summary>
		/// Loads preset from the file on the disk
		/// </summary>
		/// <param name="filePath">Input preset file</param>
		/// <param name="reset">Whether to reset control's state before loading</param>
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_LoadPreset_1")]
		public void LoadPreset( string filePath , bool reset )
		{
			// With reset true, the control's state is reset before the preset is loaded. With
			// false, the preset is applied on top of the current settings.
			Serializer.LoadPreset( (ISupportPresetSerialization)this, 
				filePath, 
				reset );
		}

		/// <summary>
		/// Loads preset from the stream
		/// </summary>
		/// <param name="xtw">Input stream</param>
		/// <param name="reset">Whether to reset control's state before loading</param>
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_LoadPreset_2")]
		public void LoadPreset( Stream xtw , bool reset )
		{
			Serializer.LoadPreset( (ISupportPresetSerialization)this, 
				xtw, 
				reset );
		}

		/// <summary>
		/// Loads preset from the XML reader
		/// </summary>
		/// <param name="xtw">Input TextReader</param>
		/// <param name="reset">Whether to reset control's state before loading</param>
		[LocalizedDescriptionAttribute("LD_WebControlBase_M_LoadPreset_3")]
		public void LoadPreset( TextReader xtw , bool reset )
		{
			Serializer.LoadPreset( (ISupportPresetSerialization)this, 
				xtw, 
				reset );
		}

		#endregion

	#endregion
	}
}
