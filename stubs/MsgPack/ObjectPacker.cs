// Stand-in for the MsgPack library's ObjectPacker (MsgPack.ObjectPacker): plain .NET code that packs
// the client's request and response classes by reflection and hands the MessagePack encoding itself
// to the served MessagePack package (MessagePackWriter / MessagePackReader).
//
// Wire format:
//   class or struct  -> map, one entry per public instance field (inherited ones included, [NonSerialized]
//                       left out), keyed by the field name (str), value packed by these rules
//   null             -> nil
//   bool             -> bool
//   integer types    -> int (smallest MessagePack int form)
//   enum             -> int, its underlying number
//   float / double   -> float32 / float64
//   string           -> str (UTF-8)
//   byte[]           -> bin
//   other arrays, List<T>, any IList -> array
//   IDictionary      -> map (keys packed by these rules)
// Unpacking reads a map into a new instance of the wanted class, sets the fields by name, skips keys
// the class has no field for and leaves nil as null (or the default of a value type). Numbers are
// converted to the field's type (int, long, float, double, enum...).
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using MessagePack;

namespace MsgPack
{
	public class ObjectPacker
	{
		public byte[] Pack(object o)
		{
			var buffer = new ArrayBufferWriter<byte>();
			var writer = new MessagePackWriter(buffer);
			Write(ref writer, o);
			writer.Flush();
			return buffer.WrittenSpan.ToArray();
		}

		public object Unpack(Type type, byte[] buf)
		{
			var reader = new MessagePackReader(new ReadOnlyMemory<byte>(buf));
			return Read(ref reader, type);
		}

		public T Unpack<T>(byte[] buf)
		{
			return (T)Unpack(typeof(T), buf);
		}

		static FieldInfo[] FieldsOf(Type type)
		{
			var list = new List<FieldInfo>();
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
				{
					list.Add(f);
				}
			}
			return list.ToArray();
		}

		static void Write(ref MessagePackWriter writer, object o)
		{
			if (o == null)
			{
				writer.WriteNil();
				return;
			}
			Type type = o.GetType();
			if (type.IsEnum)
			{
				o = Convert.ChangeType(o, Enum.GetUnderlyingType(type));
				type = o.GetType();
			}
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: writer.Write((bool)o); return;
				case TypeCode.SByte: writer.Write((sbyte)o); return;
				case TypeCode.Byte: writer.Write((byte)o); return;
				case TypeCode.Int16: writer.Write((short)o); return;
				case TypeCode.UInt16: writer.Write((ushort)o); return;
				case TypeCode.Int32: writer.Write((int)o); return;
				case TypeCode.UInt32: writer.Write((uint)o); return;
				case TypeCode.Int64: writer.Write((long)o); return;
				case TypeCode.UInt64: writer.Write((ulong)o); return;
				case TypeCode.Char: writer.Write((char)o); return;
				case TypeCode.Single: writer.Write((float)o); return;
				case TypeCode.Double: writer.Write((double)o); return;
				case TypeCode.Decimal: writer.Write((double)(decimal)o); return;
				case TypeCode.String: writer.Write((string)o); return;
				case TypeCode.DateTime: writer.Write(((DateTime)o).Ticks); return;
			}
			if (o is byte[] bytes)
			{
				writer.Write(new ReadOnlySpan<byte>(bytes));
				return;
			}
			if (o is IDictionary dict)
			{
				writer.WriteMapHeader(dict.Count);
				foreach (DictionaryEntry e in dict)
				{
					Write(ref writer, e.Key);
					Write(ref writer, e.Value);
				}
				return;
			}
			if (o is IList list)
			{
				writer.WriteArrayHeader(list.Count);
				foreach (var item in list)
				{
					Write(ref writer, item);
				}
				return;
			}
			FieldInfo[] fields = FieldsOf(type);
			writer.WriteMapHeader(fields.Length);
			foreach (var f in fields)
			{
				writer.Write(f.Name);
				Write(ref writer, f.GetValue(o));
			}
		}

		static object Read(ref MessagePackReader reader, Type type)
		{
			if (reader.TryReadNil())
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			Type nullable = Nullable.GetUnderlyingType(type);
			if (nullable != null)
			{
				type = nullable;
			}
			if (type == typeof(object))
			{
				return ReadAny(ref reader);
			}
			if (type.IsEnum)
			{
				if (reader.NextMessagePackType == MessagePackType.String)
				{
					return Enum.Parse(type, reader.ReadString());
				}
				return Enum.ToObject(type, ReadNumber(ref reader, Enum.GetUnderlyingType(type)));
			}
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean:
					if (reader.NextMessagePackType == MessagePackType.Boolean)
					{
						return reader.ReadBoolean();
					}
					return Convert.ToInt64(ReadNumber(ref reader, typeof(long))) != 0;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
				case TypeCode.Char:
					return ReadNumber(ref reader, type);
				case TypeCode.String:
					if (reader.NextMessagePackType == MessagePackType.Binary)
					{
						return Encoding.UTF8.GetString(reader.ReadBytes().Value.ToArray());
					}
					if (reader.NextMessagePackType != MessagePackType.String)
					{
						return Convert.ToString(ReadAny(ref reader), System.Globalization.CultureInfo.InvariantCulture);
					}
					return reader.ReadString();
				case TypeCode.DateTime:
					return new DateTime(reader.ReadInt64());
			}
			if (type == typeof(byte[]))
			{
				switch (reader.NextMessagePackType)
				{
					case MessagePackType.Binary:
						return reader.ReadBytes().Value.ToArray();
					case MessagePackType.String:
						return Encoding.UTF8.GetBytes(reader.ReadString());
				}
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				int count = reader.ReadArrayHeader();
				Array array = Array.CreateInstance(element, count);
				for (int i = 0; i < count; i++)
				{
					array.SetValue(Read(ref reader, element), i);
				}
				return array;
			}
			if (typeof(IDictionary).IsAssignableFrom(type))
			{
				Type keyType = typeof(object);
				Type valueType = typeof(object);
				if (type.IsGenericType)
				{
					Type[] args = type.GetGenericArguments();
					keyType = args[0];
					valueType = args[1];
				}
				var dict = (IDictionary)Activator.CreateInstance(type);
				int count = reader.ReadMapHeader();
				for (int i = 0; i < count; i++)
				{
					object key = Read(ref reader, keyType);
					dict[key] = Read(ref reader, valueType);
				}
				return dict;
			}
			if (typeof(IList).IsAssignableFrom(type))
			{
				Type element = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
				var list = (IList)Activator.CreateInstance(type);
				int count = reader.ReadArrayHeader();
				for (int i = 0; i < count; i++)
				{
					list.Add(Read(ref reader, element));
				}
				return list;
			}
			object o = Activator.CreateInstance(type);
			int fieldCount = reader.ReadMapHeader();
			for (int i = 0; i < fieldCount; i++)
			{
				string name = reader.NextMessagePackType == MessagePackType.String
					? reader.ReadString()
					: Convert.ToString(ReadAny(ref reader), System.Globalization.CultureInfo.InvariantCulture);
				FieldInfo f = name == null ? null : type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (f == null || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly)
				{
					reader.Skip();
					continue;
				}
				f.SetValue(o, Read(ref reader, f.FieldType));
			}
			return o;
		}

		static object ReadNumber(ref MessagePackReader reader, Type type)
		{
			object value;
			switch (reader.NextMessagePackType)
			{
				case MessagePackType.Float:
					value = reader.ReadDouble();
					break;
				case MessagePackType.Integer:
					if (reader.NextCode == MessagePackCode.UInt64)
					{
						value = reader.ReadUInt64();
					}
					else
					{
						value = reader.ReadInt64();
					}
					break;
				case MessagePackType.Boolean:
					value = reader.ReadBoolean() ? 1L : 0L;
					break;
				case MessagePackType.String:
					value = double.Parse(reader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
					break;
				default:
					throw new FormatException("MessagePack " + reader.NextMessagePackType + " cannot be read as " + type.Name);
			}
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static object ReadAny(ref MessagePackReader reader)
		{
			switch (reader.NextMessagePackType)
			{
				case MessagePackType.Nil:
					reader.ReadNil();
					return null;
				case MessagePackType.Boolean:
					return reader.ReadBoolean();
				case MessagePackType.Integer:
					if (reader.NextCode == MessagePackCode.UInt64)
					{
						return reader.ReadUInt64();
					}
					return reader.ReadInt64();
				case MessagePackType.Float:
					return reader.ReadDouble();
				case MessagePackType.String:
					return reader.ReadString();
				case MessagePackType.Binary:
					return reader.ReadBytes().Value.ToArray();
				case MessagePackType.Array:
					{
						int count = reader.ReadArrayHeader();
						var list = new List<object>(count);
						for (int i = 0; i < count; i++)
						{
							list.Add(ReadAny(ref reader));
						}
						return list;
					}
				case MessagePackType.Map:
					{
						int count = reader.ReadMapHeader();
						var dict = new Dictionary<object, object>(count);
						for (int i = 0; i < count; i++)
						{
							object key = ReadAny(ref reader);
							dict[key] = ReadAny(ref reader);
						}
						return dict;
					}
				default:
					reader.Skip();
					return null;
			}
		}
	}
}
