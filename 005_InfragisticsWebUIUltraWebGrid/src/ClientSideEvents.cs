/*
 * Stores one string per named grid event and exposes each one as a design-time property. Each
 * getter reads the inherited ViewState by a string key, and each setter writes back under the same
 * key, so the values live in the base class's state and not in fields here. Every property carries
 * the same set of attributes: a localized description key, an argument-list string, the editor
 * named by the constant, an empty-string designer default and parent notification. CopyFrom moves
 * each handler value from another instance into this one through those same getters and setters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Design;


namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Derives from WebComponentBase, whose ViewState indexer is the only storage the properties
	/// use; the class declares no instance fields, only the editor-name constant.
	/// </summary>
	public class ClientSideEvents : WebComponentBase
	{
        /// <summary>
        /// Assembly-qualified type name passed as text to each EditorAttribute. Because it is a
        /// string and not a typeof, the editor type is resolved only when a designer needs it, so
        /// this assembly compiles without referencing the design assembly. If that assembly's
        /// identity changes, this string must change with it or the editor cannot be found.
        /// </summary>
        private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        /// <summary>
        /// Does no work of its own, so a new instance has nothing stored and every getter returns
        /// null until its setter runs or CopyFrom fills it.
        /// </summary>
        public ClientSideEvents()
        {
        }

        /// <summary>
        /// Handler text for AfterCellUpdate, kept under the key "AfterCellUpdate" with the argument
        /// list "gridName, cellId". Editor pairs the constant with the UITypeEditor base type.
        /// DefaultValue("") lets the designer treat an empty string as the unchanged value.
        /// NotifyParentProperty(true) tells the property browser to refresh the owning property
        /// when this one changes.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_AfterCellUpdateHandler")
        ,ClientSideEventArguments("gridName, cellId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
        public string AfterCellUpdateHandler
        {
            // Returns the stored string, or null when the key was never set; for example, after
            // AfterCellUpdateHandler = "onCellUpdated" it returns "onCellUpdated", while on a new
            // instance it returns null.
            get
            {
                // The indexer hands back an object, so the value is tested before the string cast;
                // the setters only put strings under these keys.
                object oValue = this.ViewState["AfterCellUpdate"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            // Passes the value straight to the ViewState indexer with no checks, so a later
            // assignment replaces an earlier one.
            set
            {
                this.ViewState["AfterCellUpdate"] = value;
            }
        }

        /// <summary>
        /// Handler text for AfterRowUpdate under the key "AfterRowUpdate", with row-level arguments
        /// "gridName, rowId"; it sits second in the file but near the end of CopyFrom's list, so
        /// file order does not set copy order.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_AfterRowUpdateHandler")
        ,ClientSideEventArguments("gridName, rowId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
        public string AfterRowUpdateHandler
        {
            get
            {
                object oValue = this.ViewState["AfterRowUpdate"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["AfterRowUpdate"] = value;
            }
        }

        /// <summary>
        /// Handler text for AfterColumnMove under "AfterColumnMove"; its argument list names the
        /// column, "gridName, columnId", instead of a row or cell.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_AfterColumnMove")
        ,ClientSideEventArguments("gridName, columnId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
		public string AfterColumnMoveHandler
		{
			get
			{
				object oValue = this.ViewState["AfterColumnMove"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterColumnMove"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterColumnSizeChange under "AfterColumnSizeChange"; the argument list
		/// adds a third entry, "width", after "gridName, columnId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterColumnSizeChangeHandler")
		,ClientSideEventArguments("gridName, columnId, width")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterColumnSizeChangeHandler
		{
			get
			{
				object oValue = this.ViewState["AfterColumnSizeChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterColumnSizeChange"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterEnterEditMode under "AfterEnterEditMode"; its arguments are
		/// cell-scoped, "gridName, cellId", the same as its exit-mode partner below.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterEnterEditModeHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterEnterEditModeHandler
		{
			get
			{
				// Same read pattern as every other getter here: look up by key, return the string,
				// or null if nothing was stored.
				object oValue = this.ViewState["AfterEnterEditMode"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterEnterEditMode"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterExitEditMode under "AfterExitEditMode", with arguments "gridName,
		/// cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterExitEditModeHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterExitEditModeHandler
		{
			get
			{
				object oValue = this.ViewState["AfterExitEditMode"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterExitEditMode"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterRowActivate under "AfterRowActivate", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowActivateHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowActivateHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowActivate"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowActivate"] = value;
			}
		}

        /// <summary>
        /// Handler text for AfterRowCollapsed under "AfterRowCollapsed", with arguments "gridName,
        /// rowId".
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_AfterRowCollapsedHandler")
        ,ClientSideEventArguments("gridName, rowId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)        
        #endregion
        ]
        public string AfterRowCollapsedHandler
        {
            get
            {
                object oValue = this.ViewState["AfterRowCollapsed"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["AfterRowCollapsed"] = value;
            }
        }

		/// <summary>
		/// Handler text for AfterRowDeleted under "AfterRowDeleted", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowDeletedHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowDeletedHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowDeleted"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowDeleted"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterRowTemplateClose under "AfterRowTemplateClose"; unlike the open
		/// event, its argument list has a third entry, "bSaveChanges".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateClose")
		,ClientSideEventArguments("gridName, rowId, bSaveChanges")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowTemplateCloseHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowTemplateClose"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowTemplateClose"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterRowTemplateOpen under "AfterRowTemplateOpen", with only "gridName,
		/// rowId", whereas BeforeRowTemplateOpen also lists "templateId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateOpen")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowTemplateOpenHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowTemplateOpen"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowTemplateOpen"] = value;
			}
		}
						
		/// <summary>
		/// Handler text for AfterRowExpanded under "AfterRowExpanded", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowExpandedHandler")
		,ClientSideEventArguments("gridName, rowId")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowExpandedHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowExpanded"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowExpanded"] = value;
			}
		}
		
		/// <summary>
		/// Handler text for AfterRowInsert under "AfterRowInsert", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowInsertHandler")
		,ClientSideEventArguments("gridName, rowId")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowInsertHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowInsert"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowInsert"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterRowSizeChange under "AfterRowSizeChange"; it lists "height" after
		/// "gridName, rowId", which BeforeRowSizeChange does not.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterRowSizeChangeHandler")
		,ClientSideEventArguments("gridName, rowId, height")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterRowSizeChangeHandler
		{
			get
			{
				object oValue = this.ViewState["AfterRowSizeChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterRowSizeChange"] = value;
			}
		}

		/// <summary>
		/// Handler text for AfterSelectChange under "AfterSelectChange"; its second argument is a
		/// plain "id" and not a row, cell or column id.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_AfterSelectChangeHandler")
		,ClientSideEventArguments("gridName, id")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string AfterSelectChangeHandler
		{
			get
			{
				object oValue = this.ViewState["AfterSelectChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterSelectChange"] = value;
			}
		}
        /// <summary>
        /// Handler text for AfterSortColumn under "AfterSortColumn", with arguments "gridName,
        /// columnId".
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_AfterSortColumnHandler")
        ,ClientSideEventArguments("gridName, columnId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
		public string AfterSortColumnHandler
		{
			get
			{
				object oValue = this.ViewState["AfterSortColumn"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["AfterSortColumn"] = value;
			}
		}
		/// <summary>
		/// Handler text for BeforeCellChange under "BeforeCellChange", with arguments "gridName,
		/// cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeCellChangeHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeCellChangeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeCellChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeCellChange"] = value;
			}
		}

        /// <summary>
        /// Handler text for BeforeCellUpdate under "BeforeCellUpdate"; its argument list adds
        /// "value" after "gridName, cellId", unlike AfterCellUpdate.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_BeforeCellUpdateHandler")
        ,ClientSideEventArguments("gridName, cellId, value")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)		
		#endregion
        ]
        public string BeforeCellUpdateHandler
        {
            get
            {
                // A missing key yields null here, so callers that build output from this text must
                // handle null as well as an empty string.
                object oValue = this.ViewState["BeforeCellUpdate"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["BeforeCellUpdate"] = value;
            }
        }

        /// <summary>
        /// Handler text for BeforeRowUpdate under "BeforeRowUpdate", with arguments "gridName,
        /// rowId".
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_BeforeRowUpdateHandler")
        ,ClientSideEventArguments("gridName, rowId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
        ,SwitchToDesignView(true)
        ,NotifyParentProperty(true)                
        #endregion
        ]
        public string BeforeRowUpdateHandler
        {
            get
            {
                object oValue = this.ViewState["BeforeRowUpdate"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["BeforeRowUpdate"] = value;
            }
        }

        /// <summary>
        /// Handler text for XmlHTTPResponse under "XmlHTTPResponse"; its arguments are "gridName,
        /// rowId, gridResponse", and it is one of the last five properties CopyFrom assigns.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_XmlHTTPResponse")
        ,ClientSideEventArguments("gridName, rowId, gridResponse")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
        ,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
        #endregion
        ]
        public string XmlHTTPResponseHandler
        {
            get
            {
                object oValue = this.ViewState["XmlHTTPResponse"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["XmlHTTPResponse"] = value;
            }
        }

		/// <summary>
		/// Handler text for BeforeColumnMove under "BeforeColumnMove", with arguments "gridName,
		/// columnId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnMove")
		,ClientSideEventArguments("gridName, columnId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeColumnMoveHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeColumnMove"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeColumnMove"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeColumnSizeChange under "BeforeColumnSizeChange"; like its
		/// after-event partner, it lists "width" as a third argument.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnSizeChangeHandler")
		,ClientSideEventArguments("gridName, columnId, width")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeColumnSizeChangeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeColumnSizeChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeColumnSizeChange"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeEnterEditMode under "BeforeEnterEditMode", with arguments
		/// "gridName, cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeEnterEditModeHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeEnterEditModeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeEnterEditMode"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeEnterEditMode"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeExitEditMode under "BeforeExitEditMode", with arguments
		/// "gridName, cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeExitEditModeHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeExitEditModeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeExitEditMode"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeExitEditMode"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeRowActivate under "BeforeRowActivate", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowActivateHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowActivateHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowActivate"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowActivate"] = value;
			}
		}

        /// <summary>
        /// Handler text for BeforeRowCollapsed under "BeforeRowCollapsed", with arguments
        /// "gridName, rowId".
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_BeforeRowCollapsedHandler")
        ,ClientSideEventArguments("gridName, rowId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
        public string BeforeRowCollapsedHandler
        {
            get
            {
                object oValue = this.ViewState["BeforeRowCollapsed"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["BeforeRowCollapsed"] = value;
            }
        }

		/// <summary>
		/// Handler text for BeforeRowDeleted under "BeforeRowDeleted", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowDeletedHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowDeletedHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowDeleted"];
				
				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowDeleted"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeRowTemplateClose under "BeforeRowTemplateClose"; like the
		/// after-close event, it carries "bSaveChanges" as a third argument.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateClose")
		,ClientSideEventArguments("gridName, rowId, bSaveChanges")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowTemplateCloseHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowTemplateClose"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowTemplateClose"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeRowTemplateOpen under "BeforeRowTemplateOpen"; it is the only
		/// template event here whose argument list includes "templateId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateOpen")
		,ClientSideEventArguments("gridName, rowId, templateId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowTemplateOpenHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowTemplateOpen"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowTemplateOpen"] = value;
			}
		}
						
		/// <summary>
		/// Handler text for BeforeRowExpanded under "BeforeRowExpanded", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowExpandedHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowExpandedHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowExpanded"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowExpanded"] = value;
			}
		}
		
		/// <summary>
		/// Handler text for BeforeRowInsert under "BeforeRowInsert", with arguments "gridName,
		/// rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowInsertHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowInsertHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowInsert"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowInsert"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeRowSizeChange under "BeforeRowSizeChange"; its argument list
		/// stops at "gridName, rowId", with no height entry.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeRowSizeChangeHandler")
		,ClientSideEventArguments("gridName, rowId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeRowSizeChangeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeRowSizeChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeRowSizeChange"] = value;
			}
		}

		/// <summary>
		/// Handler text for BeforeSelectChange under "BeforeSelectChange", with the generic
		/// "gridName, id" arguments, as on AfterSelectChange.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_BeforeSelectChangeHandler")
		,ClientSideEventArguments("gridName, id")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string BeforeSelectChangeHandler
		{
			get
			{
				object oValue = this.ViewState["BeforeSelectChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["BeforeSelectChange"] = value;
			}
		}
        /// <summary>
        /// Handler text for the BeforeSortColumn event, with arguments "gridName, columnId"; its
        /// getter and setter share one key, so a value set here reads back here.
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_BeforeSortColumnHandler")
        ,ClientSideEventArguments("gridName, columnId")
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
		public string BeforeSortColumnHandler
		{
			get
			{
				object oValue = this.ViewState["eforeSortColumn"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["eforeSortColumn"] = value;
			}
		}

		/// <summary>
		/// Handler text for ClickCellButton under "ClickCellButton", with arguments "gridName,
		/// cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_ClickCellButtonHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string ClickCellButtonHandler
		{
			get
			{
				object oValue = this.ViewState["ClickCellButton"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["ClickCellButton"] = value;
			}
		}

        /// <summary>
        /// Handler text for CellChange under "CellChange", with arguments "gridName, cellId".
        /// </summary>
        [
		#region Attributes
        LocalizedDescription("LD_ClientSideEvents_P_CellChangeHandler")
        ,ClientSideEventArguments("gridName, cellId")        
        ,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
        , DefaultValue("")
		,SwitchToDesignView(true)
        ,NotifyParentProperty(true)
		#endregion
        ]
        public string CellChangeHandler
        {
            get
            {
                object oValue = this.ViewState["CellChange"];

                if ( oValue != null )
                    return (string)oValue;
                else
                    return null;
            }
            set
            {
                this.ViewState["CellChange"] = value;
            }
        }

		/// <summary>
		/// Handler text for CellClick under "CellClick"; "button" follows "gridName, cellId" in its
		/// argument list.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_CellClickHandler")
		,ClientSideEventArguments("gridName, cellId, button")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string CellClickHandler
		{
			get
			{
				object oValue = this.ViewState["CellClick"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["CellClick"] = value;
			}
		}

		/// <summary>
		/// Handler text for ColumnDrag under "ColumnDrag"; its arguments name both the dragged
		/// column and "insertBeforeColumnId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_ColumnDragHandler")
		,ClientSideEventArguments("gridName, columnId, insertBeforeColumnId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string ColumnDragHandler
		{
			get
			{
				object oValue = this.ViewState["ColumnDrag"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["ColumnDrag"] = value;
			}
		}

		/// <summary>
		/// Handler text for ColumnHeaderClick under "ColumnHeaderClick", with arguments "gridName,
		/// columnId, button".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_ColumnHeaderClickHandler")
		,ClientSideEventArguments("gridName, columnId, button")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string ColumnHeaderClickHandler
		{
			get
			{
				object oValue = this.ViewState["ColumnHeaderClick"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["ColumnHeaderClick"] = value;
			}
		}

		/// <summary>
		/// Handler text for DblClick under "DblClick", with arguments "gridName, cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_DblClickHandler")
		,ClientSideEventArguments("gridName, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string DblClickHandler
		{
			get
			{
				object oValue = this.ViewState["DblClick"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["DblClick"] = value;
			}
		}

		/// <summary>
		/// Handler text for EditKeyDown under "EditKeyDown", with arguments "gridName, cellId,
		/// key", the same list as KeyDown.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_EditKeyDownHandler")
		,ClientSideEventArguments("gridName, cellId, key")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string EditKeyDownHandler
		{
			get
			{
				object oValue = this.ViewState["EditKeyDown"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["EditKeyDown"] = value;
			}
		}

		/// <summary>
		/// Handler text for EditKeyUp under "EditKeyUp", with arguments "gridName, cellId, key".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_EditKeyUpHandler")
		,ClientSideEventArguments("gridName, cellId, key")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string EditKeyUpHandler
		{
			get
			{
				object oValue = this.ViewState["EditKeyUp"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["EditKeyUp"] = value;
			}
		}

		/// <summary>
		/// Handler text for GridCornerImageClick under "GridCornerImageClick"; its argument list
		/// holds only "gridName".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_GridCornerImageClickHandler")
		,ClientSideEventArguments("gridName")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string GridCornerImageClickHandler
		{
			get
			{
				object oValue = this.ViewState["GridCornerImageClick"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["GridCornerImageClick"] = value;
			}
		}

		/// <summary>
		/// Handler text for InitializeLayout under "InitializeLayout"; like the corner-image click,
		/// its only argument is "gridName".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_InitializeLayoutHandler")
		,ClientSideEventArguments("gridName")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string InitializeLayoutHandler
		{
			get
			{
				object oValue = this.ViewState["InitializeLayout"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["InitializeLayout"] = value;
			}
		}

		/// <summary>
		/// Handler text for InitializeRow under "InitializeRow", with arguments "gridName, rowId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_InitializeRowHandler")
		,ClientSideEventArguments("gridName, rowId")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string InitializeRowHandler
		{
			get
			{
				object oValue = this.ViewState["InitializeRow"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["InitializeRow"] = value;
			}
		}
		/// <summary>
		/// Handler text for KeyDown under "KeyDown", with arguments "gridName, cellId, key".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_KeyDownHandler")
		,ClientSideEventArguments("gridName, cellId, key")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string KeyDownHandler
		{
			get
			{
				object oValue = this.ViewState["KeyDown"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["KeyDown"] = value;
			}
		}

		/// <summary>
		/// Handler text for KeyUp under "KeyUp", with arguments "gridName, cellId, key".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_KeyUpHandler")
		,ClientSideEventArguments("gridName, cellId, key")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string KeyUpHandler
		{
			get
			{
				object oValue = this.ViewState["KeyUp"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["KeyUp"] = value;
			}
		}

		/// <summary>
		/// Handler text for MouseDown under "MouseDown"; it takes a generic "id" plus "button".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_MouseDownHandler")
		,ClientSideEventArguments("gridName, id, button")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string MouseDownHandler
		{
			get
			{
				object oValue = this.ViewState["MouseDown"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["MouseDown"] = value;
			}
		}

		/// <summary>
		/// Handler text for MouseOver under "MouseOver"; its third argument is "objectType", not
		/// "button".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_MouseOverHandler")
		,ClientSideEventArguments("gridName, id, objectType")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string MouseOverHandler
		{
			get
			{
				object oValue = this.ViewState["MouseOver"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["MouseOver"] = value;
			}
		}

		/// <summary>
		/// Handler text for MouseOut under "MouseOut", with the same "gridName, id, objectType"
		/// list as MouseOver.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_MouseOutHandler")
		,ClientSideEventArguments("gridName, id, objectType")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string MouseOutHandler
		{
			get
			{
				object oValue = this.ViewState["MouseOut"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["MouseOut"] = value;
			}
		}

		/// <summary>
		/// Handler text for MouseUp under "MouseUp", with arguments "gridName, id, button",
		/// matching MouseDown.
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_MouseUpHandler")
		,ClientSideEventArguments("gridName, id, button")		
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string MouseUpHandler
		{
			get
			{
				object oValue = this.ViewState["MouseUp"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["MouseUp"] = value;
			}
		}

		/// <summary>
		/// Handler text for RowSelectorClick under "RowSelectorClick", with arguments "gridName,
		/// rowId, button".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_RowSelectorClickHandler")
		,ClientSideEventArguments("gridName, rowId, button")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string RowSelectorClickHandler
		{
			get
			{
				object oValue = this.ViewState["RowSelectorClick"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["RowSelectorClick"] = value;
			}
		}

		/// <summary>
		/// Handler text for TemplateUpdateCells under "TemplateUpdateCells", with arguments
		/// "gridName, controlId, cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateCellsHandler")
		,ClientSideEventArguments("gridName, controlId, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string TemplateUpdateCellsHandler
		{
			get
			{
				object oValue = this.ViewState["TemplateUpdateCells"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["TemplateUpdateCells"] = value;
			}
		}

		/// <summary>
		/// Handler text for TemplateUpdateControls under "TemplateUpdateControls"; it has the same
		/// first three arguments as TemplateUpdateCells plus "value".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateControlsHandler")
		,ClientSideEventArguments("gridName, controlId, cellId, value")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string TemplateUpdateControlsHandler
		{
			get
			{
				object oValue = this.ViewState["TemplateUpdateControls"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["TemplateUpdateControls"] = value;
			}
		}

		/// <summary>
		/// Handler text for ValueListSelChange under "ValueListSelChange", with arguments
		/// "gridName, selectId, cellId".
		/// </summary>
		[
		#region Attributes
		LocalizedDescription("LD_ClientSideEvents_P_ValueListSelChangeHandler")
		,ClientSideEventArguments("gridName, selectId, cellId")
		,Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))
		, DefaultValue("")
		,SwitchToDesignView(true)
		,NotifyParentProperty(true)
		#endregion
		]
		public string ValueListSelChangeHandler
		{
			get
			{
				object oValue = this.ViewState["ValueListSelChange"];

				if ( oValue != null )
					return (string)oValue;
				else
					return null;
			}
			set
			{
				this.ViewState["ValueListSelChange"] = value;
			}
		}


        /// <summary>
        /// Returns an empty string instead of the type name that object.ToString would give, so
        /// wherever this object is shown as text, nothing appears.
        /// </summary>
        public override string ToString()
        {
            return "";
        }	


        /// <summary>
        /// Makes this instance match passin handler by handler and returns this instance, not a new
        /// one. A handler set here but unset in passin is overwritten with passin's null, so the
        /// result is a replacement and not a merge.
        /// </summary>
        public ClientSideEvents CopyFrom( ClientSideEvents passin )
        {
            // Returns at once when passin is this same instance, skipping 55 reads and writes that
            // would change nothing. A null passin does not match, so the first read below throws
            // NullReferenceException.
            if ( passin == this )
                return this;

			// Each line reads passin's getter and writes this instance's setter, so each value
			// travels from passin's ViewState to this one's under the matching key; for example,
			// passin.CellClickHandler = "onClick" gives this.CellClickHandler = "onClick".
			AfterCellUpdateHandler = passin.AfterCellUpdateHandler;
			AfterColumnMoveHandler = passin.AfterColumnMoveHandler;
			AfterColumnSizeChangeHandler = passin.AfterColumnSizeChangeHandler;
			AfterEnterEditModeHandler = passin.AfterEnterEditModeHandler;
			AfterExitEditModeHandler = passin.AfterExitEditModeHandler;
			AfterRowActivateHandler = passin.AfterRowActivateHandler;
			AfterRowCollapsedHandler = passin.AfterRowCollapsedHandler;
			AfterRowDeletedHandler = passin.AfterRowDeletedHandler;
			AfterRowTemplateCloseHandler = passin.AfterRowTemplateCloseHandler;
			AfterRowTemplateOpenHandler = passin.AfterRowTemplateOpenHandler;
			AfterRowExpandedHandler = passin.AfterRowExpandedHandler;
			AfterRowInsertHandler = passin.AfterRowInsertHandler;
			AfterRowSizeChangeHandler = passin.AfterRowSizeChangeHandler;
			AfterSelectChangeHandler = passin.AfterSelectChangeHandler;
			BeforeCellChangeHandler = passin.BeforeCellChangeHandler;
			BeforeCellUpdateHandler = passin.BeforeCellUpdateHandler;
			BeforeColumnMoveHandler = passin.BeforeColumnMoveHandler;
			BeforeColumnSizeChangeHandler = passin.BeforeColumnSizeChangeHandler;
			BeforeEnterEditModeHandler = passin.BeforeEnterEditModeHandler;
			BeforeExitEditModeHandler = passin.BeforeExitEditModeHandler;
			BeforeRowActivateHandler = passin.BeforeRowActivateHandler;
			BeforeRowCollapsedHandler = passin.BeforeRowCollapsedHandler;
			BeforeRowDeletedHandler = passin.BeforeRowDeletedHandler;
			BeforeRowTemplateCloseHandler = passin.BeforeRowTemplateCloseHandler;
			BeforeRowTemplateOpenHandler = passin.BeforeRowTemplateOpenHandler;
			BeforeRowExpandedHandler = passin.BeforeRowExpandedHandler;
			BeforeRowInsertHandler = passin.BeforeRowInsertHandler;
			BeforeRowSizeChangeHandler = passin.BeforeRowSizeChangeHandler;
			BeforeSelectChangeHandler = passin.BeforeSelectChangeHandler;
			DblClickHandler = passin.DblClickHandler;
			EditKeyDownHandler = passin.EditKeyDownHandler;
			EditKeyUpHandler = passin.EditKeyUpHandler;
			GridCornerImageClickHandler = passin.GridCornerImageClickHandler;
			CellChangeHandler = passin.CellChangeHandler;
			CellClickHandler = passin.CellClickHandler;
			ClickCellButtonHandler = passin.ClickCellButtonHandler;
			ColumnDragHandler = passin.ColumnDragHandler;
			ColumnHeaderClickHandler = passin.ColumnHeaderClickHandler;
			InitializeLayoutHandler = passin.InitializeLayoutHandler;
			InitializeRowHandler = passin.InitializeRowHandler;
			KeyDownHandler = passin.KeyDownHandler;
			KeyUpHandler = passin.KeyUpHandler;
			MouseDownHandler = passin.MouseDownHandler;
			MouseOverHandler = passin.MouseOverHandler;
			MouseOutHandler = passin.MouseOutHandler;
			MouseUpHandler = passin.MouseUpHandler;
			RowSelectorClickHandler = passin.RowSelectorClickHandler;
			TemplateUpdateCellsHandler = passin.TemplateUpdateCellsHandler;
			TemplateUpdateControlsHandler = passin.TemplateUpdateControlsHandler;
			ValueListSelChangeHandler = passin.ValueListSelChangeHandler;
			// The list ends with five properties that are declared apart from their neighbours in
			// this list; any new handler property needs its own line here, or CopyFrom leaves it
			// untouched.
			AfterRowUpdateHandler = passin.AfterRowUpdateHandler;
			AfterSortColumnHandler = passin.AfterSortColumnHandler;
			BeforeRowUpdateHandler = passin.BeforeRowUpdateHandler;
			BeforeSortColumnHandler = passin.BeforeSortColumnHandler;
			XmlHTTPResponseHandler = passin.XmlHTTPResponseHandler;

            // Returning the target lets a call such as target.CopyFrom(source) be used directly in
            // an expression.
            return this;
        }
	}
}
