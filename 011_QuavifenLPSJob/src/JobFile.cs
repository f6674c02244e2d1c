/*
 * Holds one label print job: job settings such as format, printer, quantity and tray, plus a
 * two-dimensional label table with one row per template field. SetLabelData copies a caller's
 * template into that table, reordering rows by their 1-based FIELD_ORDER value. Callers then fill
 * column DATA_STORE per field with SetUserDataToLabelData, look fields up by name or index, and
 * blank the values with ClearUserData. WriteOutToXML serialises the settings and field values as
 * one label element into a writer the caller owns. Until SetLabelData has run, the table methods
 * change nothing and return empty or zero results.
 */
using System;
using Quavifen.Exceptions;
using Quavifen.Interfaces;
using System.Xml;

namespace Quavifen.LPSJob
{
	public class JobFile : ILPSJob
	{
		private string	m_strFormat = "";
		private string	m_strJobName = "";
		private string	m_strPrinterName = "";
		private int		m_iPrinterNumber = 0;
		/// <summary>
		/// Defaults to 1, so a job written without setting it still carries _QUANTITY="1".
		/// </summary>
		private int		m_iQuantity = 1;
		private int		m_iDuplicates = 0;
		private int		m_iPages = 0;
		/// <summary>
		/// Rows are fields in FIELD_ORDER sequence and columns are indexed by the FIELD_* constants
		/// and DATA_STORE, so a template needs at least five columns for user values to be stored.
		/// </summary>
		private string[,] m_strLabelData =  null;
		/// <summary>
		/// Row count of m_strLabelData, set only by SetLabelData; the loops and bound checks below
		/// use it rather than the array length.
		/// </summary>
		private int		m_iFieldCount=0;
		public const int	FIELD_NAME = 0;
		public const int	FIELD_LEN = 1;
		public const int	FIELD_ORDER = 2;
		public const int	FIELD_TYPE = 3;
		/// <summary>
		/// Column holding the value supplied for each print, kept apart from the template columns 0
		/// to 3.
		/// </summary>
		public const int	DATA_STORE = 4;
		private string	m_strTray = "";
		public int FieldCount
		{
			get	
			{
				return m_iFieldCount;
			}
		}
		/// <summary>
		/// Returns the internal array itself, so changes made through it alter this job's data.
		/// </summary>
		public string[,] LabelData
		{
			get	
			{
				return m_strLabelData;
			}
		}
		public string Format 
		{
			get	
			{
				return m_strFormat;
			}
			set	
			{
				m_strFormat = value;
			}
		}
		public string JobName 
		{
			get	
			{
				return m_strJobName;
			}
			set	
			{
				m_strJobName = value;
			}
		}
		public string PrinterName
		{
			get	
			{
				return m_strPrinterName;
			}
			set	
			{
				m_strPrinterName = value;
			}
		}
		public int PrinterNumber 
		{
			get	
			{
				return m_iPrinterNumber;
			}
			set	
			{
				m_iPrinterNumber = value;
			}
		}
		public int Quantity 
		{
			get	
			{
				return m_iQuantity;
			}
			set	
			{
				m_iQuantity = value;
			}
		}
		public int Duplicates 
		{
			get	
			{
				return m_iDuplicates;
			}
			set	
			{
				m_iDuplicates = value;
			}
		}
		public int Pages 
		{
			get	
			{
				return m_iPages;
			}
			set	
			{
				m_iPages = value;
			}
		}

		public string Tray 
		{
			get	
			{
				return m_strTray;
			}
			set	
			{
				m_strTray = value;
			}
		}

		public JobFile()
		{

		}
		/// <summary>
		/// The storage array is a string array wich containes the following :
		/// strTemplate[i,FIELD_NAME] = name of the varibale
		/// strTemplate[i,FIELD_LEN] = maximum length of the varibale
		/// strTemplate[i,FIELD_ORDER] = oredr in which the varibale is assigned
		/// strTemplate[i,FIELD_TYPE] = is TEXT or BARCODE type.
		/// </summary>
		public int CopyLabelData(out string[,] strLblData)
		{
			// Builds a copy with each row placed again by its FIELD_ORDER value and returns the
			// number of rows, or 0 when no table is set; conversion or index errors are rethrown
			// as PrintJobException.
			int iRows = 0,i=0,j=0;
			strLblData = null;
			try
			{
				//get number of rows in the lable template first
				if (m_strLabelData != null )
				{
					iRows = m_strLabelData.GetUpperBound(0)+1;
					strLblData = new string[m_iFieldCount,m_strLabelData.GetUpperBound(m_strLabelData.Rank - 1)+1];
					while(i < iRows)
					{
						while(j < m_strLabelData.GetUpperBound(m_strLabelData.Rank - 1)+1)
						{
							strLblData[Convert.ToInt32(m_strLabelData[i,FIELD_ORDER],10)-1,j] =  m_strLabelData[i,j];
							j++;
						}
						j=0;
						i++;
					}
				}
			}
			catch(Exception e)
			{
				throw (new PrintJobException(e.Message, e));
			}
			return iRows;
		}
		public void  SetLabelData(string[,] strLblTemplate)
		{
			int i=0,j=0;
			try
			{
				// Example: a three-row template whose FIELD_ORDER values are "2", "3", "1" stores
				// its third row at index 0, its first at 1 and its second at 2. Values must be
				// base-10 integers from 1 to the row count, otherwise the error is wrapped in
				// PrintJobException; duplicate values overwrite one row and leave another null.
				m_iFieldCount = strLblTemplate.GetUpperBound(0)+1;
				m_strLabelData = new string[m_iFieldCount,strLblTemplate.GetUpperBound(strLblTemplate.Rank-1)+1];
				while(i < m_iFieldCount)
				{
					while(j < strLblTemplate.GetUpperBound(strLblTemplate.Rank-1)+1)
					{
						m_strLabelData[Convert.ToInt32(strLblTemplate[i,FIELD_ORDER],10)-1,j] =  strLblTemplate[i,j];
						j++;
					}
					j=0;
					i++;
				}
			}
			catch(Exception e)
			{
				PrintJobException ex = new PrintJobException(e.Message, e);
				throw (ex);
			}
		}
		/// <summary>
		/// Indexes are positions after reordering, so field i is the one with FIELD_ORDER i+1; an
		/// index at or above the field count, or no table, leaves everything unchanged.
		/// </summary>
		public void SetUserDataToLabelData(int iField, string strUserData)
		{
			if (iField < m_iFieldCount)
			{
				if(m_strLabelData != null)
				{
					m_strLabelData[iField,DATA_STORE] = strUserData;
				}
			}
		}
		/// <summary>
		/// Keeps the template columns, so the same job can be refilled for another label.
		/// </summary>
		public void  ClearUserData()
		{
			for(int j=0;j < m_iFieldCount;j++)
			{
				if(m_strLabelData != null)
				{
					m_strLabelData[j,DATA_STORE] = "";
				}
			}
		}
		/// <summary>
		/// Get the referenced by iFieldNum baack to the calling object
		/// </summary>
		/// <param name="iFieldNum">iFieldNum field number to be referenced</param>
		/// <returns>the field name reference or a empty string</returns>
		public string GetFieldName(int iFieldNum)
		{
			// An out-of-range index or no table gives the empty string, which the name lookups
			// below rely on to reject the -1 from FindFieldIndexByName.
			string	strRef = "";
			if (iFieldNum >= 0 && iFieldNum < m_iFieldCount)
			{
				if(m_strLabelData != null)
				{
					strRef = m_strLabelData[iFieldNum,FIELD_NAME];
				}
			}
			return strRef;
		}
		public int GetFieldMaxLength(int iFieldNum)
		{
			// Parses FIELD_LEN in base 10; returns 0 when the index is at or above the field count
			// or no table exists, and a non-numeric length surfaces as PrintJobException.
			int maxlength = 0;
			try
			{
				if (iFieldNum < m_iFieldCount)
				{
					if(m_strLabelData != null)
					{
						maxlength = Convert.ToInt32(m_strLabelData[iFieldNum,FIELD_LEN],10);
					}
				}
			}
			catch(Exception e)
			{
				PrintJobException ex = new PrintJobException(e.Message, e);
				throw (ex);
			}
			return maxlength;
		}
		/// <summary>
		/// This method returns a zero if not found or a variable more than zero if found to be maximum length is permitted
		/// </summary>
		/// <param name="strFieldName">strFieldName name of the variable to look for</param>
		public int GetFieldMaxLength(string strFieldName)
		{
			int maxlength =0;
			int i = FindFieldIndexByName(strFieldName);
			// An unknown name gives index -1, GetFieldName(-1) returns "", and this comparison
			// then fails, so 0 is returned.
			if (string.Compare(GetFieldName(i), strFieldName, true) == 0)
			{
				maxlength = GetFieldMaxLength(i);
			}
			return maxlength;
		}

		public int GetFieldIndex(string strFieldName)
		{
			int iIndex = -1;
			// Same check as the name-based GetFieldMaxLength, returning -1 for an unknown name.
			int i = FindFieldIndexByName(strFieldName);
			if (string.Compare(GetFieldName(i), strFieldName, true) == 0)
			{
				iIndex = i;
			}
			return iIndex;
		}

		/// <summary>
		/// Case-insensitive match on FIELD_NAME. Returns -1 when no field matches. Throws if
		/// strFieldName or a stored name is null.
		/// </summary>
		public int FindFieldIndexByName(string strFieldName)
		{
			int i=-1,j=0;
			if (m_strLabelData != null)
			{
				for(;j< m_iFieldCount;j++)
				{
					// Column 0 is FIELD_NAME; when names repeat, the first matching row wins.
					if(m_strLabelData[j,0].ToUpper() == strFieldName.ToUpper())
					{
						i = j;
						break;
					}
				}
			}
			return i;
		}

		public bool OutputJob(int iOutType , out string strXml)
		{
			bool bRet = false;
			strXml = "";
			int MyVal = iOutType;

			return bRet;
		}

		public void WriteOutToXML(XmlTextWriter xmlWriter)
		{
			try
			{
				// A job with no table writes nothing, not even an empty label element.
				if(m_strLabelData !=null)
				{
					xmlWriter.WriteStartElement(XML_GROUP_ELEMENT);
					// Attributes are written only for set values: empty strings and zero or
					// negative numbers are left out, and numbers are written in base 10.
					if(m_strFormat != null && m_strFormat.Length > 0)
					{
						xmlWriter.WriteAttributeString("_FORMAT",  m_strFormat);
					}
					if(m_strPrinterName != null && m_strPrinterName.Length > 0)
					{
						xmlWriter.WriteAttributeString("_PRINTERNAME", m_strPrinterName);
					}
					if(m_iPrinterNumber > 0 )
					{
						xmlWriter.WriteAttributeString("_PRINTERNUMBER",Convert.ToString(m_iPrinterNumber,10));
					}
					if(m_iQuantity > 0 )
					{
						xmlWriter.WriteAttributeString("_QUANTITY",Convert.ToString(m_iQuantity,10));
					}
					if(m_iDuplicates > 0 )
					{
						xmlWriter.WriteAttributeString("_DUPLICATES", Convert.ToString(m_iDuplicates,10));
					}
					if (m_iPages > 0 )
					{
						xmlWriter.WriteAttributeString("_PAGES", Convert.ToString(m_iPages,10));						
					}
					if (m_strTray != null && m_strTray.Length > 0 )
					{
						xmlWriter.WriteAttributeString("_TRAY", m_strTray);						
					}					
					// One variable element per field in stored order, named from FIELD_NAME with
					// the DATA_STORE text as content, which WriteString escapes.
					for(int i = 0;i <m_iFieldCount;i++)
					{
						xmlWriter.WriteStartElement("variable");
						xmlWriter.WriteAttributeString("name",m_strLabelData[i,FIELD_NAME]);
						xmlWriter.WriteString(m_strLabelData[i,DATA_STORE]);
						xmlWriter.WriteEndElement();
					}
					// Closes only the label element; the caller must have opened the root and must
					// close it.
					xmlWriter.WriteEndElement();
				}
		}
		catch(Exception e)
		{
			throw (new PrintJobException(e.Message, e));
		}		
		}
		protected const string XML_ROOT_ELEMENT = "labels";
		protected const string XML_GROUP_ELEMENT = "label";
		public const int OUTPUT_XML = 0;
	}
}
