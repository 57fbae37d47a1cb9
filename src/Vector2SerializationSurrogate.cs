using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Lets SaveGame's BinaryFormatter write a Vector2 as its two components.
/// </summary>
public class Vector2SerializationSurrogate : ISerializationSurrogate
{
	public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
	{
		Vector2 vector = (Vector2)obj;
		info.AddValue("x", vector.x);
		info.AddValue("y", vector.y);
	}

	public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
	{
		Vector2 vector = (Vector2)obj;
		vector.x = info.GetSingle("x");
		vector.y = info.GetSingle("y");
		return vector;
	}
}
