using System;
using System.IO;
using System.Net.Sockets;
using proto.new_message;

/// <summary>
/// The game server connection over TCP. A message is its EType, its length and its body, each way.
/// </summary>
public class NetMgr : Singleton<NetMgr>
{
    private BinaryReader m_Reader;
    private BinaryWriter m_Writer;

    public void Connect(string ip, int port)
    {
        NetworkStream stream = new TcpClient(ip, port).GetStream();
        m_Reader = new BinaryReader(stream);
        m_Writer = new BinaryWriter(stream);
    }

    public void SendMessageToGameSvr(EType type, byte[] msg, Action<byte[]> callback)
    {
        m_Writer.Write((int)type);
        m_Writer.Write(msg.Length);
        m_Writer.Write(msg);
        m_Writer.Flush();
        m_Reader.ReadInt32();
        callback(m_Reader.ReadBytes(m_Reader.ReadInt32()));
    }
}
