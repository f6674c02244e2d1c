using System;

namespace Quavifen.Interfaces
{
	/// <summary>
	/// Socket layer that the LPS communication class loads by reflection (implemented by
	/// Quavifen.LLMSocket.SyncClientComm).
	/// </summary>
	public interface ISyncClientCommMethods
	{
		bool ConnectSocket(string strAddr, int iPort);
		void DisconnectSocket();
		int Read(ref byte[] byReadIn, int iBytesToRead);
		int Write(byte[] bySendTo, int iSendSize);
		void GetConnectedInfo(out string strIPAddr, out int iPort);
		bool IsConnected();
	}
}
