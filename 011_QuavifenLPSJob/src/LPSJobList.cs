/*
 * Keeps an ordered list of print jobs and turns them into a single XML document for printing. Add
 * appends a fresh JobFile and returns its index, and GetCurrentJobFile returns the most recently
 * added one. GenerateXMLForPrint writes every job as a label element under a labels root whose
 * doctype names the DTD held in LabelDtd.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Quavifen.Exceptions;
using Quavifen.Interfaces;

namespace Quavifen.LPSJob
{
	public class LPSJobList : ILPSJobListMethods
	{
		protected ArrayList m_JobsList = new ArrayList();
		protected string	m_strLabelDtd = "label.dtd";
		public LPSJobList()
		{
		}
		public ILPSJob GetJobFileByIndex(int iIndex)
		{
			return (ILPSJob)m_JobsList[iIndex];
		}
		public ILPSJob GetCurrentJobFile()
		{
			// Throws ArgumentOutOfRangeException when the list is empty.
			return (ILPSJob)m_JobsList[m_JobsList.Count-1];
		}
		public string LabelDtd
		{
			get
			{
				return m_strLabelDtd;
			}
			set
			{
				m_strLabelDtd = value;
			}
		}
		public int GetJobCount()
		{
			return m_JobsList.Count;
		}
		public void RemoveRange(int index, int count)
		{
			try
			{
				m_JobsList.RemoveRange(index,count);
			}
			catch(Exception e)
			{
				throw (new PrintJobException(e.Message, e));
			}
		}
		public int Add()
		{
			try
			{
				JobFile job = new JobFile();
				return m_JobsList.Add(job);
			}
			catch(Exception e)
			{
				throw (new PrintJobException(e.Message, e));
			}					
		}
		public bool GenerateXMLForPrint(out string strXmlOut)
		{
			try
			{
				MemoryStream stm = new MemoryStream(); 
				XmlTextWriter xmlWriter = new XmlTextWriter(stm,Encoding.ASCII);
				xmlWriter.Formatting = Formatting.Indented; 
				xmlWriter.WriteStartDocument(false);
				xmlWriter.WriteDocType("labels", null, m_strLabelDtd, null);
				xmlWriter.WriteStartElement("labels"); // This is specified by the DTD... must match <!DOCTYPE root...>
				for(int i=0; i<m_JobsList.Count;i++)
				{
					((JobFile)m_JobsList[i]).WriteOutToXML(xmlWriter);
				}
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument(); // not real necessary but for completeness sake
				xmlWriter.Flush();
				// GetBuffer exposes the whole internal buffer, so decoding just stm.Length bytes
				// drops its unused tail.
				strXmlOut = Encoding.ASCII.GetString(stm.GetBuffer(), 0, (int)stm.Length);
			}
			catch (Exception e)
			{
				PrintJobException ex = new PrintJobException(e.Message, e);
				throw (ex);
			}
			return true;
		}
	}
}
