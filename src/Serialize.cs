/*
 * protobuf-net round trip. GetProtocolBuffer writes the message to a fresh stream and returns its
 * bytes, and Gamelogic_Deserialize reads a T from the whole array.
 */
using System.IO;
using ProtoBuf;

public static class Serialize
{
    public static byte[] GetProtocolBuffer<T>(T msg)
    {
        MemoryStream stream = new MemoryStream();
        Serializer.Serialize(stream, msg);
        return stream.ToArray();
    }

    public static T Gamelogic_Deserialize<T>(byte[] bytes)
    {
        return Serializer.Deserialize<T>(new MemoryStream(bytes));
    }
}
