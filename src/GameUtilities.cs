using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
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
        formatter.Binder = new SaveTypesBinder();
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            return formatter.Deserialize(stream);
        }
    }

    // The bytes come from the server, so only the game's own types and the plain values and
    // collections they hold are built from them; any other type stops the read.
    class SaveTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsSaveType(type))
            {
                throw new SerializationException("Not a save type: " + typeName);
            }
            return type;
        }

        static bool IsSaveType(Type type)
        {
            if (type.IsArray)
            {
                return IsSaveType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                bool isCollection = definition == typeof(List<>) || definition == typeof(Dictionary<,>) || definition == typeof(KeyValuePair<,>);
                bool isDictionaryComparer = definition.Assembly == typeof(object).Assembly && definition.Name.EndsWith("EqualityComparer`1");
                return (isCollection || isDictionaryComparer) && Array.TrueForAll(type.GetGenericArguments(), IsSaveType);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                || type.Assembly == typeof(GameUtilities).Assembly;
        }
    }
}
