#region Using directives

using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;
using System.Drawing.Design;
using SR = Infragistics.WebUI.WebDataInput.Resources;

#endregion Using directives

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// This class can be used to customize images used for the WebImageButton. 
	/// A set of images may specify rendering of each of the possible states of a button. 
	/// </summary>
	public class ButtonRoundedCorners {
		// 10 states
		private const string ImageUrlID					= "R0";
		/// <summary>
		/// Keys R0 to R4 are the five unchecked states that HasData scans by default.
		/// </summary>
		private const string HoverImageUrlID			= "R1";
		private const string FocusImageUrlID			= "R2";
		private const string PressedImageUrlID			= "R3";
		private const string DisabledImageUrlID			= "R4";
		/// <summary>
		/// The view state key of the image for the checked state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		protected const string CheckedImageUrlID		= "R5";
		/// <summary>
		/// The view state key of the image for the checked hover state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		protected const string CheckedHoverImageUrlID	= "R6";
		/// <summary>
		/// The view state key of the image for the checked focused state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		protected const string CheckedFocusImageUrlID	= "R7";
		/// <summary>
		/// The view state key of the image for the checked pressed state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		protected const string CheckedPressedImageUrlID	= "R8";
		/// <summary>
		/// The view state key of the image for the checked disabled state.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		protected const string CheckedDisabledImageUrlID	= "R9";
		// Rendering Type (R10)
		private const string RenderingTypeID			= "R10";

		// Max Width & Max Height
		private const string MaxWidthID					= "R11";
		/// <summary>
		/// The key numbers must stay below NumOfProps, or Reset will not remove them.
		/// </summary>
		private const string MaxHeightID				= "R12";

		// Size of Edges
		private const string WidthOfRightEdgeID			= "R13";
		/// <summary>
		/// R14 is the highest key, so NumOfProps is 15.
		/// </summary>
		private const string HeightOfBottomEdgeID		= "R14";
		// Count of propetrties
		private const int NumOfProps					= 15;

		/// <summary>
		/// The default value for the MaxWidth property.	
		/// </summary>
		public const int DefMaxWidth					= 180;
		/// <summary>
		/// The default value for the MaxHeight property.
		/// </summary>
		public const int DefMaxHeight					= 30;

		/// <summary>
		/// The default edge size in pixels is shared by both the right-edge width and the
		/// bottom-edge height.
		/// </summary>
		private const int DefSizeOfEdges				= 3;


		/// <summary>
		/// The reference to the owner component
		/// </summary>
		protected WebImageButton owner;
		/// <summary>
		/// The total number of images (by default 5)
		/// </summary>
		protected int numberOfImages					= 5;

		/// <summary>
		/// numberOfImages limits how many image keys HasData inspects. With 5, the checked-state
		/// images R5 to R9 never make HasData true.
		/// </summary>
		internal ButtonRoundedCorners (WebImageButton owner) {
			this.owner = owner;
			this.numberOfImages = 5;
		}

		#region Element Properties
		private StateBag ViewState {
			get {
				// Without an owner, each access returns a new empty bag. Values set then are
				// discarded, and getters return the defaults.
				return this.owner != null ? this.owner.GetBag() : new StateBag();
			}
		}

		/// <summary>
		/// Specifies how edges of a WebImageButton should be rendered. 
		/// </summary>
		[LocalizedDescription("LD_RoundedCorners_RenderingType")] 
		[DefaultValue(ButtonRoundedCornersType.Auto), NotifyParentProperty(true)]
		public ButtonRoundedCornersType RenderingType {
			get {
				// Any value that is not a ButtonRoundedCornersType, including a missing one, reads
				// as Auto.
				object oRenderingType = this.ViewState[RenderingTypeID];
				return ( oRenderingType is ButtonRoundedCornersType ) ?
					(ButtonRoundedCornersType) oRenderingType :
					ButtonRoundedCornersType.Auto;
			}
			set {
				this.ViewState[RenderingTypeID] = value;
			}
		}

		/// <summary>
		/// Specifies MaxWidth in pixels used for calculating Background-image and corner images in Image and Corner 
		/// method of rendering rounded corners button. Button's width should be smaller thanMaxWidth.
		/// </summary>
		[DefaultValue( DefMaxWidth )]
		[LocalizedDescription("LD_RoundedCorners_MaxWidth")] 
		[NotifyParentProperty(true)]
		public int MaxWidth {
			get {
				// A missing or non-int entry reads as DefMaxWidth (180).
				object oMaxWidth = this.ViewState[MaxWidthID];
				return ( oMaxWidth is int ) ? 
					(int) oMaxWidth:
					DefMaxWidth;
			}
			set {
				this.ViewState[MaxWidthID] = value;
			}
		}

		/// <summary>
		/// Specifies MaxHeight in pixels used for calculating Background-image and corner images in Image and Corner 
		/// method of rendering rounded corners button. Button's height should be smaller than MaxHeight.
		/// </summary>
		[DefaultValue( DefMaxHeight)]
		[LocalizedDescription("LD_RoundedCorners_MaxHeight")] 
		[NotifyParentProperty(true)]
		public int MaxHeight {
			get {
				object oMaxHeight = this.ViewState[MaxHeightID];
				return ( oMaxHeight is int ) ? 
					(int) oMaxHeight:
					DefMaxHeight;
			}
			set {
				this.ViewState[MaxHeightID] = value;
			}
		}

		/// <summary>
		/// Specifies a width of right edge used in rendering of rounded corners button (both Sliding Doors and 
		/// Image and Corner method). Width of right edge.
		/// </summary>
		[DefaultValue(DefSizeOfEdges)]
		[LocalizedDescription("LD_RoundedCorners_WidthOfRightEdge")] 
		[NotifyParentProperty(true)]
		public int WidthOfRightEdge {
			get {
				object oWidthOfRightEdge = this.ViewState[WidthOfRightEdgeID];
				return ( oWidthOfRightEdge is int ) ?
					(int) oWidthOfRightEdge :
					DefSizeOfEdges;
			}
			set {
				this.ViewState[WidthOfRightEdgeID] = value;
			}
		}

		/// <summary>
		/// Specifies a height of bottom edge used in rendering of rounded buttons (both Sliding Door and 
		/// Image and Corners method).
		/// </summary>
		[DefaultValue(DefSizeOfEdges)]
		[LocalizedDescription("LD_RoundedCorners_HeightOfBottomEdge")] 
		[NotifyParentProperty(true)]
		public int HeightOfBottomEdge {
			get {
				object oHeightOfBottomEdge = this.ViewState[HeightOfBottomEdgeID];
				return ( oHeightOfBottomEdge is int ) ?
					(int) oHeightOfBottomEdge :
					DefSizeOfEdges;
			}
			set {
				this.ViewState[HeightOfBottomEdgeID] = value;
			}
		}

		/// <summary>
		/// The image that appears inside the image button. ImageUrl
		/// is a string type, and you can place it anywhere you want on the page using HTML code.
		/// <p class="body">It is possible to use Virtual path to refer to this picture.  
		/// The syntax is like <code>~/MyPictureFolder/MyPicture.jpg</code>.</p>
		/// </summary>
		[ EditorAttribute( typeof(FilePathUIEditor), 
				 typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
				 ) ]
		[LocalizedDescription("LD_RoundedCorners_ImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageUrl {
			get {
				return GetProp(ImageUrlID);
			}
			set {
				SetProp(ImageUrlID, value);
			}
		}

		/// <summary>
		/// The path to the image for WebImageButton in hover state. 
		/// HoverImageUrl is a property of string type, and you can place it anywhere you want on the page 
		/// using HTML code. <p class="body">It is possible to use Virtual path 
		/// to refer to this picture.  
		/// </p>
		/// </summary>
		[ EditorAttribute( typeof(FilePathUIEditor), 
			typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
			) ]
		[LocalizedDescription("LD_RoundedCorners_HoverImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string HoverImageUrl {
			get {
				return GetProp(HoverImageUrlID);
			}
			set {
				SetProp(HoverImageUrlID, value);
			}
		}

		/// <summary>
		/// The path to the image for WebImageButton in focused state. 
		/// FocusImageUrl is a property of string type, and you can place it anywhere you want on the page 
		/// using HTML code. <p class="body">It is possible to use Virtual path 
		/// to refer to this picture.  
		/// </p>
		/// </summary>
		[ EditorAttribute( typeof(FilePathUIEditor), 
			typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
			) ]
		[LocalizedDescription("LD_RoundedCorners_FocusImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string FocusImageUrl {
			get {
				return GetProp(FocusImageUrlID);
			}
			set {
				SetProp(FocusImageUrlID, value);
			}
		}

		/// <summary>
		/// The path to the image for WebImageButton in pressed state.  
		/// PressedImageUrl is a property of string type, and you can place it anywhere you want on 
		/// the page using HTML code. <p class="body">It is possible to use Virtual path 
		/// to refer to this picture.  
		/// </p>
		/// </summary>
		[ EditorAttribute( typeof(FilePathUIEditor), 
			typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
			) ]
		[LocalizedDescription("LD_RoundedCorners_PressedImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string PressedImageUrl {
			get {
				return GetProp(PressedImageUrlID);
			}
			set {
				SetProp(PressedImageUrlID, value);
			}
		}

		/// <summary>
		/// The path to the image for WebImageButton in disabled state. 
		/// DisabledImageUrl is a property of string type, and you can place it anywhere you want on the page 
		/// using HTML code. <p class="body">It is possible to use Virtual path 
		/// to refer to this picture. </p>
		/// </summary>
		[ EditorAttribute( typeof(FilePathUIEditor), 
						   typeof(UITypeEditor)
#pragma warning disable 1574
#pragma warning restore 1574
						   ) ]
		[LocalizedDescription("LD_RoundedCorners_DisabledImageUrl")] 
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string DisabledImageUrl {
			get {
				return GetProp(DisabledImageUrlID);
			}
			set {
				SetProp(DisabledImageUrlID, value);
			}
		}

		/// <summary>
		/// Builds the key from the state index, so index 3 reads "R3" (the pressed image). The
		/// result is null when unset, unlike GetProp, which returns an empty string.
		/// </summary>
		internal string ImageAt(int i) {
			return this.ViewState["R" + i] as string;
		}

		#endregion Element Properties

		#region Helpers
		/// <summary>
		/// Gets property from ViewState
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected string GetProp(string id) {
			// Missing or non-string entries read as an empty string, so callers never see null.
			object val = this.ViewState[id];
			return (val is string) ? (string) val : string.Empty;
		}

		/// <summary>
		/// Sets property in ViewState
		/// </summary>
		/// <param name="id"></param>
		/// <param name="val"></param>
		protected void SetProp(string id, string val) {
			// Only the string image setters notify the designer. The numeric and enum setters
			// write view state without calling UpdateDesigner.
			this.ViewState[id] = val;
			if(owner != null)
				owner.UpdateDesigner("RoundedCorners");
		}


		#endregion Helpers


		/// <summary>
		/// Used for 'string' representation of RoundedCorners object.
		/// </summary>
		public override string ToString () {
			// The property grid shows only the rendering type, not whether images or sizes were
			// changed.
			return this.RenderingType.ToString();
		}

		/// <summary>
		/// True when any size or rendering type differs from its default, or any of the first
		/// numberOfImages image URLs is non-empty.
		/// </summary>
		internal bool HasData() {
			if(this.MaxHeight != DefMaxHeight ||
			   this.MaxWidth != DefMaxWidth ||
			   this.HeightOfBottomEdge != DefSizeOfEdges ||
			   this.WidthOfRightEdge != DefSizeOfEdges ||
			   this.RenderingType != ButtonRoundedCornersType.Auto)
				return true;
			// An image entry that exists but is empty does not count as data.
			for (int i = 0; i < this.numberOfImages; i++) {	
				string imageUrl = this.ImageAt(i);
				if(imageUrl != null && imageUrl.Length > 0)
					return true;
			}
			return false;

		}
		/// <summary>
		/// Resets properties to default values.
		/// </summary>
		public void Reset () {
			// Removes keys "R0" through "R14" by pattern, so every property falls back to its
			// getter default.
			for (int i = 0; i < ButtonRoundedCorners.NumOfProps; i++) { 
				this.ViewState.Remove("R" + i);
			}
		}
	}
}
