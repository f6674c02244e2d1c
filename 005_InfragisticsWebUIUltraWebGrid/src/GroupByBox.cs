using Infragistics.WebUI.Shared;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Win32;
using Infragistics.WebUI.UltraWebGrid;
using WGLib = Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Displays an area where columns can be dragged in to perform grouping/moving functions.
	/// </summary>
    public class GroupByBox : SpecialBoxBase
	{
		#region Member Variables

		internal const string promptDefault = "Drag a column header here to group by that column";
		GridItemStyle bandLabelStyle = null;
		GridItemStyle bandLabelStyleMerged = null;
		internal UltraGridLayout lo;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public GroupByBox() : base()
		{
			// The localized prompt is stored only when it differs from promptDefault, so with the
			// default text nothing goes into ViewState and the DefaultValue attribute still
			// matches.
			string str = SR.GetString("IV_GroupByBox_P_Prompt");
			if (str != GroupByBox.promptDefault)
				this.Prompt = str;		
		}
		#endregion Constructor

		#region Properties

		#region Public

		/// <summary>
		/// If EnableGrouping is resolved to be true, this prompt will be displayed inside the GroupByBox.
		/// </summary>
		[LocalizedDescription("LD_GroupByBox_P_Prompt")]
		[NotifyParentProperty(true)]
		[DefaultValue( GroupByBox.promptDefault)]
		[Localizable(true)]
		public string Prompt
		{
			get 
			{
				object obj = this.ViewState[ "Prompt" ];
				if ( obj != null )
					return (string)obj;

				// With nothing in ViewState the built-in default is returned, not the localized
				// one; the constructor stores any localized prompt.
				return GroupByBox.promptDefault;
			}
			set { this.ViewState[ "Prompt" ] = value; }
		}


		/// <summary>
		/// This enum specified the location of the group by box.
		/// </summary>
		[LocalizedDescription("LD_GroupByBox_P_Location")]
		[DefaultValue(BoxLocation.Top)]
		[NotifyParentProperty(true)]
		public BoxLocation Location
		{
			get 
			{
				object obj = this.ViewState["Location"];
				if (obj != null)
					return (BoxLocation)obj;
				return BoxLocation.Top;
			}
			set{ this.ViewState["Location"] = value; }
		}

        /// <summary>
        /// Gets the GridItemStyle object associated with band label in the group by box.
        /// </summary>
        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_GroupByBox_P_BandLabelStyle")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridItemStyle BandLabelStyle
        {
            get
            {
                // Created lazily so HasBandLabelStyle stays false until the style is used; it
                // starts tracking only if this box already tracks ViewState.
                if (this.bandLabelStyle == null)
                    this.bandLabelStyle = new GridItemStyle(this.IsTrackingViewState);

                return this.bandLabelStyle;
            }
            set
            {
                this.bandLabelStyle = value;
            }
        }

        /// <summary>
        /// Returns the merged BandLabelStyle based on grid hierarchy. Only for code usages. Do not
        /// surface this in the designer, since the whole point of this method is to merge
        /// inherited property values into a generated property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal GridItemStyle BandLabelStyleMerged
        {
            get
            {
                // The merged style is built once and cached; later changes to BandLabelStyle or to
                // lo's header style are not reflected until this field is set again.
                if (this.bandLabelStyleMerged == null)
                {
                    this.bandLabelStyleMerged = new GridItemStyle();
                    // HasBandLabelStyle is checked so building the merged style does not create an
                    // empty BandLabelStyle as a side effect.
                    if (this.HasBandLabelStyle)
                        this.bandLabelStyleMerged.CopyFrom(this.BandLabelStyle);

                    // When lo.MergeStyles is set, values come from the box's own band label style
                    // first, and lo.HeaderStyleMerged only fills what it leaves unset.
                    if (lo.MergeStyles)
                    {
                        this.bandLabelStyleMerged.MergeWith(lo.HeaderStyleMerged);
                    }
                }

                return this.bandLabelStyleMerged;
            }
            set
            {
                this.bandLabelStyleMerged = value;
            }
        }

        /// <summary>
        /// Indicates whether the object has an associated band label style.
        /// </summary>		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasBandLabelStyle
        {
            get { return (this.bandLabelStyle != null); }
        }

        /// <summary>
        /// Determines whether band labels are to be shown in this box.
        /// </summary>
        [LocalizedDescription("LD_GroupByBox_P_ShowBandLabels")]
        [NotifyParentProperty(true)]
        [DefaultValue(ShowBandLabels.Default)]
        public ShowBandLabels ShowBandLabels
        {
            get
            {
                object obj = this.ViewState["ShowBandLabels"];
                if (obj != null)
                    return (ShowBandLabels)obj;

                return ShowBandLabels.Default;
            }
            set { this.ViewState["ShowBandLabels"] = value; }
        }

        /// <summary>
        /// This property can be used to hide the GroupByBox.
        /// </summary>
        [LocalizedDescription("LD_GroupByBox_P_Hidden")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool Hidden
        {
            get
            {
                object obj = this.ViewState["Hidden"];
                // A missing entry reads as not hidden.
                return (obj != null && (bool)obj);
            }
            set { this.ViewState["Hidden"] = value; }
        }


		#endregion Public

		#endregion Properties

		#region Methods

		#region Public


        /// <summary>
        /// Resets all propertes to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Dropping the style makes HasBandLabelStyle false again, so the style is no longer
            // saved to ViewState or copied.
            this.bandLabelStyle = null;
        }

        /// <summary>
        /// Copies the properties from the source object into this object
        /// </summary>
        /// <param name="source">The source SpecialBoxBase being copied</param>    
        public override SpecialBoxBase CopyFrom(SpecialBoxBase source)
        {
            // Only another GroupByBox can be copied; any other source returns null and leaves this
            // box unchanged.
            if (!(source is GroupByBox))
                return null;

            // Copying onto itself would reset the style it is about to copy, so it returns at
            // once.
            if (source == this)
                return this;

            GroupByBox gbSource = (GroupByBox)source;

            base.CopyFrom(gbSource);

            // The existing style is cleared before copying so values the source lacks do not
            // survive; a source with no style leaves this box with an empty style.
            if (this.HasBandLabelStyle)
                this.BandLabelStyle.Reset();

            if (gbSource.HasBandLabelStyle)
                this.BandLabelStyle.CopyFrom(gbSource.BandLabelStyle);

            this.Prompt = gbSource.Prompt;
            this.Location = gbSource.Location;
            this.ShowBandLabels = gbSource.ShowBandLabels;            
            this.Hidden = gbSource.Hidden;

            return this;
        }

		#endregion Public

		#region Internal

		/// <summary>
		/// Returns the info about the object in a string format.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return WGLib.SR.GetString( "LDR_GroupByBox" );
		}

		#region View State

		/// <summary>
		/// Causes state changes to child style objects to be tracked as ViewState.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Never )]
		[Browsable(false)]
		public override void TrackViewState()
		{
			base.TrackViewState();
            // A style made later starts tracking through the getter, which passes
            // IsTrackingViewState.
            if (this.HasBandLabelStyle)
                ((IStateManager)this.BandLabelStyle).TrackViewState();
		}

		/// <summary>
		/// Loads the child items' Style objects from the previously saved state.
		/// </summary>
		/// <param name="savedState">An Object that represents the previously saved state.</param>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never )]
		public override void LoadViewState(object savedState)
		{
			// ViewState layout is a two-slot array: [0] base state, [1] band label style state;
			// SaveViewState must produce the same shape.
			object[] stateArray = null;
			object baseState = null;

			if ( savedState != null )
			{
				stateArray = (object[])savedState;

				// Any other length means the state was not produced by SaveViewState below, so
				// loading is refused rather than misread.
				if ( stateArray.Length != 2 )
					throw new ArgumentException("Invalid ViewState");

				baseState = stateArray[0];
			}

			// Base state is always loaded, with null when nothing was saved, so the base class
			// sees every load.
			base.LoadViewState( baseState );

			if ( stateArray != null )
            {
                // Reading BandLabelStyle here creates the style on demand, so saved style state is
                // restored even if no style existed yet on this request.
                if (stateArray[1] != null)
                    ((IStateManager)this.BandLabelStyle).LoadViewState(stateArray[1]);
            }
		}
		
		/// <summary>
		/// Saves the child style objects' state changes since the last time 
		/// TrackViewState() was called.
		/// </summary>
		/// <returns>An Object that contains the saved ViewState, or null if there is no saved ViewState</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		public override object SaveViewState()
		{
			object[] stateArray = null;
			object baseState = null;
			object bandLabelStyleState = null;

			baseState = base.SaveViewState();  
            
			// The style is only saved when it exists; reading BandLabelStyle would create an empty
			// style just to save it.
			if (this.HasBandLabelStyle)
                bandLabelStyleState = ((IStateManager)this.BandLabelStyle).SaveViewState();
			// When neither base nor style has changes, null is returned instead of an array, so
			// nothing is stored for this box; LoadViewState then receives null.
			if ( baseState != null ||
                bandLabelStyleState != null )
			{
				stateArray = new object[2];
				stateArray[0] = baseState;
				stateArray[1] = bandLabelStyleState;
			}
            
			return stateArray;
		}

		#endregion View State

		#region Serialization

		/// <summary>
		/// Returns true if anything in this object has changed since tracking began or since the
		/// last time CreateBackup was called to save the values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool HasChanges
		{
			get
			{
				if (base.HasChanges)
					return true;

				// HasBandLabelStyle is checked first so asking for changes does not create the
				// style.
				if (this.HasBandLabelStyle && this.BandLabelStyle.HasChanges)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Creates a backup of the values into the "Saved" property. The backup is used in
		/// the Rollback method, and cleared in the Commit method. You only need this
		/// method if you want to call Rollback instead of Reset.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateBackup()
		{
			base.CreateBackup();
			if (this.HasBandLabelStyle)
				this.BandLabelStyle.CreateBackup();
		}

		/// <summary>
		/// Commits the changes since the last CreateBackup or TrackViewState.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Commit()
		{
			base.Commit();
			if (this.HasBandLabelStyle)
				this.BandLabelStyle.Commit();			
		}

		/// <summary>
		/// Rolls back the values in the object to the values that existed when 
		/// CreateBackup() was called or during the last Tracking operation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Rollback()
		{
			base.Rollback();
			// Unlike CreateBackup and Commit, this reaches the style through the getter, so it
			// creates one if none exists.
			this.BandLabelStyle.Rollback();
		}


		#endregion Serialization

		#endregion Internal

		#endregion Methods
	}
}
