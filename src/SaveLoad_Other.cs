/*
 * Keeps one OtherData record of per-stage values and save flags in an XML file, encrypted with
 * DES, under the writable path. The static instance property builds the object on first access and
 * loads the file at once. Load_data falls back to Init when the file is missing or cannot be read
 * or parsed, and Init writes the default record back to disk. Set_MissionPunch, Reset and Init
 * each end with Save_Data, so their changes go straight to the file. Get_Data and Get_Stagepunch
 * hand out the live record, so changes made through them reach disk only on the next Save_Data.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;

class SaveLoad_Other
{
    /// <summary>
    /// Key and IV are both set from the same ASCII string in the constructor. DES takes 8 bytes for
    /// each, so that string's byte length decides whether the assignments succeed.
    /// </summary>
    private DESCryptoServiceProvider mCryptoProvider;
    private string fileLocation;
    private string fileName;
    private string fileTotalPath;
    private OtherData otherData;

    public SaveLoad_Other()
    {
        fileLocation = Globle.WriteablePath;
        fileName = "GameData_0.dat";
        // Full path built once here; every read, write and delete in this class uses it.
        fileTotalPath = fileLocation + "/" + fileName;

        otherData = new OtherData();

        mCryptoProvider = new DESCryptoServiceProvider();
        // A file written under different key bytes won't decrypt or parse, and Load_data then
        // replaces its contents with defaults.
        mCryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
        mCryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);
    }

    
    private static SaveLoad_Other _instance = null;
    /// <summary>
    /// The first access constructs the object and runs Load_data right away, so later callers see
    /// either loaded data or freshly written defaults.
    /// </summary>
    public static SaveLoad_Other instance {
        get {
            if (_instance == null) {
                _instance = new SaveLoad_Other();
                _instance.Load_data();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clearing the shared reference makes the next access of instance build and load a new object.
    /// </summary>
    void OnDestroy() {
        _instance = null;
    }

    /// <summary>
    /// Instance field initializers run before the constructor body, so this value is already set
    /// when the constructor reads it.
    /// </summary>
    private readonly string SECRET_KEY = "CHANGEME";



    public OtherData Get_Data()
    {
        return otherData;
    }
    public int[] Get_Stagepunch()
    {
        return otherData.stage_punch;
    }

    /// <summary>
    /// Copies each entry's PUNCH into stage_punch at the index given by its GN. Entries whose GN is
    /// not below the array length are skipped; for example, GN 3 sets stage_punch[3]. It then sets
    /// save[0] to 1 and writes the file.
    /// </summary>
    public void Set_MissionPunch(WEEK_DATA _data)
    {
        int _idx = 0;
        foreach (MS_DATA _ms in _data.MS)
        {
            _idx = _ms.GN;
            if (_idx < otherData.stage_punch.Length)
            {
                otherData.stage_punch[_idx] = _ms.PUNCH;
            }
        }
        otherData.save[0] = 1;
        Save_Data();
    }
    /// <summary>
    /// Removes the old file first; Init then refills defaults and writes a new one.
    /// </summary>
    public void Reset()
    {
        if (File.Exists(fileTotalPath))
        {
            File.Delete(fileTotalPath);
        }
        Init();
        Save_Data();
    }
    /// <summary>
    /// Writes into existing arrays without resizing them. save needs at least 10 slots, and
    /// stage_punch and the ten other_ arrays need at least BaseGame.stage_max. stage_punch entries
    /// start at 1; everything else starts at 0.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 10; i++)
            otherData.save[i] = 0;
        for (int i = 0; i < BaseGame.stage_max; i++)
            otherData.stage_punch[i] = 1;

        for (int i = 0; i < BaseGame.stage_max; i++) {
            otherData.other_0[i] = 0;
            otherData.other_1[i] = 0;
            otherData.other_2[i] = 0;
            otherData.other_3[i] = 0;
            otherData.other_4[i] = 0;
            otherData.other_5[i] = 0;
            otherData.other_6[i] = 0;
            otherData.other_7[i] = 0;
            otherData.other_8[i] = 0;
            otherData.other_9[i] = 0;
        }

        Save_Data();
    }

    public void Save_Data()
    {
        SerializeEncryptObject(fileTotalPath, otherData, typeof(OtherData), mCryptoProvider);
    }

    /// <summary>
    /// A missing file, an empty read or a failed parse all lead to Init's defaults; only a
    /// successfully deserialized object replaces otherData.
    /// </summary>
    public void Load_data()
    {
        if (!File.Exists(fileTotalPath))
        {
            Init();
            Save_Data();
            return;
        }

        string _data = LoadXmlFromEncryptFile(fileTotalPath, mCryptoProvider);
        OtherData _loaded = null;
        // "NULL" is the marker LoadXmlFromEncryptFile returns for a missing file. An empty string
        // from a read failure still goes to DeserializeObject, which then yields null.
        if (_data != "NULL")
        {
            _loaded = (OtherData)DeserializeObject(_data);
        }
        if (_loaded != null)
        {
            otherData = _loaded;
        }
        else
        {
            Init();
            Save_Data();
        }
    }

    #region XML+DES
    /// <summary>
    /// 역직렬화(Deserialization) 을 수행
    /// </summary>
    /// <param name="pXmlizedString">string 으로 변경한 데이터</param>
    private object DeserializeObject(string pXmlizedString)
    {
        try
        {
            // The type is fixed to OtherData, while the writer takes it as a parameter. Any
            // exception is logged and turned into null.
            XmlSerializer xs = new XmlSerializer(typeof(OtherData));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            return xs.Deserialize(memoryStream);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            return null;
        }
    }

    /// <summary>
    /// string 을 UTF8 형식의 byte 배열로 변환 
    /// </summary>
    private Byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    /// <summary>
    /// 정의된 형식의 데이터 쓰기
    /// </summary>
    /// <param name="path">위치</param>
    /// <param name="obj">객체</param>
    /// <param name="type">타입</param>
    /// <param name="key">키(매칭)</param>
    private void SerializeEncryptObject(string path, System.Object obj, Type type, DESCryptoServiceProvider key)
    {
        // FileMode.Create truncates an existing file, so a serialize that throws leaves a short
        // file that the next load resets to defaults.
        using (FileStream f = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            // Data flows from the serializer to the UTF-8 writer, then the DES encryptor, then the
            // file. Closing the chain flushes the final padded block.
            using (CryptoStream cs = new CryptoStream(f, key.CreateEncryptor(), CryptoStreamMode.Write))
            {
                using (StreamWriter sw = new StreamWriter(cs, UTF8Encoding.UTF8))
                {
                    try
                    {
                        XmlSerializerNamespaces nameSpace = new XmlSerializerNamespaces();
                        // An empty prefix mapped to an empty namespace keeps the xsi and xsd
                        // declarations off the root element.
                        nameSpace.Add(string.Empty, string.Empty);
                        XmlSerializer x = new XmlSerializer(type);
                        x.Serialize(sw, obj, nameSpace);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning(e.ToString());
                    }
                    finally
                    {
                        sw.Close();
                        cs.Close();
                        f.Close();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 암호화된 파일 읽기
    /// </summary>
    private String LoadXmlFromEncryptFile(string _filePath, DESCryptoServiceProvider key)
    {
        if (!File.Exists(_filePath))
        {
            return "NULL";
        }

        // Reading reverses the writer's chain: file, DES decryptor, then UTF-8 reader.
        using (FileStream s = File.Open(_filePath, FileMode.Open))
        {
            using (CryptoStream cs = new CryptoStream(s, key.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (StreamReader sr = new StreamReader(cs, UTF8Encoding.UTF8))
                {
                    try
                    {
                        return sr.ReadToEnd();
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning(e.ToString());
                    }
                    finally
                    {
                        sr.Close();
                        cs.Close();
                        s.Close();
                    }
                }

            }
        }
        // Reached only when ReadToEnd throws, so callers get an empty string here rather than the
        // "NULL" marker.
        return string.Empty;
    }
    #endregion
}
