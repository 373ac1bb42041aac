using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

/// <summary> XML IO template class </summary>
public class Xml<T>
{
	/// <summary>
	/// These fields hold one open file at a time, so one instance serves one read or write at a
	/// time.
	/// </summary>
	private StreamWriter _writer 	= null;
	private TextReader	_reader 	= null;


    /// <summary>
    /// Serializes pData to XML and writes it to tPath/tFileName, replacing any existing file.
    /// </summary>
	public bool Write(string tPath, string tFileName, T pData)
	{
		// 파일을 쓰기 속성으로 오픈
		OpenSaveFileForWrite(tPath, tFileName);

		// 클래스를 파일로 씀
		WriteData(pData);

		// 사용이 끝난 Writer를 닫음.
		_writer.Close();

		return true;
	}


	/// <summary>
	/// Reads tPath/tFileName and deserializes it; returns the default value when the file is missing.
	/// </summary>
	public T Read(string tPath, string tFileName)
	{
		// 파일을 읽기 속성으로 오픈
		// 오픈한 파일이 없다면 NULL을 리턴
		if (!OpenSaveFileForRead(tPath, tFileName))
		{
			// A missing file is not an error: callers get null for reference types.
			return default(T);
		}

		// 파일로부터 클래스를 읽어옴
		T data = DeserializeGame(_reader);

		// 사용이 끝난 Reader를 닫음.
		_reader.Close();

		// 클래스를 리턴.
		return data;
	}


	/// <summary> textasset으로 전달된 대상을 읽어 class로 리턴. </summary>
	public T ReadFromResources(string tPath)
	{
		TextAsset asset = (TextAsset)ResMgr.Load(tPath);
		// A TextAsset is read from memory, with no file on disk needed.
		_reader = new StringReader(asset.text);

		// 파일로부터 클래스를 읽어옴
		T data = DeserializeGame(_reader);

		// 사용이 끝난 Reader를 닫음.
		_reader.Close();

		// 클래스를 리턴.
		return data;
	}


	/*--------------*/
	/* Process Data */
	/*--------------*/

	/// <summary>
	/// FileInfo to open the file for writing
	/// </summary>
	/// <param name="tPath"> directory </param>
	/// <param name="tFileName"> file name </param>
	private void OpenSaveFileForWrite(string tPath, string tFileName)
	{
		FileInfo gameDataFile = new FileInfo(tPath + "/" + tFileName);

		if(!gameDataFile.Exists)
		{
			_writer = gameDataFile.CreateText();
		}
		else
		{
			gameDataFile.Delete();
			_writer = gameDataFile.CreateText();
		}
	}


	/// <summary>
	/// Opens the file for reading; 없으면 false 리턴.
	/// </summary>
	/// <returns><c>true</c>, if save file for read was opened, <c>false</c> otherwise.</returns>
	/// <param name="tPath">path.</param>
	private bool OpenSaveFileForRead(string tPath, string tFileName)
	{
		FileInfo gameDataFile = new FileInfo(tPath + "/" + tFileName);

		if(!gameDataFile.Exists)
		{
			// Logged when the file does not exist.
			Debug.Log("Found File:" + gameDataFile.FullName);
			return false;
		}
		_reader = gameDataFile.OpenText();
		return true;
	}


	/// <summary> Converts the data and write it down. </summary>
	private void WriteData(T pData)
	{
		string dataSequenc = SerializeGame(pData);
		Debug.Log("Game Sequence looks like:" + dataSequenc);

		// Write Game Data
		_writer.Write(dataSequenc);
	}


	/// <summary> Serializes the object to an XML string </summary>
	private string SerializeGame(T pArr)
	{
		string outData = null;

		// Serialize into memory instead of a file
		MemoryStream ms = new MemoryStream();

		// The XML is encoded as UTF-8 in memory, then turned back into a string to write out.
		XmlSerializer xmlFormatter = new XmlSerializer( typeof(T) );

		XmlTextWriter xmlWriter = new XmlTextWriter(ms, Encoding.UTF8);

		xmlFormatter.Serialize( xmlWriter, pArr );


		// Take back the stream the writer filled
		ms = (MemoryStream)xmlWriter.BaseStream;;
		// Convert the bytes to a string
		outData = UTF8ByteArrayToString(ms.ToArray());

		return outData;
	}


	/// <summary> Deserializes the XML read from the reader. </summary>
	private T DeserializeGame(TextReader file)
	{
		XmlSerializer xmlFormatter = new XmlSerializer( typeof (T ) );
		XmlReaderSettings settings = new XmlReaderSettings();
		// DTDs are refused and no resolver is set, so the XML can pull in no outside entity or
		// file.
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		// Reads the _reader field, not the file parameter. This closes the reader, so the callers'
		// later Close runs on a closed reader.
		T data = (T)xmlFormatter.Deserialize(XmlReader.Create(_reader, settings));
		_reader.Close();
		return data;
	}


	/*---------------------*/
	/* Utilize ohter funts */
	/*---------------------*/

	/// <summary> Convert UTF-8 bytes to a string </summary>
	private string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return constructedString;
	}


	/// <summary> Convert UTF-8 strings to xmlString Bytes </summary>
	private byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
}
