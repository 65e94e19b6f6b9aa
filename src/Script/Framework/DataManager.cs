/*
 * Reads and writes binary files whose whole contents are AES encrypted. FileLoad decrypts a file
 * into _arrayBuffer and resets the read cursor. The ReadBuffer overloads then pull values off the
 * buffer in sequence, each advancing the cursor by the value's byte size. WriteBuffer overloads
 * append raw bytes to _lstbBuffer. FileSave encrypts those bytes into a file and empties the list.
 * There are no type tags, so values must be read back in the same order and with the same types as
 * written.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

public class DataManager : SingletoneMonobehaviour<DataManager>
{
	/// <summary>
	/// Decrypted contents of the last loaded file.
	/// </summary>
	byte[]	_arrayBuffer;
	/// <summary>
	/// Offset of the next unread byte in _arrayBuffer.
	/// </summary>
	int		_nBufferReadPos;

	/// <summary>
	/// Bytes waiting for the next FileSave. The first WriteBuffer call creates this list.
	/// </summary>
	List<byte> _lstbBuffer;

	/// <summary>
	/// Used by both FileLoad and FileSave. Its UTF-8 bytes become the AES key, so with a 256-bit
	/// key size it must encode to exactly 32 bytes.
	/// </summary>
	string	_strKey = "YOUR_32_CHARACTER_AES_KEY_HERE__";

	public bool	FileLoad(string strFileName)
	{
		// A missing file gives false rather than an exception.
		if (File.Exists(strFileName) == false)
			return false;

		FileStream	file;
		file = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
		if (file == null)
			return false;

		// The whole file is read into memory in one call.
		byte[]	strDecrypt = new byte[file.Length];
		file.Read(strDecrypt, 0, (int)file.Length);

		// strDecrypt holds the file's encrypted bytes, and strEncrypt holds the decrypted result.
		// A file that was not written with this key throws here instead of returning false.
		byte[]	strEncrypt = AES_decrypt(strDecrypt, _strKey);

		// Replacing the buffer and resetting the cursor discards any unread data from a previously
		// loaded file.
		_arrayBuffer = strEncrypt;
		_nBufferReadPos = 0;

		file.Close();

		return true;
	}

	/// <summary>
	/// AES-256 in CBC mode with PKCS7 padding, where Rijndael with a 128-bit block is AES. The
	/// settings must match AES_encrypt exactly for saved files to load.
	/// </summary>
	public byte[]	AES_decrypt(byte[] Input, string key) 
	{ 
		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 128;
		RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.Padding = PaddingMode.PKCS7;

		RijndaelCipher.Key = System.Text.Encoding.UTF8.GetBytes(key);
		// This is the same fixed IV that AES_encrypt uses, which lets FileLoad read what FileSave
		// wrote.
		RijndaelCipher.IV = new byte[16];

		System.Security.Cryptography.ICryptoTransform ICryptoTransform = RijndaelCipher.CreateDecryptor();

		byte[] DecryptArr = null;
		using (System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream())
		{
			// Disposing the CryptoStream at the end of this block flushes the final block and
			// removes padding. That is why ToArray runs only afterwards; reading earlier would
			// drop the last block.
			using (System.Security.Cryptography.CryptoStream CryptoStream = new System.Security.Cryptography.CryptoStream(MemoryStream, ICryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write))
			{
				CryptoStream.Write(Input, 0, Input.Length); 
			}
			
			DecryptArr = MemoryStream.ToArray();
		}

		return DecryptArr;
	}

	/// <summary>
	/// Becomes true once the cursor reaches or passes the end of the buffer. A loader can loop on
	/// it after FileLoad.
	/// </summary>
	public bool IsBufferEnd()
	{
		if (_arrayBuffer.Length <= _nBufferReadPos)
			return true;

		return false;
	}


	public bool	ReadBuffer(out int value)
	{
		// Each overload first checks that its value's bytes remain. With a 10-byte buffer and the
		// cursor at 8, an int needs 12 bytes and fails. On failure it returns false with MinValue
		// and leaves the cursor unchanged.
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 4)
		{
			value = int.MinValue;
			return false;
		}

		// BitConverter uses the machine's byte order, the same as WriteBuffer, so files round-trip
		// on platforms with the same endianness.
		value = BitConverter.ToInt32(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(int);

		return true;
	}

	public bool	ReadBuffer(out long value)
	{
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 8)
		{
			value = long.MinValue;
			return false;
		}

		value = BitConverter.ToInt64(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(long);

		return true;
	}

	public bool	ReadBuffer(out ulong value)
	{
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 8)
		{
			value = ulong.MinValue;
			return false;
		}

		value = BitConverter.ToUInt64(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(ulong);

		return true;
	}

	public bool	ReadBuffer(out double value)
	{
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 8)
		{
			value = double.MinValue;
			return false;
		}

		value = BitConverter.ToDouble(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(Double);

		return true;
	}

	public bool	ReadBuffer(out float value)
	{
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 4)
		{
			value = float.MinValue;
			return false;
		}

		value = BitConverter.ToSingle(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(float);

		return true;
	}


	public bool	ReadBuffer(out char value)
	{
		// A char takes 2 bytes as a UTF-16 code unit, matching WriteBuffer(char).
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 2)
		{
			value = char.MinValue;
			return false;
		}

		value = BitConverter.ToChar(_arrayBuffer, _nBufferReadPos);

		_nBufferReadPos += sizeof(char);

		return true;
	}

	public bool	ReadBuffer(out Byte value)
	{
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + 1)
		{
			value = Byte.MinValue;
			return false;
		}

		value = (Byte)_arrayBuffer.GetValue(_nBufferReadPos);

		_nBufferReadPos += sizeof(Byte);

		return true;
	}
	
	public bool	ReadBuffer(out byte[] value, int nReadSize)
	{
		// Reads a caller-given number of raw bytes. No length prefix is stored for them.
		if (_arrayBuffer != null && _arrayBuffer.Length < _nBufferReadPos + nReadSize)
		{
			value = null;
			return false;
		}

		value = new byte[nReadSize];

		Array.Copy(_arrayBuffer, _nBufferReadPos, value, 0, nReadSize);

		_nBufferReadPos += nReadSize;

		return true;
	}

	public bool	ReadBuffer(out string value)
	{

		int	nLength;
		// Strings are a 4-byte char count followed by 2 bytes per char. "ab" takes 4 + 4 = 8
		// bytes. A negative count makes the array allocation throw.
		if (ReadBuffer(out nLength) == false)
		{
			value = null;
			return false;
		}
		Char[]	temporary = new Char[nLength];

		for (int i = 0; i < nLength; ++i)
		{
			// If the buffer runs out partway, false is returned and the cursor stays past the
			// chars already read.
			if (ReadBuffer(out temporary[i]) == false)
			{
				value = null;
				return false;
			}
		}

		value = new String(temporary);

		return true;
	}

	/// <summary>
	/// Encrypts everything appended since the last save and writes it out.
	/// </summary>
	public bool	FileSave(string strFileName)
	{
		FileStream	file;
		// FileMode.Create replaces any existing file.
		file = new FileStream(strFileName, FileMode.Create, FileAccess.Write);

		if (file == null)
			return false;

		byte[] strByte;

		// At least one WriteBuffer call must come first, because _lstbBuffer is null until then.
		strByte = _lstbBuffer.ToArray();

		byte[] strEncrypt = AES_encrypt(strByte, _strKey);

		file.Write(strEncrypt, 0, strEncrypt.Length);
		// Clearing the list here means the next save holds only values written after this one.
		_lstbBuffer.Clear();

		file.Close();

		return true;
	}

	public byte[] AES_encrypt(byte[] Input, string key)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 128;
		RijndaelCipher.Mode = System.Security.Cryptography.CipherMode.CBC;
		RijndaelCipher.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		RijndaelCipher.Key = System.Text.Encoding.UTF8.GetBytes(key);
		RijndaelCipher.IV = new byte[16];

		// The key and IV passed here are the ones just assigned, mirroring AES_decrypt.
		System.Security.Cryptography.ICryptoTransform ICryptoTransform = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key, RijndaelCipher.IV);

		byte[] EncryptArr = null;
		using (System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream())
		{
			// As in AES_decrypt, the final padded block is written only when the CryptoStream is
			// disposed, before ToArray.
			using (System.Security.Cryptography.CryptoStream CryptoStream = new System.Security.Cryptography.CryptoStream(MemoryStream, ICryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write))
			{
				CryptoStream.Write(Input, 0, Input.Length); 
			}
			
			EncryptArr = MemoryStream.ToArray();
		}

		return EncryptArr ;
	}

	public void	WriteBuffer(int value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		// Every WriteBuffer overload creates the list on first use. Each one appends
		// BitConverter's bytes in the same layout its ReadBuffer counterpart expects.
		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(long value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(ulong value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(double value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(float value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(char value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.AddRange(BitConverter.GetBytes(value));
	}
	public void	WriteBuffer(Byte value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		_lstbBuffer.Add(value);
	}

	public void WriteBuffer(byte[] value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		// No length is written, so the reader must already know the size to pass to ReadBuffer(out
		// byte[], int).
		_lstbBuffer.AddRange(value);
	}

	public void	WriteBuffer(String value)
	{
		if (_lstbBuffer == null)
			_lstbBuffer = new List<byte>();

		// A null string throws here. Each char is written as a 2-byte UTF-16 code unit after the
		// int count, matching ReadBuffer(out string).
		Char[]	arValues = value.ToCharArray();

		//길이
		_lstbBuffer.AddRange(BitConverter.GetBytes(arValues.Length));

		//본문
		for (int i = 0; i < arValues.Length; ++i)
			_lstbBuffer.AddRange(BitConverter.GetBytes(arValues[i]));
	}
}
