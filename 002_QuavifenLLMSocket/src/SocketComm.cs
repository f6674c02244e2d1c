namespace Quavifen.LLMSocket{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using Quavifen.Exceptions;

	public class SocketComm
	{
		/// <summary>
		/// Sentinel assigned to the return value just before an exception is thrown, so it never
		/// reaches a caller.
		/// </summary>
		protected int GENERAL_SOCKET_EXCEPTION = -1;

		protected int m_iLastErrCode = 0;
		protected string m_strLastErrMsg = "";

		public SocketComm()
		{
		}

		/// <summary>
		/// Protected function. Disconnects the passed Socket Object from its connected endpoint.
		/// </summary>
		/// <param name="sockActive">The Socket to Disconnect.</param>
		protected void DisconnectSocket(Socket sockActive)
		{
			// A null or already disconnected socket is ignored without error, so calling this
			// twice is harmless.
			if(null != sockActive)
			{
				if(sockActive.Connected == true)
				{
					try
					{
						// Shutdown runs before Close so that both directions are ended before the
						// handle is released. Any failure from either call is rethrown as an
						// LLMSocketException.
						sockActive.Shutdown(SocketShutdown.Both);
						sockActive.Close();
					}
						catch(Exception e)
					{
						LLMSocketException se = new LLMSocketException(e.Message, e);
						throw se;
					}
				}
			}
		}

		/// <summary>
		/// Protected function. Reads data in a synchronous manner from the given 
		/// Socket object.
		/// </summary>
		/// <param name="sockActive">The active Socket to read data from.</param>
		/// <param name="byReadIn">Reference to a byte array, where data read from the 
		/// socket is stored into.</param>
		/// <param name="iBytesToRead">The number of bytes to read in</param>
		/// <returns>The number of bytes read. On error throws an LLMSocketException.</returns>
		protected int SyncRead(Socket sockActive, ref byte[] byReadIn, int iBytesToRead)
		{
			int iRetVal = 0;
			// With a null or disconnected socket nothing is read and 0 is returned, the same count
			// a closed peer would give.
			if(null != sockActive)
			{
				if(sockActive.Connected == true)
				{
					try
					{
						while(iRetVal < iBytesToRead)
						{
							// Receive may return fewer bytes than asked, so the loop keeps reading
							// into the next free offset until iBytesToRead bytes have arrived. For
							// example, asking for 100 and getting 60 then 40 takes two passes.
							int iRead = sockActive.Receive(byReadIn, iRetVal, iBytesToRead - iRetVal, SocketFlags.None);
							// A zero-byte receive means the remote side closed the connection, so
							// the loop stops and the caller gets a count below iBytesToRead
							// instead of looping forever.
							if(iRead == 0)
							{
								break;
							}
							iRetVal += iRead;
						}
					}
						catch(Exception e)
					{
						LLMSocketException se = new LLMSocketException(e.Message, e);
						// This assignment is never returned because the exception is thrown right
						// after it; callers only ever see the exception.
						iRetVal = GENERAL_SOCKET_EXCEPTION;
						throw se;
					}
				}
			}

			//return the bytes read 
			return iRetVal;
		}

		/// <summary>
		/// Protected function. Writes data in a synchronous manner to the given Socket Object.
		/// </summary>
		/// <param name="sockActive">The active socket to send to.</param>
		/// <param name="bySendTo">The buffer holding the data to write to the Socket.</param>
		/// <param name="iSendSize">The number of bytes to send to the socket.</param>
		/// <returns>The number of bytes sent. On error throws an LLMSocketException.</returns>
		protected int SyncWrite(Socket sockActive, byte[] bySendTo, int iSendSize)
		{
			int iRetVal = 0;
			if(null != sockActive)
			{
				if(sockActive.Connected == true)
				{
					try
					{
						while(iRetVal < iSendSize)
						{
							// Send may accept only part of the buffer, so each pass resends from
							// the offset just reached. There is no zero-return exit here, unlike
							// the read loop.
							iRetVal += sockActive.Send(bySendTo, iRetVal, iSendSize - iRetVal, SocketFlags.None);
						}
					}
						catch(Exception e)
					{
						LLMSocketException se = new LLMSocketException(e.Message, e);
						iRetVal = GENERAL_SOCKET_EXCEPTION;
						throw se;
					}
				}
			}

			//return the bytes sent
			return iRetVal;
		}

		/// <summary>
		/// Protected function. Retrieves information regarding the socket and endpoint 
		/// currently connected to.
		/// </summary>
		/// <param name="sockActive">The Socket to retrieve information about.</param>
		/// <param name="strIPAddr">Reference to a string that will be filled with the 
		/// IP Address of the connected client.</param>
		/// <param name="iPort">Reference to the port on the connected client, that
		/// this Socket is connected to.</param>
		protected void GetConnectedInfo(Socket sockActive, out string strIPAddr, out int iPort)
		{
			strIPAddr = "";
			iPort = 0;
			if(null != sockActive)
			{
				// The cast assumes an IP endpoint. RemoteEndPoint on a socket that was never
				// connected can throw, and that error is not wrapped in LLMSocketException.
				strIPAddr = ((IPEndPoint)sockActive.RemoteEndPoint).Address.ToString();
				iPort = ((IPEndPoint)sockActive.RemoteEndPoint).Port;
			}
		}

		/// <summary>
		/// Protected function. Determines the connection state of the target Socket.
		/// </summary>
		/// <param name="sockActive">The Socket to determine connection state on.</param>
		/// <returns>True if the given Socket is connected to an endpoint, false, 
		/// otherwise.</returns>
		protected bool IsConnected(Socket sockActive)
		{
			bool bRetVal = false;
			if(null != sockActive)
			{
				bRetVal = sockActive.Connected;
			}
			return bRetVal;
		}

		/// <summary>
		/// Protected function. This method is called to set the error code 
		/// and error message from the last SocketException thrown.
		/// </summary>
		/// <param name="iErrCode">The Error Code to store resulting from the SocketException</param>
		/// <param name="strErrMsg">The Error Message to store resulting from the SocketException</param>
		protected void SetLastSockError(int iErrCode, String strErrMsg)
		{
			m_iLastErrCode = iErrCode;
			m_strLastErrMsg = strErrMsg;
		}

	}
}
