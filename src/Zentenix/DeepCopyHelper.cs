/*
 * Makes a deep copy by serializing the value with BinaryFormatter into a memory stream and
 * deserializing a new object graph from it; T and everything it reaches must be serializable, or
 * the formatter throws.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zentenix
{
    public static class DeepCopyHelper
    {
        /// <summary>  
        /// 深いコピー  
        /// </summary>  
        public static T DeepCopy<T>(T target)
        {
            T result;
            var binaryFormatter = new BinaryFormatter();

            var memoryStream = new MemoryStream();
            try
            {
                binaryFormatter.Serialize(memoryStream, target);
                // Serialize leaves the position at the end, so the stream has to be rewound before
                // reading it back.
                memoryStream.Position = 0;
                result = (T)binaryFormatter.Deserialize(memoryStream);
            }
            finally
            {
                memoryStream.Close();
            }
            return result;
        }
    }
}
