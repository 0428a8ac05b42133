/*
 * Extension form of the same BinaryFormatter round trip for any object. It returns an untyped copy
 * that the caller has to cast, and it closes the stream even when a step throws.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zentenix
{
    internal static class DeepCopyUtils
    {
        public static object DeepCopy(this object target)
        {
            object result;
            var binaryFormatter = new BinaryFormatter();

            var memoryStream = new MemoryStream();
            try
            {
                binaryFormatter.Serialize(memoryStream, target);
                memoryStream.Position = 0;
                result = binaryFormatter.Deserialize(memoryStream);
            }
            finally
            {
                memoryStream.Close();
            }
            return result;
        }
    }
}
