/*
 * Supplies the file handling for the list of user-made stages. Stage names come from the *.xml
 * files in a UserGameData folder beside the executable, stages are read with XmlSerializer, and
 * progress is kept in UserGameData\save.dat. Each progress record carries an MD5 of its stage's
 * XML, so an edited stage gets a fresh record. When the folder does not exist, the list is empty,
 * progress is neither loaded nor saved, and GetSaveData returns a blank record. GetSaveData
 * searches the SaveData list that LoadSaveData fills.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

using XMLSystem;
using DxLibDLL;

namespace BlockShooterDX.Menu
{
    public class UserModeMenu:GameSelectMenuBase
    {
        public UserModeMenu(ContentLoader CL)
            : base(CL)
        {

        }

        public override void Dispose()
        {
            base.Dispose();
            if (Disp != null)
            {
                Disp.Dispose();
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the file is missing or is not a valid stage. The
        /// path is relative to the current directory.
        /// </summary>
        protected override XMLSystem.XMLStage LoadXML(string sFileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XMLStage));

                using (FileStream fs = new FileStream("UserGameData\\" + sFileName + ".xml", FileMode.Open))
                {
                    XmlReaderSettings ReaderSettings = new XmlReaderSettings();
                    // DTDs are refused and no resolver is set, so the document cannot pull in
                    // external entities or other files.
                    ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                    ReaderSettings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(fs, ReaderSettings);

                    XMLStage Data = (XMLStage)serializer.Deserialize(reader);

                    reader.Close();

                    return Data;
                }
            }
            catch
            {
                return null;
            }
        }
        protected override void CreateFileNames()
        {
            // A missing folder yields an empty list instead of an exception from GetFiles.
            if (!Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\UserGameData"))
            {
                FileNameList = new List<string>();
                return;
            }
            FileNameList = new List<string>();

            string[] FileNames =
                Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\UserGameData","*.xml");
            foreach (var item in FileNames)
            {
                // Names are kept without folder or .xml extension; LoadXML and GetSaveData add
                // both back.
                FileNameList.Add(Path.GetFileNameWithoutExtension(item));
            }
        }

        protected override void LoadSaveData()
        {
            if (!Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\UserGameData"))
            {
                return;
            }

            // A missing, unreadable or malformed save.dat gives an empty list, so progress starts
            // over.
            if (File.Exists(
                Environment.CurrentDirectory + "\\UserGameData\\save.dat"))
            {
                try
                {
                    XmlSerializer serializer =
                    new XmlSerializer(typeof(List<XMLSaveData>));
                    // Closed also when Deserialize throws, so that the save can be written over it.
                    using (FileStream fs = new FileStream(
                        Environment.CurrentDirectory + "\\UserGameData\\save.dat", FileMode.Open))
                    {
                        SaveData = (List<XMLSaveData>)serializer.Deserialize(fs);
                    }
                }
                catch
                {
                    SaveData = new List<XMLSaveData>();
                }
            }
            else
            {
                SaveData = new List<XMLSaveData>();
            }
        }

        protected override XMLSaveData GetSaveData(string sStageName)
        {
            if (!Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\UserGameData"))
            {
                return new XMLSaveData();
            }

            //ハッシュ値が変わっていたら削除し、新しいデータを作る。
            var MD5 = new MD5CryptoServiceProvider();
            // The stage file's raw bytes are hashed with MD5. Each of the 16 bytes becomes two
            // uppercase hex digits, so 0x0A turns into "0A" and the whole hash is 32 characters
            // long.
            FileStream fs = new FileStream("UserGameData\\" + sStageName + ".xml",
                                        FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] bs = MD5.ComputeHash(fs);


            var result = new StringBuilder();
            for (int i = 0; i < bs.Length; i++)
            {
                result.AppendFormat("{0:X2}", bs[i]);
            }
            var ThisHash = result.ToString();
            fs.Close();
            fs.Dispose();
            MD5.Dispose();

            // A record with a matching name but a different hash is removed and replaced below.
            // The loop breaks right after Remove because the list cannot be enumerated further
            // once it has changed.
            foreach (var item in SaveData)
            {
                if (item.sStageName == sStageName)
                {
                    if (item.Hash != ThisHash)
                    {
                        SaveData.Remove(item);
                        break;
                    }
                    else
                    {
                        return item;
                    }
                }
            }

            // A new record starts open and is added to SaveData, so the next SaveSaveData writes
            // it out.
            XMLSaveData NewData = new XMLSaveData(sStageName);
            NewData.Hash = ThisHash;
            NewData.bIsOpen = true;
            SaveData.Add(NewData);

            return NewData;
        }

        protected override void SaveSaveData()
        {
            if (!Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\UserGameData"))
            {
                return;
            }

            XmlSerializer serializer =
                new XmlSerializer(typeof(List<XMLSaveData>));
            // FileMode.Create overwrites any earlier save.dat with the whole current list.
            FileStream fs = new FileStream(
                Environment.CurrentDirectory + "\\UserGameData\\save.dat", FileMode.Create);
            serializer.Serialize(fs, SaveData);
            fs.Close();
        }
    }
}
