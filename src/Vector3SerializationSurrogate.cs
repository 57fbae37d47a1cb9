using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Lets SaveGame's BinaryFormatter write a Vector3 as its three components.
/// </summary>
public class Vector3SerializationSurrogate : ISerializationSurrogate
{
	public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
	{
		Vector3 vector = (Vector3)obj;
		info.AddValue("x", vector.x);
		info.AddValue("y", vector.y);
		info.AddValue("z", vector.z);
	}

	public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
	{
		// obj is a boxed Vector3, so changes go to an unboxed copy, which is what is returned and
		// kept by the formatter.
		Vector3 vector = (Vector3)obj;
		vector.x = info.GetSingle("x");
		vector.y = info.GetSingle("y");
		vector.z = info.GetSingle("z");
		return vector;
	}
}
