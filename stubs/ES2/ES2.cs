// Stand-in for Easy Save 2 (ES2): one file holds many tags, addressed as "file?encrypt=true&password=P&tag=T".
// Each value is kept encrypted with its password (AES, key from PBKDF2); Load of a missing tag, of another type or
// with another password throws. LoadRaw and SaveRaw read and write the whole file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class ES2GlobalSettings
{
	public static string defaultEncryptionPassword = "es2-standin-password";
}

public static class ES2
{
	static readonly byte[] Salt = Encoding.UTF8.GetBytes("ES2 stand-in salt");

	static (string file, string password, string tag) Parse(string path)
	{
		int q = path.IndexOf('?');
		if (q < 0) return (path, null, null);
		var args = new Dictionary<string, string>();
		foreach (var pair in path.Substring(q + 1).Split('&'))
		{
			var kv = pair.Split(new[] { '=' }, 2);
			args[kv[0]] = kv.Length > 1 ? kv[1] : "";
		}
		args.TryGetValue("encrypt", out var encrypt);
		args.TryGetValue("password", out var password);
		args.TryGetValue("tag", out var tag);
		return (path.Substring(0, q), encrypt == "true" ? password : null, tag);
	}

	static Dictionary<string, byte[]> Read(string file)
	{
		var tags = new Dictionary<string, byte[]>();
		if (!File.Exists(file)) return tags;
		using (var r = new BinaryReader(File.OpenRead(file)))
			while (r.BaseStream.Position < r.BaseStream.Length)
				tags[r.ReadString()] = r.ReadBytes(r.ReadInt32());
		return tags;
	}

	static void Write(string file, Dictionary<string, byte[]> tags)
	{
		using (var w = new BinaryWriter(File.Create(file)))
			foreach (var kv in tags)
			{
				w.Write(kv.Key);
				w.Write(kv.Value.Length);
				w.Write(kv.Value);
			}
	}

	static Aes Cipher(string password)
	{
		var aes = Aes.Create();
		aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, Salt, 1000, HashAlgorithmName.SHA256, 32);
		return aes;
	}

	public static void Save<T>(T value, string path)
	{
		var (file, password, tag) = Parse(path);
		var ms = new MemoryStream();
		using (var w = new BinaryWriter(ms))
		{
			w.Write(typeof(T).FullName);
			switch (value)
			{
				case long l: w.Write(l); break;
				case int i: w.Write(i); break;
				case bool b: w.Write(b); break;
				case string s: w.Write(s); break;
				// Only long, int, bool and string are stored, and any other type throws
				// NotSupportedException here, whereas Easy Save 2 also saves types such as Unity
				// vectors, arrays and lists.
				default: throw new NotSupportedException(typeof(T).Name);
			}
		}
		byte[] data = ms.ToArray();
		if (password != null)
			using (var aes = Cipher(password))
			{
				aes.GenerateIV();
				var sealedData = aes.EncryptCbc(data, aes.IV);
				data = new byte[16 + sealedData.Length];
				aes.IV.CopyTo(data, 0);
				sealedData.CopyTo(data, 16);
			}
		var tags = Read(file);
		tags[tag] = data;
		Write(file, tags);
	}

	public static T Load<T>(string path)
	{
		var (file, password, tag) = Parse(path);
		if (!Read(file).TryGetValue(tag, out var data)) throw new KeyNotFoundException("No tag " + tag + " in " + file);
		if (password != null)
			using (var aes = Cipher(password))
				data = aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
		using (var r = new BinaryReader(new MemoryStream(data)))
		{
			if (r.ReadString() != typeof(T).FullName) throw new InvalidCastException("Tag " + tag + " does not hold a " + typeof(T).Name);
			object value;
			if (typeof(T) == typeof(long)) value = r.ReadInt64();
			else if (typeof(T) == typeof(int)) value = r.ReadInt32();
			else if (typeof(T) == typeof(bool)) value = r.ReadBoolean();
			else value = r.ReadString();
			return (T)value;
		}
	}

	public static bool Exists(string path)
	{
		var (file, _, tag) = Parse(path);
		return tag == null ? File.Exists(file) : Read(file).ContainsKey(tag);
	}

	public static byte[] LoadRaw(string path) => File.ReadAllBytes(Parse(path).file);

	public static void SaveRaw(byte[] bytes, string path) => File.WriteAllBytes(Parse(path).file, bytes);
}
