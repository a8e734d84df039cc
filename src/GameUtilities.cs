using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

//--
// Binary (BinaryFormatter) serialisation of save objects, for sending them to and loading them from the server
//--
public static class GameUtilities
{
    public static byte[] ObjectToByteArray(object obj)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, obj);
            return stream.ToArray();
        }
    }

    public static object ByteArrayToObject(byte[] bytes)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            return formatter.Deserialize(stream);
        }
    }
}
