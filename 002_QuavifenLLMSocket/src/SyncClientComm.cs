namespace Quavifen.LLMSocket{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using Quavifen.Exceptions;
	using Quavifen.Interfaces;

	public class SyncClientComm : SocketComm, ISyncClientCommMethods
	{
		protected Socket m_sockServer = null;

		/// <summary>
		/// Constructor, has no parameters or does any work.
		/// </summary>
		public SyncClientComm()
		{
		}

		/// <summary>
		/// Constructor. Connects a Synchronous Client Object to a remote 
		/// socket endpoint.
		/// </summary>
		/// <param name="strAddr">The address of the remote client, in string form.</param>
		/// <param name="iPort">The port the remote client is listening on.</param>
		public SyncClientComm(string strAddr, int iPort)
		{
			// Failures surface from this constructor as an LLMSocketException, so construction
			// itself can throw.
			ConnectSocket(strAddr, iPort);
		}

		/// <summary>
		/// Connects this Synchronous Client Communications Object to a remote 
		/// endpoint.
		/// </summary>
		/// <param name="strAddr">The address of the remote client, in string form.</param>
		/// <param name="iPort">The port the remote client is listening on.</param>
		/// <returns>True if a connection was established, false, otherwise.</returns>
		public bool ConnectSocket(string strAddr, int iPort)
		{
			bool bRetVal = false;
			IPHostEntry hostEntry = null;

			if(null != m_sockServer)
			{
				if(m_sockServer.Connected == true)
				{
					// An existing connection is closed before a new one is attempted, so at most
					// one socket is held. If resolving the new host or connecting then fails, the
					// object is left disconnected.
					DisconnectSocket();
				}
			}								

			//try to establish the remote endpoint for the socket
			try
			{
				//Get an IP Host Entry
				hostEntry = Dns.Resolve(strAddr);

				//Search the AddressList defined in the IPHostEntry stucture
				foreach(IPAddress ip in hostEntry.AddressList)
				{
					IPEndPoint ipe = new IPEndPoint(ip, iPort);
					Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					// Connect blocks, and a failed attempt throws. That exception leaves the loop,
					// so later addresses in the list are not tried, and the failure is rethrown as
					// an LLMSocketException.
					tempSocket.Connect(ipe);
					if(tempSocket.Connected == true)
					{
						// The socket is stored only after it has connected, so m_sockServer never
						// holds a socket that failed to connect.
						m_sockServer = tempSocket;
						bRetVal = true;
						break;
					}//end if (tempSocket.Connected
				}//end foreach
			}//end try
				catch(Exception e)
			{
				LLMSocketException se = new LLMSocketException(e.Message, e);
				bRetVal = false;
				throw se;
			}//end catch...
			// This is false only when the name resolved to no addresses, since any failed connect
			// throws instead.
			return bRetVal;
		}

		/// <summary>
		/// Disconnects this Synchronous Client Communications Object from its currently 
		/// connected endpoint.
		/// </summary>
		public void DisconnectSocket()
		{
			//close the data socket
			DisconnectSocket(m_sockServer);
			// The field is cleared even if the socket was not connected, so Read and Write then
			// return 0 rather than using a stale socket.
			m_sockServer = null;
		}

		/// <summary>
		/// Reads data from the established socket in a synchronous manner.
		/// </summary>
		/// <param name="byReadIn">Reference to a byte array that will store the 
		/// data recieved from the client.</param>
		/// <param name="iBytesToRead">The number of bytes to read in.</param>
		/// <returns>The number of bytes read in. On error throws an LLMSocketException.</returns>
		public int Read(ref byte[] byReadIn, int iBytesToRead)
		{
			return SyncRead(m_sockServer, ref byReadIn, iBytesToRead);
		}

		/// <summary>
		/// Write data to the established socket in a synchronous manner.
		/// </summary>
		/// <param name="bySendTo">Byte array, holding data to be sent to the client.</param>
		/// <param name="iSendSize">Number of bytes to send.</param>
		/// <returns>The number of bytes sent on success. On error throws an LLMSocketException.</returns>
		public int Write(byte[] bySendTo, int iSendSize)
		{
			return SyncWrite(m_sockServer, bySendTo, iSendSize);
		}

		/// <summary>
		/// Retrieves information regarding the connected client socket.
		/// </summary>
		/// <param name="strIPAddr">Reference to a string that will be filled with the 
		/// IP Address of the connected client.</param>
		/// <param name="iPort">Reference to the port on the client that this socket
		/// is connected to.</param>
		public void GetConnectedInfo(out string strIPAddr, out int iPort)
		{
			// These defaults are kept when no socket is held, which gives an empty address and
			// port 0.
			strIPAddr = "";
			iPort = 0;

			GetConnectedInfo(m_sockServer, out strIPAddr, out iPort);
		}

		/// <summary>
		/// Determines the connection state of the Socket Object.
		/// </summary>
		/// <returns>True if connected, false, otherwise.</returns>
		public bool IsConnected()
		{
			return IsConnected(m_sockServer);
		}
	}
}
