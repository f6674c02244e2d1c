using System;
using System.Net.Sockets;
using System.Text;
using Quavifen.Interfaces;
using Quavifen.Utilities;
using Quavifen.Exceptions;


namespace Quavifen.LegacyLPSComm
{
    /// <summary>
    /// This class contains common LPS communication specific methods.
    /// </summary>
    public class LPSComm
    {
        /// <summary>
        /// Total to of bytes of header in LPS communication.
        /// </summary>
        protected const int HEADER_SIZE = 16;

        /// <summary>
        /// Magic number to make sure the message flow has started to or from the
        /// right source.
        /// </summary>
        protected const uint MAGIC_NUMBER =	0x1AFBECFD;

        /// <summary>
        /// The LPS uses basic code to signify the outcome of a call like in
        /// webservices - we can map these codes locally and use them.
        /// </summary>
        protected const int ERROR_PROC_SUCCESS = 0x0;
        /// <summary>
        /// Success is 0 and every failure is negative; callers compare only against
        /// ERROR_PROC_SUCCESS.
        /// </summary>
        protected const int ERROR_FAIL_HANDLERES = -1;
        protected const int ERROR_FAIL_TRANSLPS = -2;
        protected const int ERROR_FAIL_INVALMAGIC = -3;
        protected const int ERROR_FAIL_PROCFAIL = -4;

        /// <summary>
        /// Default constructor for base class
        /// </summary>
        public LPSComm()
        {
        }

        /// <summary>
        ///  This methods calls the socket amnd reads the header and then processes it as the client
        /// </summary>
        /// <param name="socketConnection">socket object to read data from</param>
        /// <returns> if success - the return type associated of the function called - if error as defined</returns>
        protected int HandleLPSResponse(ISyncClientCommMethods socketConnection)
        {
            int iRetCode = ERROR_FAIL_HANDLERES;
            
            try
            {
                // Only the 16-byte header is read here; the payload stays on the socket for the
                // handler chosen by its command.
                byte[] byInOut = new byte[HEADER_SIZE];

                // A read returning 0 or less skips translation and yields ERROR_FAIL_HANDLERES.
                if (socketConnection.Read(ref byInOut, HEADER_SIZE) > 0)
                {
                    iRetCode = TranslateLPSMsg(byInOut);
                }
            }
            catch (LLMSocketException lpse)
            {
                LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message,lpse);
                throw comErr;
            }
            
            return iRetCode;
        }

        /// <summary>
        /// This methods constructs a LPS Header with the given command and sends it out to the LPS
        /// if there is any extra data with it like a print job - then it is attached and send to the
        /// server as per the LPS requirement
        /// </summary>
        /// <param name="socketConnection">socket object to use to write data to</param>
        /// <param name="uiMagic">magic number to use</param>
        /// <param name="iCmd">LPS command</param>
        /// <param name="byData">any data buffer to send</param>
        /// <param name="iDataLen">the data buffer length</param>
        /// <returns> number of bytes written to the socket</returns>
        protected int ConstructLPSMsg(ISyncClientCommMethods socketConnection, 
                                      uint uiMagic, int iCmd, byte[] byData, int iDataLen)
        {
            try
            {
                // The message is header plus payload, e.g. a 10-byte login payload gives 26 bytes.
                byte[] byMsg = new byte[HEADER_SIZE+iDataLen];

                // 4 magic
                byte[] byMagic = BitConverter.GetBytes(uiMagic);
                // Header layout: bytes 0-3 magic, 4-7 command, 8-11 result, 12-15 payload length.
                // BitConverter writes each field in host byte order.
                byMagic.CopyTo(byMsg,0);

                // 12 hdr
                // 4 cmd
                byte[] byCmd = BitConverter.GetBytes(iCmd);
                byCmd.CopyTo(byMsg,4);

                // 4 result- zeroed
                byMsg[8]  = 0;
                byMsg[9]  = 0;
                byMsg[10] = 0;
                byMsg[11] = 0;

                // 4 data length
                byte[] byDatalen = BitConverter.GetBytes(iDataLen);
                byDatalen.CopyTo(byMsg,12);
			
                // add extra data if any!
                if (iDataLen > 0 && byData != null)
                {
                    // CopyTo copies all of byData, so it must be no longer than iDataLen.
                    byData.CopyTo(byMsg,HEADER_SIZE);
                }
			            
                // Returns the socket's write count; callers treat only a value above 0 as sent.
                return socketConnection.Write(byMsg,byMsg.Length);
            }
            catch (LLMSocketException lpse)
            {
                LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message,lpse);
                throw comErr;
            }
        }

        /// <summary>
        /// This methods takes the the full header and determines if the magic number is valid
        /// and then passes control to a processing function for any action to be taken for this
        /// command. The type of command is the 2nd 4 bytes of the byte array
        /// </summary>
        /// <param name="byMsg">tchar string</param>
        /// <returns> int same as read or write etc</returns>
        protected int TranslateLPSMsg(byte[] byMsg)
        {
            int iRetCode = ERROR_FAIL_TRANSLPS;

            try
            {            
                // build the first 4 bytes of magic
                byte[] byMagic = new byte[4];
                // The magic is checked before dispatch, so a header with any other magic is never
                // handed to ProcessCommand.
                Array.Copy(byMsg,0,byMagic,0,4);
                
                // validate the magic
                if (IsValidMagic(byMagic))
                {
                    // we know this is a legit LPS header - 
                    // hand control to the extending class to process if necessary
                    iRetCode = ProcessCommand(byMsg);
                }
                else
                {
                    iRetCode = ERROR_FAIL_INVALMAGIC;
                }
            }
            catch (LLMSocketException lpse)
            {
                LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message,lpse);
                throw comErr;
            }
            return iRetCode;
        }

        /// <summary>
        /// This methods checks the given first four bytes as magic 
        /// </summary>
        /// <param name="byMagic">byte[4]</param>
        /// <returns> if not equal return false else true</returns>
        private bool IsValidMagic(byte[] byMagic)
        {
            bool bRetVal = false;

            // Decoded in the same host byte order that ConstructLPSMsg used to encode it.
            try
            {
                // make an unsigned int out of it
                uint uiMagicCheck = BitConverter.ToUInt32(byMagic,0);
                

                // just check if it is the same
                if (uiMagicCheck == MAGIC_NUMBER)
                {
                    bRetVal = true;
                }
            }
            catch (LLMSocketException lpse)
            {
                LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message,lpse);
                throw comErr;
            }
            return bRetVal;
        }

        /// <summary>
        /// This methods is to be overridden by derived 
        /// class for individual actions as per the type of command received in the LPS 
        /// Message header. This will have all the commands as per the LPS command set
        /// </summary>
        /// <param name="byHeader">the header portion of the message in the buffer</param>
        /// <returns> no default implementation bool this always returns 0  </returns>
        protected virtual int ProcessCommand(byte[] byHeader)
        {
            // 0 equals ERROR_PROC_SUCCESS, so without an override every header with valid magic
            // counts as success.
            return 0;
        }

        /// <summary>
        /// This function converts the channel stream into a char array by reading in a buffer 
        /// </summary>
        /// <param name="socketConnection">the socket object to use</param>
        /// <param name="iMsgLen">the message length as given from the previous header</param>
        /// <returns> if there was some buffer read, the chars are returned in an array, else an array of null chars</returns>
        protected char[] GetStreamAsCharArray(ISyncClientCommMethods socketConnection, int iMsgLen)
        {
            // Both buffers are sized to iMsgLen up front; after a failed or empty read the
            // returned array keeps that length, filled with '\0'.
            char[] mcharBuf = new char[iMsgLen];
            byte[] byBuf = new byte[iMsgLen];

            try
            {
                if (socketConnection.IsConnected() &&
                    socketConnection.Read(ref byBuf, iMsgLen) > 0)
                {
                    // ASCII decoding turns bytes above 127 into '?'.
                    Encoding.ASCII.GetChars(byBuf, 0, byBuf.Length, mcharBuf, 0);
                }
            }
            catch (LLMSocketException lpse)
            {
                LLMLPSCommException comErr = new LLMLPSCommException(lpse.Message,lpse);
                throw comErr;
            }
            return mcharBuf;
        }





    }
}
