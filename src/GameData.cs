using System;
using System.IO;

/// <summary>
/// The cloud-save slot: the exported save data with its state and playing time, packed to bytes for the saved game.
/// </summary>
public class GameData
{
	public string Name;
	public string Data = string.Empty;
	public string State = string.Empty;
	public TimeSpan TotalPlayingTime;

	public GameData(string name)
	{
		Name = name;
	}

	public byte[] ToBytes()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(Name);
				writer.Write(TotalPlayingTime.Ticks);
				writer.Write(Data);
			}
			return stream.ToArray();
		}
	}

	public static GameData FromBytes(byte[] bytes)
	{
		using (var reader = new BinaryReader(new MemoryStream(bytes)))
		{
			var slot = new GameData(reader.ReadString());
			slot.TotalPlayingTime = new TimeSpan(reader.ReadInt64());
			slot.Data = reader.ReadString();
			return slot;
		}
	}
}
