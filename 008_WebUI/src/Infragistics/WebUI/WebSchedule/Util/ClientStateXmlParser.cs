/*
 * Copies client-sent state held in an XML tree onto a server-side object graph by reflection
 * through TypeDescriptor. For an ordinary object, each XML attribute whose name matches a property
 * is converted from its string form and assigned. A property marked with LinkedEventAttribute
 * first hands the value to a control method. Each child element that matches a property name
 * recurses into that property's current value. For an array, child elements carrying Index and
 * Value attributes set single elements.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebSchedule.Util
{
    public class ClientStateXmlParser
    {
        /// <summary>
        /// Shorthand that matches property names case-sensitively.
        /// </summary>
        public static void ProcessXmlData( WebControl control, XmlNode node, object currentObj )
        {
            ProcessXmlData( control, node, currentObj, false );
        }

        public static void ProcessXmlData( WebControl control, XmlNode node, object currentObj, bool ignoreCase )
        {
            // Also ends the recursion when a nested property's getter returns null.
            if ( node == null || currentObj == null )
            {
                return;
            }

            object nodeValue = null;
            
            if ( currentObj is Array )
            {
                Array array = ((Array)currentObj);
                int nIndex;
                foreach( XmlNode childNode in node.ChildNodes )
                {
                    // Children lacking either attribute are skipped. For an int[3], Index="1"
                    // Value="5" sets element 1 to 5, while Index="7" is past the upper bound of 2
                    // and is skipped. A non-numeric Index makes Convert.ToInt32 throw a
                    // FormatException.
                    if ( childNode != null && childNode.Attributes != null && childNode.Attributes[ "Index" ] != null &&  childNode.Attributes[ "Value" ] != null )
                    {
                        nIndex = Convert.ToInt32( childNode.Attributes[ "Index" ].Value );
                        if ( array.Rank != 1 || nIndex < array.GetLowerBound( 0 ) || nIndex > array.GetUpperBound( 0 ) )
                        {
                            continue;
                        }
                        // Array values are URL-decoded, so "a%20b" becomes "a b"; attribute values
                        // on ordinary objects are used as they stand.
                        nodeValue = HttpUtility.UrlDecode( childNode.Attributes[ "Value" ].Value );                        
                        TypeConverter converter = TypeDescriptor.GetConverter( array.GetType().GetElementType() );
                        if ( converter != null && converter.CanConvertFrom( typeof(string) ) )
                        {
                            nodeValue = converter.ConvertFromString( (string)nodeValue );
                        }
                        array.SetValue( nodeValue, nIndex );
                    }
                }                
            }
            else
            {
                foreach ( XmlAttribute attribute in node.Attributes )
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find( attribute.Name, ignoreCase );
                    if ( pd != null )
                    {
                        nodeValue = attribute.Value;

                        // A property typed object takes the raw string unconverted; a property
                        // whose converter cannot read a string is left unchanged.
                        if ( pd.Converter.CanConvertFrom( typeof(string) ) || pd.PropertyType == typeof(object) )
                        {
                            nodeValue = pd.PropertyType != typeof(object) ? pd.Converter.ConvertFromString( (string)nodeValue ) : nodeValue;

                            // check for linked events
                            Attribute attr = pd.Attributes[typeof(LinkedEventAttribute)];
                            bool linkedEventCall = false;
                            if ( attr != null )
                            {
                                MethodInfo  eventCall = control.GetType().GetMethod( ((LinkedEventAttribute)attr).EventName );
                                // A true result means the linked method has handled the value, so
                                // the property itself is not set.
                                linkedEventCall = (bool)eventCall.Invoke( control , new object[] { nodeValue } );
                            }

                            if ( !linkedEventCall )
                            {
                                pd.SetValue( currentObj, nodeValue );
                            }
                        }
                    }
                }

                foreach( XmlNode childNode in node.ChildNodes )
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find(childNode.Name, ignoreCase);
                    if ( pd != null )
                    {
                        // The child's attributes are applied to the object the getter returns, so
                        // the property must already hold an instance; it is never replaced.
                        ProcessXmlData( control, childNode, pd.GetValue( currentObj ) );
                    }
                }
            }
        }
    }

	#region LinkedEventAttribute

	/// <summary>
	/// We use this attribute to link a control method with a property.  When the property is assigned from client state
	/// the method is invoked with the new value; if it returns true the property itself is not set.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property, AllowMultiple = true, Inherited = false )]
	internal sealed class LinkedEventAttribute : Attribute
	{
		/// <summary>
		/// Name of a public method on the control's runtime type, found with GetMethod; it is
		/// called with the converted value, and its bool result decides whether the property is
		/// still set.
		/// </summary>
		internal string eventName;

		internal LinkedEventAttribute( string eventName )
		{
			this.eventName	= eventName;
		}

		internal string EventName
		{
			get {return this.eventName;}
		}
	}

	#endregion // LinkedEventAttribute


}
