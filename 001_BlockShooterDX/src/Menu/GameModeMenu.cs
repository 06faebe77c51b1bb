/*
 * Supplies the fixed ten-stage game mode to the shared stage-select menu. It builds the stage
 * names and their music, reads and writes progress as an XML list in save.dat in the working
 * directory, and loads each stage's layout from an XML resource embedded in the assembly. The base
 * constructor calls CreateFileNames, then LoadSaveData, then GetSaveData for each stage, so every
 * stage has a progress entry before the first save. XMLSaveData is the serialized form of one
 * entry, and the same instance is held by that stage's menu choice, so score and unlock changes
 * made there are what the next save writes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using XMLSystem;

namespace BlockShooterDX.Menu
{
    public class GameModeMenu : GameSelectMenuBase
    {
        /// <summary>
        /// Music for each stage, indexed like FileNameList; it is filled in CreateFileNames and
        /// read by the base menu when a stage starts.
        /// </summary>
        public BGMNames[] arrBGM;

       

        public GameModeMenu(ContentLoader CL) : base(CL)
        {

        }
        /// <summary>
        /// Returns the first entry whose name matches. When none exists it adds a fresh locked,
        /// uncleared, zero-score entry, and only the first stage name is opened, so a missing or
        /// reset save still leaves Stage1 playable; an entry that already exists is returned as
        /// loaded, even if it is locked.
        /// </summary>
        protected override XMLSaveData GetSaveData(string sStageName)
        {
            foreach (var item in SaveData)
            {
                if (item.sStageName == sStageName)
                {
                    return item;
                }
            }
            XMLSaveData TempSaveData = new XMLSaveData(sStageName);
            SaveData.Add(TempSaveData);

            if (sStageName == FileNameList[0])
            {
                TempSaveData.bIsOpen = true;
            }
            return TempSaveData;
        }
        /// <summary>
        /// Only the stage screen currently shown, if any, is disposed; the base class's Dispose
        /// does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (Disp != null)
            {
                Disp.Dispose();
            }

        }
        /// <summary>
        /// セーブデータを読み込みます
        /// </summary>
        protected override void LoadSaveData()
        {
            // A missing file and a file that fails to parse both give an empty list, so every
            // stage entry is then rebuilt by GetSaveData.
            if (File.Exists(Environment.CurrentDirectory + @"\save.dat"))
            {
                try
                {
                    XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<XMLSaveData>));

                    // Closed also when Deserialize throws, so that the save can be written over it.
                    using (FileStream fs = new FileStream(Environment.CurrentDirectory + @"\save.dat", FileMode.Open))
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
        /// <summary>
        /// 保存データを保存します。
        /// </summary>
        protected override void SaveSaveData()
        {
            XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<XMLSaveData>));

            // FileMode.Create replaces any existing file, so the whole list is rewritten on each
            // save.
            FileStream fs = new FileStream(Environment.CurrentDirectory + @"\save.dat", FileMode.Create);
            serializer.Serialize(fs, SaveData);
            fs.Close();
        }

        protected override XMLStage LoadXML(string sFileName)
        {
            try
            {
                // The resource name is resolved in the namespace of TestApplication, e.g. Stage3
                // becomes GameModeStages.Stage3.xml under that namespace.
                Stream filestream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                    typeof(TestApplication), "GameModeStages." + sFileName + ".xml");
                XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLStage));
                XMLStage Data = (XMLStage)serializer.Deserialize(filestream);
                filestream.Close();
                filestream.Dispose();
                return Data;
            }
            catch
            {
                // Any failure, including a missing resource, gives null, which the base menu
                // treats as a load error.
                return null;
            }
        }
        /// <summary>
        /// ステージファイル名リストを作成します。
        /// </summary>
        protected override void CreateFileNames()
        {
            FileNameList = new List<string>();
            // Names run Stage1 to Stage10; the count must stay in step with arrBGM below, whose
            // index is the stage's.
            for (int i = 0; i < 10; i++)
            {
                FileNameList.Add("Stage" + (i + 1).ToString());
            }
            arrBGM = new BGMNames[10];
            arrBGM[0] = BGMNames.PlayBGM1;
            arrBGM[1] = BGMNames.PlayBGM2;
            arrBGM[2] = BGMNames.PlayBGM3;
            arrBGM[3] = BGMNames.PlayBGM1;
            arrBGM[4] = BGMNames.PlayBGM4;
            arrBGM[5] = BGMNames.PlayBGM3;
            arrBGM[6] = BGMNames.PlayBGM2;
            arrBGM[7] = BGMNames.PlayBGM4;
            arrBGM[8] = BGMNames.PlayBGM1;
            arrBGM[9] = BGMNames.PlayBGM3;
        }


    }
    /// <summary>
    /// Each entry is written as a Stage element whose fields are the attributes Name, UnLocked,
    /// Cleared, Score and Hash.
    /// </summary>
    [XmlTypeAttribute("Stage")]
    public class XMLSaveData
    {
        /// <summary>
        /// ステージ名
        /// </summary>
        [XmlAttribute("Name")]
        public string sStageName { get; set; }
        /// <summary>
        /// 開放済みか
        /// </summary>
        [XmlAttribute("UnLocked")]
        public bool bIsOpen { get; set; }
        /// <summary>
        /// クリア済みか
        /// </summary>
        [XmlAttribute("Cleared")]
        public bool bIsCleared { get; set; }
        /// <summary>
        /// スコア
        /// </summary>
        [XmlAttribute("Score")]
        public int nScore { get; set; }
        /// <summary>
        /// ハッシュ(拡張機能)
        /// </summary>
        [XmlAttribute("Hash")]
        public string Hash { get; set; }
        /// <summary>
        /// XML用コンストラクタ
        /// </summary>
        public XMLSaveData()
        {
            // XmlSerializer builds entries through this parameterless constructor and then fills
            // in the attributes it finds.
            this.sStageName = "";
            this.bIsOpen = false;
            this.bIsCleared = false;
            this.nScore = 0;
        }
        /// <summary>
        /// 一般用コンストラクタ
        /// </summary>
        /// <param name="sStageName"></param>
        public XMLSaveData(string sStageName)
        {
            this.sStageName = sStageName;
            this.bIsOpen = false;
            this.bIsCleared = false;
            this.nScore = 0;
        }
    }
}
